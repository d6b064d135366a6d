namespace TALNOVIO.Patcher
{
    /// <summary>
    /// Describes the type of file operation to be performed on a given file.
    /// </summary>
    public enum FileOperationType
    {
        /// <summary>
        /// The file is unchanged, which is not a valid operation for a FileGroup.
        /// </summary>
        Unchanged,

        /// <summary>
        /// The file should be patched.
        /// </summary>
        Patch,

        /// <summary>
        /// The file should be renamed.
        /// </summary>
        Rename,

        /// <summary>
        /// The file should be both patched and renamed.
        /// </summary>
        PatchRename,

        /// <summary>
        /// The file should be deleted.
        /// </summary>
        Delete,

        /// <summary>
        /// The file should be added.
        /// </summary>
        Add
    }
}
