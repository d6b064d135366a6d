using System;
using System.Collections.Generic;
using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Represents a collection of BitsFile objects.
    /// </summary>
    public class BitsFiles : List<BitsFile>, IDisposable
    {
        #region Constructors.

        IEnumBackgroundCopyFiles fileList;
        BitsJob job;
        /// <summary>
        /// The list is filled at construction, so fileList must not be null.
        /// </summary>
        internal BitsFiles(BitsJob job, IEnumBackgroundCopyFiles fileList) 
        {
            this.fileList = fileList;
            this.job = job;
            Refresh();
        }

        #endregion

        internal void Refresh()
        {
            uint fetched = 0;

            // Reset and Clear come first so that a refresh rebuilds the list from the enumerator's
            // start instead of appending duplicates.
            fileList.Reset();
            Clear();

            uint fileCount;

            fileList.GetCount(out fileCount);
            for (int i = 0; i < fileCount; i++)
            {
                IBackgroundCopyFile file;
                fileList.Next(1, out file, out fetched);

                // An item is skipped when its fetch returned nothing, so Count can be lower than
                // fileCount.
                if (fetched == 1)
                    this.Add(new BitsFile(job, file));
            }
        }

        #region IDisposable
        private bool disposed = false;
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// After disposal fileList is null, so a later Refresh would throw.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed) {
                if (disposing) {
                    // Dispose any managed resources here.
                    this.fileList = null;
                }
            }

            this.disposed = true;
        }
        #endregion
    }
}
