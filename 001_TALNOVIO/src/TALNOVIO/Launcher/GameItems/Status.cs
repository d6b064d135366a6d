namespace TALNOVIO.Launcher.GameItems
{
    /// <summary>
    /// Describes the current status of the GameItemState at a high level.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// The GameItemState does not have a defined status.
        /// </summary>
        NoStatusSet,

        /// <summary>
        /// The GameItemState is ready to be played
        /// </summary>
        ReadyToPlay,

        /// <summary>
        /// The GameItemState requires input from the user.
        /// </summary>
        InputRequired,

        /// <summary>
        /// The GameItemState is busy processing something.
        /// </summary>
        Processing
    }
}
