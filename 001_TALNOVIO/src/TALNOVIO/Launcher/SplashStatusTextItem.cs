using System;

namespace TALNOVIO.Launcher
{
    /// <summary>
    /// An item that will be displayed alongside the progress bar and animation on the splash screen
    /// </summary>
    public class SplashStatusTextItem
    {
        /// <summary>
        /// The minimum amount of time to display this item.  If zero, this item will be
        /// immediately replaced when there's another text status to display.
        /// </summary>
        public readonly TimeSpan MinimumTimeSpanDisplayed;

        /// <summary>
        /// String to display on the splash box
        /// </summary>
        public readonly string Text;

        /// <summary>
        /// The progress indicator to display when this text item is being displayed, or null
        /// if the progress indicator should be retained from the prior status
        /// </summary>
        public int? Progress;

        /// <summary>
        /// Leaves the progress as null, so the prior indicator is kept, and uses a zero minimum
        /// time, so the next status replaces this one at once.
        /// </summary>
        public SplashStatusTextItem(string text)
            : this(text, null)
        { }
        public SplashStatusTextItem(string text, int? progress)
            : this(text, progress, TimeSpan.Zero)
        { }

        public SplashStatusTextItem(string text, int? progress, TimeSpan minimumTimeSpanDisplayed)
        {
            this.Text = text;
            // Progress is the only field that stays writable after construction.
            this.Progress = progress;
            this.MinimumTimeSpanDisplayed = minimumTimeSpanDisplayed;
        }
    }
}
