/*
 * Repairs files by downloading fresh copies from URIs built under a base URI, using tasks created
 * by an IDownloadManager. Target files are queued one at a time with QueueTargetFileForRepair and
 * fetched together by RepairQueuedTargetFiles. That method creates zero-length files locally,
 * downloads the other files and then any version.ini files, and empties the queue whether or not
 * it succeeds. Corrupted patch files are instead re-downloaded one at a time, either synchronously
 * or through Start and EndAsynchronousCall. Progress from each download task's top-level operation
 * is copied into this repairer's BottomOperationProgress.
 */
using System;
using System.Collections.Generic;
using System.Net;
using TALNOVIO.Logging;

using TALNOVIO.Utilities;
using System.IO;
using System.Windows.Forms;

namespace TALNOVIO.Patcher
{
    using Downloaders;

    class BasicFileRepairer : FileRepairer
    {
        protected delegate bool HandleCorruptedPatchFileDelegate(string groupName, string relativePath, string targetFilename, string expectedHash, Int64? expectedLength);

        /// <summary>
        /// This is the root for both target-file and patch-file URIs. Relative resolution replaces
        /// its last path segment unless it ends with a separator.
        /// </summary>
        protected Uri m_baseUri;
        protected NetworkCredential m_credentials;
        IDownloadManager m_downloadManager;
        /// <summary>
        /// Its ProductName is passed to both DownloadTask.Download calls in this class.
        /// </summary>
        protected PatcherProductID m_productID;
        protected string m_patchName;
        protected Version m_targetVersion;
        protected bool m_is_authenticated;

        /// <summary>
        /// Filled by QueueTargetFileForRepair, then consumed and cleared by
        /// RepairQueuedTargetFiles.
        /// </summary>
        List<FileManifest> m_filesToRepair;

        #region Public Properties

        public override bool IsAuthenticated
        {
            get
            {
                return m_is_authenticated;
            }
        }

