using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Each value is the native BG_JOB_TYPE value, so a cast converts directly.
    /// </summary>
    public enum JobType
    {
        Download = (int)BG_JOB_TYPE.BG_JOB_TYPE_DOWNLOAD
    }
}
