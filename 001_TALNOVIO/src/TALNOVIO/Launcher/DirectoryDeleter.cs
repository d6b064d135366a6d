using System;
using System.IO;

using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher
{
    /// <summary>
    /// Deletes a directory tree on a worker thread, one file at a time, reporting progress as the
    /// share of files deleted. Read-only files are deleted too.
    /// </summary>
    public class DirectoryDeleter : AsyncProgressUpdatingOperation
    {
        public DirectoryDeleter(OperationStateChain operationStateChain)
            : base(operationStateChain)
        {
        }

        protected delegate void DeleteDirectoryDelegate(DirectoryInfo directory);

        public IAsyncResult BeginDeleteDirectory(DirectoryInfo directory, AsyncCallback callback)
        {
            return Start(new DeleteDirectoryDelegate(InternalDeleteDirectory), callback, new object[] { directory });
        }

        /// <summary>
        /// Rethrows whatever stopped the delete.
        /// </summary>
        public void EndDeleteDirectory()
        {
            EndAsynchronousCall(CurrentlyExecutingAsyncResult);
        }

        protected void InternalDeleteDirectory(DirectoryInfo directory)
        {
            FileInfo[] files = directory.GetFiles("*", SearchOption.AllDirectories);

            OperationState progress = BeginOperation(new OperationState(OperationType.DirectoryDelete, directory.FullName, this, this.TailOperationProgress, null));
            try
            {
                for (int i = 0; i < files.Length; i++)
                {
                    CheckForCancel();

                    files[i].Attributes = FileAttributes.Normal;
                    files[i].Delete();

                    // For example, the 3rd of 12 files gives 25 percent.
                    UpdateOperationProgress(progress, null, (i + 1) * 100 / files.Length);
                }

                // Only empty folders are left by now.
                directory.Delete(true);
            }
            finally
            {
                EndOperation();
            }
        }
    }
}
