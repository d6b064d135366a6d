using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// A snapshot of one file's transfer, taken when BitsFile.Progress is first read.
    /// </summary>
    public class FileProgress
    {
        private BG_FILE_PROGRESS progress;

        internal FileProgress(BG_FILE_PROGRESS progress)
        {
            this.progress = progress;
        }
    }
}
