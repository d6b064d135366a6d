/*
 * Copies a directory tree into a destination recursively while keeping one overall byte count of
 * progress for the whole copy. Every public overload runs InternalCopyDirectory, either
 * asynchronously through the base class's Start and EndAsynchronousCall or synchronously through
 * StartSynchronous. The outermost call sets up shared state: the progress state whose total is the
 * source tree's size, a FileCopier for the individual files, and the bare names of ignored files.
 * The recursive calls for subdirectories reuse this state until the outermost call clears it.
 * Bytes from skipped, ignored and copied files all add to the same running total.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TALNOVIO.Utilities
{
    [CLSCompliant(false)]
    public class DirectoryCopier : AsyncProgressUpdatingOperation
    {
        /// <summary>
        /// Keyed by the upper-cased full path, so paths that differ only in case share an entry;
        /// nothing shown removes entries, so sizes stay cached for the life of the instance.
        /// </summary>
        Dictionary<string, long> m_cachedDirectorySize;
        FileCopier m_fileCopier;
        /// <summary>
        /// Non-null only while a copy runs; InternalCopyDirectory uses null to tell the outermost
        /// call from its recursive calls.
        /// </summary>
        ThroughputOperationState m_overallProgress;
        /// <summary>
        /// The overall byte count at the moment the current file's copy began, to which the
        /// progress handler adds the copier's per-file count.
        /// </summary>
        long m_bytesProcessedBeforeCurrentFileCopy;
        /// <summary>
        /// File names without directories, used as a quick filter before the full-path comparison.
        /// </summary>
        List<string> m_justFilenamesToIgnore;

        public DirectoryCopier(OperationStateChain operationStateChain)
            : base(operationStateChain)
        {
            m_cachedDirectorySize = new Dictionary<string, long>();
        }

        protected delegate void CopyDirectoryDelegate(DirectoryInfo sourceDirectory, DirectoryInfo destDirectory, string[] filesToIgnore);

        public IAsyncResult BeginCopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destDirectory)
        {
            return this.BeginCopyDirectory(sourceDirectory, destDirectory, null);
        }

        public IAsyncResult BeginCopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destDirectory, string[] filesToIgnore)
        {
            return base.Start(new CopyDirectoryDelegate(InternalCopyDirectory), new object[] { sourceDirectory, destDirectory, filesToIgnore });
        }

        public IAsyncResult BeginCopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destDirectory, string[] filesToIgnore, AsyncCallback callback)
        {
            return Start(new CopyDirectoryDelegate(InternalCopyDirectory), callback, new object[] { sourceDirectory, destDirectory, filesToIgnore });
        }

        public void EndCopyDirectory(IAsyncResult result)
        {
            EndAsynchronousCall(result);
        }

        /// <summary>
        /// Ends whichever asynchronous call the base class reports as currently executing.
        /// </summary>
        public void EndCopyDirectory()
        {
            EndCopyDirectory(base.CurrentlyExecutingAsyncResult);
        }

        public void CopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destDirectory)
        {
            this.CopyDirectory(sourceDirectory, destDirectory, null);
        }

        public void CopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destDirectory, string[] filesToIgnore)
        {
            StartSynchronous(new CopyDirectoryDelegate(InternalCopyDirectory), new object[] { sourceDirectory, destDirectory, filesToIgnore });
        }

        /// <summary>
        /// Computes the size of a directory, the first time. Subsequent computations use a cache
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        protected long GetDirectorySize(DirectoryInfo info)
        {
            long retSize = -1;
            string fullPath = info.FullName.ToUpperInvariant();

            if (!m_cachedDirectorySize.TryGetValue(fullPath, out retSize))
            {
                retSize = 0;
                // Each subdirectory is sized through this same method, so its size is cached too
                // and a later copy starting inside the tree reuses it.
                DirectoryInfo[] subDirs = info.GetDirectories();
                foreach (DirectoryInfo dirInfo in subDirs)
                {
                    retSize += GetDirectorySize(dirInfo);
                }
                FileInfo[] subFiles = info.GetFiles();
                foreach (FileInfo fileInfo in subFiles)
                {
                    retSize += fileInfo.Length;
                }
                m_cachedDirectorySize.Add(fullPath, retSize);
            }

            return retSize;
        }

        protected void InternalCopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destDirectory, string[] filesToIgnore)
        {
            ArgumentValidation.CheckForNullReference(sourceDirectory, "sourceDirectory");
            ArgumentValidation.CheckForNullReference(destDirectory, "destDirectory");

            bool isRootOperation = false;
            // On recursive calls m_overallProgress is already set, so this setup is skipped.
            if (m_overallProgress == null)
            {
                isRootOperation = true;

                m_overallProgress = (ThroughputOperationState)BeginOperation(new ThroughputOperationState(OperationType.DirectoryCopy, null, this, this.TailOperationProgress, null));
                // The total is measured before any copying, so BytesProcessed counts up toward the
                // size of the entire source tree.
                m_overallProgress.BytesTotal = GetDirectorySize(sourceDirectory);
                // The FileCopier, created with a null chain, does the per-file copies, and its
                // progress events are folded into the overall state by
                // m_fileCopier_OperationProgressChanged.
                m_fileCopier = new FileCopier(null);
                m_fileCopier.OperationProgressChanged += new ProgressEventHandler(m_fileCopier_OperationProgressChanged);
                int size = 0;
                if (filesToIgnore != null) size = filesToIgnore.Length;
                m_justFilenamesToIgnore = new List<string>(size);
                if (filesToIgnore != null)
                {
                    foreach (string filename in filesToIgnore)
                    {
                        // Only the name part is kept; for example, a path ending in \logs\a.txt is
                        // stored as a.txt.
                        m_justFilenamesToIgnore.Add(Path.GetFileName(filename));
                    }
                }
            }
            try
            {
                if (!destDirectory.Exists)
                {
                    destDirectory.Create();
                }

                // Copy all files into the destination directory.
                FileInfo[] sourceFiles = sourceDirectory.GetFiles();
                foreach (FileInfo currSourceFile in sourceFiles)
                {
                    string currDestinationFilename = Path.Combine(destDirectory.FullName, currSourceFile.Name);

                    FileInfo currDestinationFile = new FileInfo(currDestinationFilename);
                    // A name match is only ignored if one of the given paths is equivalent to the
                    // file's full path, so a same-named file elsewhere in the tree is still
                    // copied. When filesToIgnore is null the list is empty, so the loop below
                    // never reads the null array.
                    if (m_justFilenamesToIgnore.Contains(currSourceFile.Name))
                    {
                        bool isIgnored = false;
                        foreach (string s in filesToIgnore)
                        {
                            if (PathUtilities.PathsAreEquivalent(s, currSourceFile.FullName))
                            {
                                isIgnored = true;
                                break;
                            }
                        }
                        if (isIgnored)
                        {
                            // Ignored bytes still count as processed because they were included in
                            // BytesTotal; without this, progress would stop short of the total.
                            m_overallProgress.BytesProcessed += currSourceFile.Length;
                            continue;
                        }
                    }

                    // Speed optimization - if the destination file already exists and equals the source
                    // file we can ignore this file.
                    if (currDestinationFile.Exists &&
                        currDestinationFile.Length == currSourceFile.Length &&
                        currDestinationFile.LastWriteTime == currSourceFile.LastWriteTime)
                    {
                        //NOTE: we don't consider this file copied.
                        m_overallProgress.BytesProcessed += currDestinationFile.Length;
                    }
                    else
                    {
                        // Saved before the copy so that each progress event from the copier is
                        // measured from this baseline.
                        m_bytesProcessedBeforeCurrentFileCopy = m_overallProgress.BytesProcessed;
                        m_fileCopier.CopyFile(currSourceFile.FullName, currDestinationFile.FullName);
                    }
                }

                // Now process all subdirectories.
                DirectoryInfo[] sourceSubDirectories = sourceDirectory.GetDirectories();
                foreach (DirectoryInfo currSubDirectory in sourceSubDirectories)
                {
                    string destinationSubDirectoryName = Path.Combine(destDirectory.FullName, currSubDirectory.Name);
                    DirectoryInfo destinationSubDirectoryInfo = new DirectoryInfo(destinationSubDirectoryName);

                    // Recursive calls pass the original filesToIgnore, because the ignore check
                    // compares full paths, and they find m_overallProgress set, so they share the
                    // running total.
                    InternalCopyDirectory(currSubDirectory, destinationSubDirectoryInfo, filesToIgnore);
                }
            }
            finally
            {
                // Only the outermost call clears the state and ends the operation, even when a
                // copy throws, so the next copy on this instance starts again as an outermost
                // call.
                if (isRootOperation)
                {
                    m_overallProgress = null;
                    EndOperation();
                }
            }
        }


        void m_fileCopier_OperationProgressChanged(object sender, ProgressEventArgs args)
        {
            ThroughputOperationState progress = (ThroughputOperationState)args.Progress;
            // Overwrites rather than adds: with 5000 bytes done before this file and the copier
            // reporting 1200, the total becomes 6200. The cast relies on FileCopier reporting a
            // ThroughputOperationState.
            m_overallProgress.BytesProcessed = m_bytesProcessedBeforeCurrentFileCopy + progress.BytesProcessed;
        }
    }
}
