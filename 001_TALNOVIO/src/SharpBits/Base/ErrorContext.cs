using SharpBits.Base.Win32;

namespace SharpBits.Base
{
    /// <summary>
    /// Each value is the native BG_ERROR_CONTEXT value, so a cast converts directly.
    /// </summary>
    public enum ErrorContext
    {
        UnknownError = (int)BG_ERROR_CONTEXT.BG_ERROR_CONTEXT_UNKNOWN
    }
}
