namespace TALNOVIO.Launcher
{
    /// <summary>
    /// DirectX base version to download executable from.
    /// </summary>
    public enum BaseDirectXVersion
    {
        /// <summary>
        /// Unknown base version.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Version less than 9.0c.
        /// </summary>
        VPre90c = 1,

        /// <summary>
        /// Version greater than or equal to 9.0c.
        /// </summary>
        V90cOrHigher = 2
    }
}
