using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// A snapshot of a job's byte counts, taken when BitsJob.Progress is read.
    /// </summary>
    public class JobProgress
    {
        private BG_JOB_PROGRESS progress;

        internal JobProgress(BG_JOB_PROGRESS progress)
        {
            this.progress = progress;
        }

        public ulong BytesTotal
        {
            get { return progress.BytesTotal; }
        }

        public ulong BytesTransferred
        {
            get { return progress.BytesTransferred; }
        }
    }
}