        public PatcherProductID ProductID
        {
            get
            {
                return m_productID;
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Stores its arguments as given and starts with an empty repair queue.
        /// </summary>
        public BasicFileRepairer(PatcherProductID productID, string patchName, Version targetVersion, Uri baseUri, IDownloadManager downloadManager, NetworkCredential credentials, OperationStateChain operationStateChain)
            :base(operationStateChain)
        {
            m_productID = productID;
            m_patchName = patchName;
            m_targetVersion = targetVersion;
            m_baseUri = baseUri;
            m_credentials = credentials;
            m_downloadManager = downloadManager;

            m_filesToRepair = new List<FileManifest>();
        }

        #endregion

        #region Completion of Base FileRepair class' functionality

        /// <summary>
        /// Sets and returns m_is_authenticated; a SecurityException is logged, swallowed, and
        /// leaves the flag false.
        /// </summary>
        public override bool Authenticate()
        {
            try
            {
                m_is_authenticated = true;
            }
            catch (System.Security.SecurityException se)
            {
                Logger.LogAndSwallowException("Swallowing and returning false", se);
                m_is_authenticated = false;
            }

            return IsAuthenticated;
        }


        public override void QueueTargetFileForRepair(string groupName, string relativePath, string targetFilename, string expectedHash, Int64? expectedLength)
        {
            // The source URI is relativePath resolved under the group's directory beneath
            // m_baseUri.
            Uri downloadDirectory = GetDownloadDirectoryForTargetFile(groupName);
            Uri sourceFile = new Uri(downloadDirectory, relativePath);
            // The manifest keeps the expected hash and length; nothing is downloaded until
            // RepairQueuedTargetFiles runs.
            FileManifest fileManifest = new FileManifest(sourceFile, new FileInfo(targetFilename), expectedHash, expectedLength, null);
            m_filesToRepair.Add(fileManifest);
        }

        public override void RepairQueuedTargetFiles()
        {
            try
            {
                // An empty queue skips all downloads, but the finally block still clears the list.
                if (m_filesToRepair.Count > 0)
                {
                    List<FileManifest> downloadFilesAndDirectories = new List<FileManifest>();
                    List<FileManifest> downloadVersionFiles = new List<FileManifest>();
                    foreach (FileManifest authEntry in m_filesToRepair)
                    {
                        // An expected length of zero needs no download. The file is created, or
                        // truncated, empty after its directory is guaranteed to exist, and no hash
                        // is compared.
                        if (authEntry.FileLength != null && authEntry.FileLength == 0 && authEntry.FileLength != null)
                        {
                            DirectoryUtilities.GuaranteeDirectoryExists(Path.GetDirectoryName(authEntry.TargetFilename.FullName));
                            using (FileStream fs = authEntry.TargetFilename.Create())
                            {
                            }
                        }
                        else if (authEntry.TargetFilename.Name.ToLower().Contains("version.ini"))
                        {
                            // Any file name containing version.ini, in any letter case, is held
                            // back for the second batch.
                            downloadVersionFiles.Add(authEntry);
                        }
                        else
                        {
                            downloadFilesAndDirectories.Add(authEntry);
                        }
                    }
                    // If the first batch throws, the second never starts, so version files are not
                    // downloaded when any other file failed.
                    if (!DownloadFiles(downloadFilesAndDirectories))
                    { // download all the files except the version files
                        throw new OperationCanceledException();
                    }
                    if (!this.DownloadFiles(downloadVersionFiles))
                    { // then download the version files
                        throw new OperationCanceledException();
                    }
                }
            }
            catch (DownloadFileCorruptionException df)
            {
                // Corruption is rethrown as a UserFriendlyException naming the corrupted file's
                // target path. The original exception is kept as the inner exception of the inner
                // InvalidOperationException.
                throw new UserFriendlyException(ErrorTypeId.ErrorRepairingTargetFile, Resources.SR.UFExceptionErrorRepairingTargetFile(df.File.TargetFilename.FullName), new InvalidOperationException(Resources.SR.ExceptionErrorRepairingTargetFile(df.File.TargetFilename.FullName), df));
            }
            finally
            {
                // Clearing in finally means a failed run leaves no entries behind; to retry, files
                // must be queued again.
                m_filesToRepair.Clear();
            }
        }
        #endregion

        #region HandleCorruptedPatchFile
        public override IAsyncResult BeginHandleCorruptedPatchFile(string groupName, string relativePath, string targetFilename, string expectedHash, Int64? expectedLength)
        {
            // Arguments follow HandleCorruptedPatchFileDelegate's order; a null expectedLength is
            // boxed as null.
            return Start(new HandleCorruptedPatchFileDelegate(HandleCorruptedPatchFile), new object[] { groupName, relativePath, targetFilename, expectedHash, expectedLength });
        }

        public override bool EndHandleCorruptedPatchFile(IAsyncResult result)
        {
            return (bool)EndAsynchronousCall(result);
        }

        public override bool EndHandleCorruptedPatchFile()
        {
            // For callers that did not keep the IAsyncResult, this ends whatever
            // CurrentlyExecutingAsyncResult refers to.
            return EndHandleCorruptedPatchFile(CurrentlyExecutingAsyncResult);
        }

        public override bool HandleCorruptedPatchFile(string groupName, string relativePath, string targetFilename, string expectedHash, Int64? expectedLength)
        {
            // Patch files live under m_baseUri/patchName/groupName/, unlike target files, which
            // sit directly under m_baseUri/groupName/.
            Uri directory = GetDownloadDirectoryForPatchFile(m_productID, m_patchName, groupName);
            Uri downloadTarget = new Uri(directory, relativePath);

            // Returns true once the download finishes; failures reach the caller as exceptions
            // from DownloadFile.
            return DownloadFile(downloadTarget, targetFilename, expectedHash, expectedLength);
        }

        #endregion

        #region Utility Methods

        protected bool DownloadFile(Uri sourceFile, string destFilename, string expectedHash)
        {
            return this.DownloadFile(sourceFile, destFilename, expectedHash, null);
        }

        protected bool DownloadFile(Uri sourceFile, string destFilename, string expectedHash, Int64? expectedLength)
        {
            // BeginOperation is paired with EndOperation in the outer finally, so the operation is
            // closed even when the download or its wrapping throws.
            BeginOperation(Resources.SR.OperationDownloadingFile(Path.GetFileName(sourceFile.ToString())));
            try
            {
                // This is a one-file manifest. Unlike DownloadFiles, this single-file path also
                // sets NoProgressTimeout, here to one day.
                DownloadTask task = m_downloadManager.CreateTask(new FileManifest[] { new FileManifest(sourceFile, new FileInfo(destFilename), expectedHash, expectedLength, null) }, this.OperationStateChain, DownloadLifetime.Persistent);
                task.TolerateTransientErrors = true;
                task.NoProgressTimeout = TimeSpan.FromDays(1);
                // The handler is subscribed before Download and removed in finally, so the task
                // stops reporting to this instance once the call ends, even on error.
                task.OperationProgressChanged += new ProgressEventHandler(m_downloader_OperationProgressChanged);
                try
                {
                    // Resume is turned off and RepairDownload on, the same settings DownloadFiles
                    // uses.
                    task.SupportResume = false;
                    task.RepairDownload = true;
                    task.Download(m_productID.ProductName);
                }
                catch (DownloadFileCorruptionException dfce)
                {
                    // Corruption is rewrapped with the destination file name; other exceptions
                    // pass through unchanged.
                    throw new UserFriendlyException(ErrorTypeId.DownloadFileCorruption, Resources.SR.ExceptionDownloadFileCorruption(destFilename), dfce);
                }
                finally
                {
                    task.OperationProgressChanged -= m_downloader_OperationProgressChanged;
                }
                // The only value returned is true, once Download has returned normally.
                return true;
            }
            finally
            {
                EndOperation();
            }
        }

        protected bool DownloadFiles(List<FileManifest> filesToDownload)
        {
            // Takes the list as given, including an empty batch from RepairQueuedTargetFiles;
            // NoProgressTimeout is left at the task's own setting.
            DownloadTask task = m_downloadManager.CreateTask(filesToDownload, this.OperationStateChain, DownloadLifetime.Persistent);
            task.TolerateTransientErrors = true;
            task.OperationProgressChanged += new ProgressEventHandler(m_downloader_OperationProgressChanged);
            try
            {
                task.SupportResume = false;
                task.RepairDownload = true;
                task.Download(m_productID.ProductName);
            }
            catch (DownloadFileCorruptionException)
            {
                // Rethrown unchanged so RepairQueuedTargetFiles can wrap it with the failing
                // file's path from its File property.
                throw;
            }
            finally
            {
                task.OperationProgressChanged -= m_downloader_OperationProgressChanged;
            }
            // Reached only when Download returns normally, so true is the only value returned.
            return true;
        }

        protected Uri GetDownloadDirectoryForTargetFile(string fileGroupName)
        {
            // The trailing separator makes the group a directory, so relativePath later resolves
            // beneath it instead of replacing it.
            return new Uri(m_baseUri, fileGroupName + "\\");
        }

        protected Uri GetDownloadDirectoryForPatchFile(PatcherProductID productID, string patchName, string fileGroupName)
        {
            // Builds patchName and fileGroupName as nested directories under m_baseUri, each
            // ending with a separator for the later relative resolution.
            return new Uri(m_baseUri, string.Format("{0}\\{1}\\", patchName, fileGroupName));
        }

        #region Status Dialog Updater
        /// <summary>
        /// Attached to each DownloadTask created in this class and removed again when that task's
        /// download call ends.
        /// </summary>
        void m_downloader_OperationProgressChanged(object sender, ProgressEventArgs args)
        {
            // Only top-level progress is copied across, and only into an operation of this
            // repairer's own (DownloadFiles opens none); progress from nested operations is
            // ignored.
            if (args.Progress.ParentOperation == null && BottomOperationProgress != null)
            {
                // The four values are written between SuspendChangeNotifications and
                // ResumeChangeNotifications, so they are set as one group.
                BottomOperationProgress.SuspendChangeNotifications();
                BottomOperationProgress.ProgressPercent = args.Progress.ProgressPercent;
                BottomOperationProgress.ProgressContext = args.Progress.ProgressContext;
                BottomOperationProgress.SecondsRemaining = args.Progress.SecondsRemaining;
                BottomOperationProgress.TotalEstimatedSeconds = args.Progress.TotalEstimatedSeconds;
                BottomOperationProgress.ResumeChangeNotifications();
            }
        }
        #endregion
        #endregion
    }
}
