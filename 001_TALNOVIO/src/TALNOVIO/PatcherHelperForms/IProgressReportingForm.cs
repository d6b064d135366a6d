using System;
using System.Windows.Forms;

using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.PatcherHelperForms
{
	/// <summary>
	/// Status messages are queued rather than shown at once. Progress is int?, so a message may
	/// carry text alone. minimumTimeToDisplayInMilliseconds is in milliseconds, so 1500 keeps a
	/// message up for 1.5 seconds. CancelClicked only signals the request; the form closes after
	/// AllowToClose or an AllowToCloseAndWait overload.
	/// </summary>
	public interface IProgressReportingForm
	{
		/// <summary>
		/// Alert the customer when the form wants to close.
		/// </summary>
		event EventHandler CancelClicked;

		/// <summary>
		/// Call this when the form is ready to close.
		/// </summary>
		void AllowToClose();

        /// <summary>
        /// Call this when the form is ready to close.  Waits until enough messages (forms the customer of requested progress) have been posted
        /// to satisify on-screen display requirements before closing.
        /// </summary>
        void AllowToCloseAndWait();
        /// <summary>
        /// Call this when the form is ready to close.  Posts a final array of operation status and progress text tell the customer, 
        /// then waits at least as long as the specified amount of time before closing.
        /// Good for having a "now what do I do" style message.
        /// </summary>
        void AllowToCloseAndWait( string text, int? progress, int delay );

		/// <summary>
		/// Post a message that gets displayed on the screen.
		/// </summary>
		/// <param name="text"></param>
		void EnqueueStatusText(string text);

		/// <summary>
		/// Post a message that gets displayed on the screen.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="progress"></param>
		void EnqueueStatusText(string text, int? progress);

		/// <summary>
		/// Post a message that gets displayed on the screen.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="progress"></param>
		/// <param name="minimumTimeToDisplayInMilliseconds">Time, in milliseconds, to display this message.</param>
		void EnqueueStatusText(string text, int? progress, int minimumTimeToDisplayInMilliseconds);
	}
}
