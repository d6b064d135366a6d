/*
 * Copies one file through Win32.CopyFileEx and reports its progress in bytes, with a callback that
 * also stops the copy once cancellation is requested. BeginCopyFile runs the same CopyFile method
 * asynchronously through the base class's Start, and EndCopyFile returns its bool result.
 */
using System;
using System.IO;

namespace TALNOVIO.Utilities
{
    [CLSCompliant(false)]
    public class FileCopier : AsyncProgressUpdatingOperation
    {
        DateTime m_start_time;
        ThroughputOperationState m_overallProgressState;
        
        public FileCopier(OperationStateChain operationStateChain) : base(operationStateChain)
        {
        }

        protected delegate bool CopyFileDelegate(string source_filename, string dest_filename);

        public IAsyncResult BeginCopyFile(string source_filename, string dest_filename)
        {
            return Start(new CopyFileDelegate(CopyFile), new object[] { source_filename, dest_filename });
        }

        public bool EndCopyFile(IAsyncResult result)
        {
            return (bool)EndAsynchronousCall(result);
        }

        public bool EndCopyFile()
        {
            return EndCopyFile(CurrentlyExecutingAsyncResult);
        }

        public bool CopyFile(string source_file, string dest_file)
        {
            // The progress state is started first and ended in the finally block, so it is closed
            // on every path, including a missing source.
            m_overallProgressState = (ThroughputOperationState)BeginOperation(new ThroughputOperationState(null, this, TailOperationProgress, null));

            try
            {
                FileInfo sourceFileInfo = new FileInfo(source_file);
                if (sourceFileInfo.Exists)
                {
                    // The total comes from the source length, and the callback reports bytes
                    // transferred against it.
                    m_overallProgressState.BytesTotal = sourceFileInfo.Length;

                    IntPtr param = IntPtr.Zero;
                    bool Cancel = false;
                    //Create the directory. It is possible the directory doesn't exist
                    DirectoryUtilities.GuaranteeDirectoryExists(Path.GetDirectoryName(dest_file));
                    m_start_time = DateTime.Now;
                    // COPY_FILE_RESTARTABLE is passed with OnCopyProgress as the callback, and the
                    // copy's result is returned directly.
                    return Win32.CopyFileEx(source_file, dest_file, new Win32.CopyProgressRoutine(OnCopyProgress), param, ref Cancel, Win32.CopyFileFlags.COPY_FILE_RESTARTABLE);
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                EndOperation();
            }
        }

        protected Win32.CopyProgressResult OnCopyProgress(
    long TotalFileSize,
    long TotalBytesTransferred,
    long StreamSize,
    long StreamBytesTransferred,
    uint dwStreamNumber,
    Win32.CopyProgressCallbackReason dwCallbackReason,
    IntPtr hSourceFile,
    IntPtr hDestinationFile,
    IntPtr lpData)
        {
            // A zero-length file has no bytes to report, so the top operation is marked 100
            // percent complete instead.
            if (TotalFileSize == 0)
            {
                base.TopOperationProgress.ProgressPercent = 100;
            }
            else
            {
                m_overallProgressState.BytesProcessed = TotalBytesTransferred;
            }

            // Checked on every callback, so a cancel request takes effect at the next progress
            // report.
            if (base.CancelRequested)
            {
                return Win32.CopyProgressResult.PROGRESS_STOP;
            }
            else
            {
                return Win32.CopyProgressResult.PROGRESS_CONTINUE;
            }
        }
    }

}
