using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Each value is the native BG_JOB_PRIORITY value, so a cast converts directly; callers also
    /// cast a DownloadPriority here, whose values follow the same numbering.
    /// </summary>
    public enum JobPriority
    {
        ForeGround = (int)BG_JOB_PRIORITY.BG_JOB_PRIORITY_FOREGROUND
    }
}
