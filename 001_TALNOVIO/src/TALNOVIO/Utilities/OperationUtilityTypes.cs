using System;

namespace TALNOVIO.Utilities
{
    /// <summary>
    /// Handler to use for ProgressChanged events.
    /// </summary>
    /// <param name="sender">Object sending the event</param>
    /// <param name="args">Additional EventArgs for the event</param>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);
}
