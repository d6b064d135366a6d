namespace TALNOVIO.Patcher.PatchUtilities
{
    /// <summary>
    /// Describes the possible versions of patch.exe
    /// </summary>
    public enum PatchExeVersion
    {
        /// <summary>
        /// Version One of patch.exe, which creates patch files that cannot be grouped or renamed.
        /// </summary>
        Version1,

        /// <summary>
        /// Version Two supports rename functionality and the ability to create patch files that
        /// may be grouped into a single patch application operation.
        /// </summary>
        Version2
    }
}
