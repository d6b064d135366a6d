/*
 * Fades a bordered form in when it loads and out when it closes, stepping Opacity from a 10 ms
 * WinForms timer against the wall-clock time since the fade began. OnLoad starts the fade-in.
 * OnClosing cancels a close request, saves the DialogResult and starts the fade-out timer. That
 * timer's last tick sets m_hasFadedOut and calls Close again, so the second pass through
 * OnFormClosing and OnClosing goes through. Both fades use the FadeInTime duration.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TALNOVIO.Launcher.Forms
{
	public class FadeInForm : SubWindowBorderForm
	{
		private TimeSpan m_fadeInTime;
		private Timer m_fadeInTimer;
		private DateTime m_formLoadStartTime;
		private bool m_hasFadedOut;
		private Timer m_fadeOutTimer;
		private DateTime m_formClosingStartTime;
		private DialogResult m_realDialogResult;

		private IContainer components;

		public TimeSpan FadeInTime
		{
			get
			{
				return this.m_fadeInTime;
			}
			set
			{
				this.m_fadeInTime = value;
			}
		}

		public FadeInForm()
			: this(TimeSpan.FromMilliseconds(330.0))
		{
		}

		public FadeInForm(TimeSpan fadeInTime)
		{
			this.InitializeComponent();
			this.FadeInTime = fadeInTime;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// A duration of 10 ms or less (one timer interval) skips the fade and shows the form
			// fully opaque at once.
			if (this.FadeInTime.TotalMilliseconds > 10.0)
			{
				base.Opacity = 0.0;
				this.m_formLoadStartTime = DateTime.Now;
				this.m_fadeInTimer = new Timer();
				this.m_fadeInTimer.Interval = 10;
				this.m_fadeInTimer.Tick += new EventHandler(this.m_fadeInTimer_Tick);
				this.m_fadeInTimer.Start();
			}
			else
			{
				base.Opacity = 1.0;
			}
		}

		private void m_fadeInTimer_Tick(object sender, EventArgs e)
		{
			TimeSpan totalTimeElapsed = DateTime.Now - this.m_formLoadStartTime;
			if (totalTimeElapsed >= this.FadeInTime)
			{
				base.Opacity = 1.0;
				this.m_fadeInTimer.Stop();
				this.m_fadeInTimer = null;
			}
			else
			{
				// Opacity is the elapsed fraction of the duration: with the default 330 ms, a tick
				// at 165 ms gives 0.5.
				base.Opacity = totalTimeElapsed.TotalMilliseconds / this.FadeInTime.TotalMilliseconds;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			CloseReason closeReason = e.CloseReason;
			if (closeReason == CloseReason.UserClosing)
			{
				if (!this.m_hasFadedOut)
				{
					// A user close is held back and base handlers are not raised until the
					// fade-out has finished. Other close reasons pass straight through.
					e.Cancel = true;
				}
				else
				{
					base.OnFormClosing(e);
				}
			}
			else
			{
				base.OnFormClosing(e);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.m_hasFadedOut)
			{
				base.DialogResult = this.m_realDialogResult;
				base.OnClosing(e);
			}
			else if (this.m_fadeOutTimer == null)
			{
				// The DialogResult is saved here and put back before the real close, so a modal
				// caller still gets the result of the button that started the close.
				this.m_realDialogResult = base.DialogResult;
				e.Cancel = true;
				this.m_fadeOutTimer = new Timer();
				this.m_fadeOutTimer.Interval = 10;
				this.m_formClosingStartTime = DateTime.Now;
				this.m_fadeOutTimer.Tick += new EventHandler(this.m_fadeOutTimer_Tick);
				this.m_fadeOutTimer.Start();
			}
		}

		private void m_fadeOutTimer_Tick(object sender, EventArgs e)
		{
			TimeSpan totalTimeElapsed = DateTime.Now - this.m_formClosingStartTime;
			// A zero duration passes this check on the first tick, so the division below is never
			// reached with zero. At 110 ms of 330 ms, opacity is 1 - 1/3, about 0.67.
			if (totalTimeElapsed >= this.FadeInTime)
			{
				this.m_hasFadedOut = true;
				base.Opacity = 0.0;
				this.m_fadeOutTimer.Stop();
				base.Close();
			}
			else
			{
				base.Opacity = 1.0 - totalTimeElapsed.TotalMilliseconds / this.FadeInTime.TotalMilliseconds;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TALNOVIO.Launcher.Forms.FadeInForm));
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(292, 271);
			base.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FadeInForm";
			this.Text = "FadeInForm";
			this.ResumeLayout(false);
		}
	}
}
