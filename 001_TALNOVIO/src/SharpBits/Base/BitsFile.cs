using System;
using System.Runtime.InteropServices;
using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// This wraps one IBackgroundCopyFile. The owning job is kept only to publish COM failures.
    /// </summary>
    public class BitsFile : IDisposable
    {

        #region Constructors
        IBackgroundCopyFile file;
        FileProgress progress;

        /// <summary>
        /// file must not be null, and job must be non-null for the failure paths to publish.
        /// </summary>
        internal BitsFile(BitsJob job, IBackgroundCopyFile file)
        {
            if (file == null)
                throw new ArgumentNullException("IBackgroundCopyFile");

            this.file = file;
            this.job = job;
        }
        #endregion

        #region Properties.

        /// <summary>
        /// Gets the path of the file on the local machine.
        /// </summary>
        public string LocalName
        {
            get 
            {
                string localName = string.Empty;
                try
                {
                    file.GetLocalName(out localName);
                }
                catch (COMException ex)
                {
                    job.PublishException(ex);
                }
                return localName;
            }
        }

        /// <summary>
        /// Gets the object name on the remote server, which is derived from the RemoteUrl property
        /// of the job that contains this file.
        /// </summary>
        public string RemoteName
        {
            get 
            {
                string remoteName = string.Empty;
                try
                {
                    file.GetRemoteName(out remoteName);
                }
                catch (COMException ex)
                {
                    job.PublishException(ex);
                }
                return remoteName;
            }
        }

        /// <summary>
        /// Gets a FileProgress object which describes the progress of the file transfer.
        /// </summary>
        public FileProgress Progress
        {
            get 
            {
                // Progress is fetched once and cached, so later reads return the same snapshot
                // rather than current figures. If the fetch fails, the field stays null and the
                // next read tries again.
                if (progress == null)
                {
                    try
                    {
                        BG_FILE_PROGRESS progress;
                        file.GetProgress(out progress);
                        // The local of the same name shadows the field, hence this.progress.
                        this.progress = new FileProgress(progress);
                    }
                    catch (COMException ex)
                    {
                        job.PublishException(ex);
                    }
                }

                return progress; 
            }
        }

        #endregion

        #region IDisposable Members
        private bool disposed;
        private BitsJob job;

        /// <remarks>
        /// This method can be called multiple times without raising an exception.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// After disposal file is null, so the properties throw a NullReferenceException, which
        /// their COMException handlers do not catch. The flag is set even when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.file = null;
                }
            }
            this.disposed = true;
        }

        #endregion
    }
}
