/*
 * Shows launcher progress in a splash form: callers on any thread add status items to a queue
 * under a lock and release a semaphore once per item, and a background worker takes them out in
 * order and passes each to ReportProgress. AllowToClose sets a flag that stops new items and
 * releases the semaphore one more time, so the worker wakes, finishes what is queued, and ends.
 * AllowToCloseAndWait then blocks until OnClosed signals the event. A second form draws a custom
 * border and buttons from image resources. Both forms choose their icon from the launcher region.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Kobush.Windows.Forms;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.PatcherHelperForms;

namespace TALNOVIO.Launcher {
	public class AbstractSplashForm : Form, IProgressReportingForm {
		public event EventHandler CancelClicked;
		public void AllowToClose() {
			// Set before the extra release, so the woken worker sees the flag and does not try to
			// dequeue from an empty queue.
			allowToClose = true;

			// Cause it to release at least once if it isn't inside the actual function
			splashItemsSemaphore.Release();
		}
		public void AllowToCloseAndWait() {
			AllowToCloseAndWait(null, null, 0);
		}
		public void AllowToCloseAndWait(string text, int? progress, int delay) {
			// Queued before AllowToClose, because once the flag is set, EnqueueStatusText drops
			// new text.
			if (text != null || progress != null) EnqueueStatusText(text, progress, delay);
			AllowToClose();
			// Blocks the calling thread until OnClosed sets the event, so it must not be called
			// from a thread the form needs in order to close.
			splashClosedEvent.WaitOne();
		}

		public void EnqueueStatusText(string text) {
			if (allowToClose)
				return;

			lock (synchronisationObject) {
				splashTextQueue.Enqueue(new SplashStatusTextItem(text));
				splashItemsSemaphore.Release();
			}
		}
		public void EnqueueStatusText(string text, int? progress) {
			if (allowToClose)
				return;

			lock (synchronisationObject) {
				splashTextQueue.Enqueue(new SplashStatusTextItem(text, progress));
				splashItemsSemaphore.Release();
			}
		}
		public void EnqueueStatusText(string text, int? progress, int minimumTimeToDisplayInMilliseconds) {
			if (allowToClose)
				return;

			lock (synchronisationObject) {
				splashTextQueue.Enqueue(new SplashStatusTextItem(text, progress, new TimeSpan(0, 0, 0, 0, minimumTimeToDisplayInMilliseconds)));
				splashItemsSemaphore.Release();
			}
		}

		/// <summary>
		/// Does nothing here; subclasses that have a cancel button override it.
		/// </summary>
		public virtual void DisableCancelButton() {
		}

		public virtual void EnableCancelButton() {
		}

		protected void OnCancelClicked(EventArgs e) {
			if (CancelClicked != null)
				CancelClicked(this, e);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// The worker only runs outside the designer, which would otherwise start a thread that
			// waits forever.
			if (!DesignMode)
				backgroundWorker.RunWorkerAsync();

			if (!DesignMode)
				if (LauncherConfigurationManager.LauncherSettings.Region == LauncherRegion.JA)
					Icon = Properties.Resources.LauncherIconJapan;
				else
					Icon = Properties.Resources.LauncherIcon;
		}
		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);

			// The manual-reset event stays set, so later waits return at once.
			splashClosedEvent.Set();
		}

		protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
			while (true) {
				// Each wait uses one release. Example: two items queued, then AllowToClose, gives
				// a count of 3, so the worker shows both items and its third wake finds the flag
				// set and the queue empty.
				splashItemsSemaphore.WaitOne();

				SplashStatusTextItem statusText = null;

				lock (synchronisationObject) {
					// Exits only once the queue is empty, so items queued before closing are still
					// shown.
					if (allowToClose && splashTextQueue.Count == 0)
						break;
					statusText = splashTextQueue.Dequeue();
				}

				backgroundWorker.ReportProgress(0, statusText);

				// Sleeping on the worker keeps the next item from replacing this one before its
				// minimum time has passed.
				if (statusText.MinimumTimeSpanDisplayed > TimeSpan.Zero)
					Thread.Sleep(statusText.MinimumTimeSpanDisplayed);
			}
		}

		#region Instance properties
		protected object synchronisationObject = new object();
		protected ManualResetEvent splashClosedEvent = new ManualResetEvent(false);
		/// <summary>
		/// Starts at 0 with no practical upper limit, so the count matches queued items plus the
		/// close signal.
		/// </summary>
		protected Semaphore splashItemsSemaphore = new Semaphore(0, int.MaxValue);
		protected Queue<SplashStatusTextItem> splashTextQueue = new Queue<SplashStatusTextItem>();
		protected bool allowToClose;
		protected BackgroundWorker backgroundWorker;
		#endregion
	}

	public class SubWindowBorderForm : Kobush.Windows.Forms.CustomBorderForm {		
		#region Instance constructors
		public SubWindowBorderForm() {
			// The style is built inside the constructor, so ControlBox and MinimizeBox are read as
			// they are then; changing them later does not add or remove the button images.
			FormStyle = CreateFormStyle();
		}
		#endregion

		#region Instance methods
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			if (!DesignMode)
				if (LauncherConfigurationManager.LauncherSettings.Region == LauncherRegion.JA)
					Icon = Properties.Resources.LauncherIconJapan;
				else
					Icon = Properties.Resources.LauncherIcon;
		}

		void InitializeComponent() {
			this.SuspendLayout();
			// 
			// SubwindowBorderForm
			// 			
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.MaximizeBox = false;
			this.Name = "SubWindowBorderForm";
			this.ResumeLayout(false);
		}

		FormStyle CreateFormStyle() {
			FormStyle formStyle = new FormStyle();
			formStyle.NormalState.Image = Properties.Resources.SubWindowBorder;
			formStyle.NormalState.SizeMode = Kobush.Windows.Forms.ImageSizeMode.Stretched;
			// The same 4/25/4/4 insets are used as ClientAreaPadding, so the client area lines up
			// inside the stretched border and the 25-pixel title strip.
			formStyle.NormalState.StretchMargins = new Padding(4, 25, 4, 4);

			if (ControlBox) {
				formStyle.CloseButton.Size = Properties.Resources.NormalClose.Size;
				formStyle.CloseButton.Margin = new Padding(1, 5, 1, 0);
				formStyle.CloseButton.NormalState.Image = Properties.Resources.NormalClose;
				formStyle.CloseButton.DisabledState.Image = Properties.Resources.NormalClose;
				formStyle.CloseButton.ActiveState.Image = Properties.Resources.PushClose;
				formStyle.CloseButton.HoverState.Image = Properties.Resources.MouseClose;
			}

			if (MinimizeBox) {
				formStyle.MinimizeButton.Size = Properties.Resources.NormalMin.Size;
				formStyle.MinimizeButton.Margin = new Padding(1, 5, 1, 0);
				formStyle.MinimizeButton.NormalState.Image = Properties.Resources.NormalMin;
				formStyle.MinimizeButton.DisabledState.Image = Properties.Resources.NormalMin;
				formStyle.MinimizeButton.ActiveState.Image = Properties.Resources.PushMin;
				formStyle.MinimizeButton.HoverState.Image = Properties.Resources.MouseMin;
			}

			formStyle.TitleColor = Color.White;
			formStyle.TitleFont = new System.Drawing.Font("Trebuchet MS", 13, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
			formStyle.TitlePadding = new Padding(5, 2, 0, 0);

			formStyle.ClientAreaPadding = new Padding(4, 25, 4, 4);
			formStyle.IconPadding = new Padding(5, 5, 0, 0);

			this.NonClientAreaDoubleBuffering = true;

			return formStyle;
		}
		#endregion

	}
}
