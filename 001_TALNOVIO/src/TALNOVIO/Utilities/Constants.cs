namespace TALNOVIO.Utilities
{
    /// <summary>
    /// Class holding "well-known" shared constant values in one place.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The file extension to use when you rename a file to a temporary location for doing atomic file updates.
        /// </summary>
        public const string TemporaryMoveExtension = ".TempMoved";

        /// <summary>
        /// The number of bytes in a Megabyte.
        /// </summary>
        public const int BytesPerMegabyte = 1048576;

        /// <summary>
        /// The number of bytes in a Kilobyte.
        /// </summary>
        public const int BytesPerKilobyte = 1024;

        /// <summary>
        /// The number of Milliseconds between progress updates.
        /// </summary>
        public const int MillisecondsBetweenProgressUpdates = 1000 / 4;

        /// <summary>
        /// The number of Milliseconds between recalculation of transfer speed averages.
        /// </summary>
        public const int MillisecondsBetweenSpeedCalculations = 1000;

        /// <summary>
        /// The number of averages to remember when calculating a speed.
        /// </summary>
        /// <remarks>
        /// At 30, this will include data for the last 30 seconds of transfer).
        /// </remarks>
        public const int NumberOfSpeedAveragesRemembered = 30;
    }
}
