/*
 * A borderless form fades in at a corner of the primary screen's working area, stays visible, then
 * fades out, all driven by a 10 ms timer that starts on Load. The tick handler runs a state
 * machine over NotificationBoxState (NotShown, Appearing, Appeared, Disappearing, Disappeared) and
 * raises one event at each transition. When CloseOnDisappeared is set, it closes the form at the
 * end. _currentStateStartTime measures how long the current state has lasted, while _lastTickTime
 * gives the per-tick delta used for each opacity step. A cursor over the form that has moved
 * within the last ten seconds holds the form at full opacity and pulls a fading form back to
 * Appeared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALNOVIO.Utilities;

namespace TALNOVIO.NotificationBoxLib
{
	public class NotificationBox : Form
	{
		private NotificationBoxState _currentState;
		private bool _closeOnDisappeared = true;
		private TimeSpan _appearTime = TimeSpan.FromSeconds(1);
		private TimeSpan _showTime = TimeSpan.FromSeconds(4);
		private TimeSpan _disappearTime = TimeSpan.FromSeconds(2);
		/// <summary>
		/// Both fields are set at construction and updated only inside HasCursorMovedWithinTimeout,
		/// which runs only while the cursor is over the form.
		/// </summary>
		private DateTime _lastMovementTime = DateTime.Now;
		private Point _lastCursorPosition = Cursor.Position;
		private DateTime _lastTickTime;
		private DateTime _currentStateStartTime;
		/// <summary>
		/// This is the resting opacity whenever the cursor is not holding the form, and it is also
		/// the full range that each fade covers.
		/// </summary>
		private double _maximumOpacityWithoutCursor = .8;
		private IContainer components;
		private Timer timer;

		public NotificationBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the form closes automatically once it has disappeared.
		/// </summary>
		[Category("Behavior"),
		 Description("Indicates whether the form closes automatically once it has disappeared.")]
		public bool CloseOnDisappeared
		{
			get { return _closeOnDisappeared; }
			set { _closeOnDisappeared = value; }
		}

		public NotificationBoxState CurrentState
		{
			get { return _currentState; }
		}

		/// <summary>
		/// Gets or sets a value indicating the length of time over which the form fades into view.
		/// </summary>
		[Category("Behavior"),
		 Description("Indicates the length of time over which the form fades into view.")]
		public TimeSpan AppearTime
		{
			get { return _appearTime; }
			set { _appearTime = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the length of time after appearing that the form remains fully visible before
		/// beginning to disappear.
		/// </summary>
		[Category("Behavior"),
		 Description(
			 "Indicates the length of time after appearing that the form remains fully visible before beginning to disappear.")]
		public TimeSpan ShowTime
		{
			get { return _showTime; }
			set { _showTime = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating the length of time over which the form fades out of view.
		/// </summary>
		[Category("Behavior"),
		 Description("Indicates the length of time over which the form fades out of view.")]
		public TimeSpan DisappearTime
		{
			get { return _disappearTime; }
			set { _disappearTime = value; }
		}

		/// <summary>
		/// Occurs before the form begins to appear.
		/// </summary>
		[Category("Behavior"),
		 Description("Occurs before the form begins to appear.")]
		public event EventHandler Appearing;

		/// <summary>
		/// Occurs after the form has fully appeared.
		/// </summary>
		[Category("Behavior"),
		 Description("Occurs after the form has fully appeared.")]
		public event EventHandler Appeared;

		/// <summary>
		/// Occurs before the form begins to disappear.
		/// </summary>
		[Category("Behavior"),
		 Description("Occurs before the form begins to disappear.")]
		public event EventHandler Disappearing;

		/// <summary>
		/// Occurs after the form has fully disappeared.
		/// </summary>
		[Category("Behavior"),
		 Description("Occurs after the form has fully disappeared.")]
		public event EventHandler Disappeared;

		/// <summary>
		/// Each raiser invokes its event only when at least one handler is attached, passing this
		/// form as the sender.
		/// </summary>
		protected void OnAppearing(EventArgs e)
		{
			if (Appearing != null)
			{
				Appearing(this, e);
			}
		}

		protected void OnAppeared(EventArgs e)
		{
			if (Appeared != null)
			{
				Appeared(this, e);
			}
		}

		protected void OnDisappearing(EventArgs e)
		{
			if (Disappearing != null)
			{
				Disappearing(this, e);
			}
		}

		protected void OnDisappeared(EventArgs e)
		{
			if (Disappeared != null)
			{
				Disappeared(this, e);
			}
		}

		private void NotificationBox_Load(object sender, EventArgs e)
		{
			if (!DesignMode)
			{
				Location = FindLocation();

				// The clock starts at Load, not at construction. The first tick switches to
				// Appearing without resetting the start time, so that tick counts toward
				// AppearTime.
				_currentStateStartTime = DateTime.Now;
				_lastTickTime = _currentStateStartTime;
				timer.Start();
			}
		}

		private Point FindLocation()
		{
			// The notification area's window rectangle decides the corner. An edge at 0 means the
			// taskbar sits at the top or left; for example, a taskbar at the bottom right has top
			// and left both above 0, so the form goes to the bottom-right corner of the working
			// area.
			IntPtr trayHandle = Win32.FindWindow("Shell_TrayWnd", null);
			IntPtr childHandle = Win32.FindWindowEx(trayHandle, new IntPtr(0), "TrayNotifyWnd", null);
			Win32.RECT rect = new Win32.RECT();
			Win32.GetWindowRect(childHandle, ref rect);
			Point ret = new Point();

			// If the system tray is on top, position under the system tray.
			if (rect.top == 0)
			{
				ret.Y = Screen.PrimaryScreen.WorkingArea.Top;
			}
			else // Otherwise position above the tray.
			{
				ret.Y = Screen.PrimaryScreen.WorkingArea.Bottom - Size.Height;
			}

			// If the tray is on the left, position just to the right.
			if (rect.left == 0)
			{
				ret.X = Screen.PrimaryScreen.WorkingArea.Left;
			}
			else // Otherwise position just to the left.
			{
				ret.X = Screen.PrimaryScreen.WorkingArea.Right - Size.Width;
			}

			return ret;
		}

		private bool IsCursorInForm()
		{
			// The test uses inclusive bounds, comparing client coordinates against the outer Size.
			// On a borderless form these match the client size.
			Point mousePosition = PointToClient(Cursor.Position);
			return (mousePosition.X >= 0 && mousePosition.X <= Size.Width && mousePosition.Y >= 0 &&
			        mousePosition.Y <= Size.Height);
		}

		/// <summary>
		/// Returns true if the cursor moved since the last call, recording the new position and
		/// time. Otherwise it returns true only while the last recorded movement is no older than
		/// the timeout.
		/// </summary>
		private bool HasCursorMovedWithinTimeout(TimeSpan timeout, DateTime currentTime)
		{
			if (_lastCursorPosition == Cursor.Position)
			{
				if ((currentTime - _lastMovementTime) > timeout)
				{
					return false;
				}
				return true;
			}

			_lastCursorPosition = Cursor.Position;
			_lastMovementTime = currentTime;
			return true;
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			DateTime currentTime = DateTime.Now;

			// Hover is ignored before and during fade-in and after the fade-out ends, so it cannot
			// interrupt appearing or revive a finished form. The early return also leaves
			// _lastTickTime unchanged.
			if (IsCursorInForm() && HasCursorMovedWithinTimeout(TimeSpan.FromSeconds(10), currentTime) &&
			    CurrentState != NotificationBoxState.NotShown &&
			    CurrentState != NotificationBoxState.Appearing &&
			    CurrentState != NotificationBoxState.Disappeared)
			{
				// Full opacity is above the cap, and the Appeared branch clamps it back once the
				// cursor leaves.
				Opacity = 1;

				switch (CurrentState)
				{
					case NotificationBoxState.Disappearing:
						_currentState = NotificationBoxState.Appeared;
						// Backdating the start by ShowTime means that once the cursor leaves, the
						// Appeared branch sees ShowTime already elapsed and restarts a full
						// fade-out.
						_currentStateStartTime = currentTime - ShowTime;
						OnAppeared(new EventArgs());
						break;
				}
				return;
			}

			TimeSpan currentTotalElapsedTime = (currentTime - _currentStateStartTime);
			// The delta spans every tick since the last non-hover tick, so after a hover the first
			// step covers the whole hover period.
			TimeSpan currentElapsedTime = (currentTime - _lastTickTime);
			_lastTickTime = currentTime;

			switch (CurrentState)
			{
				case NotificationBoxState.NotShown:
					_currentState = NotificationBoxState.Appearing;
					OnAppearing(new EventArgs());
					break;
				case NotificationBoxState.Appearing:
					// With AppearTime 1 s and 10 ms ticks, each step adds 0.8 / 1000 × 10 = 0.008,
					// so about 100 ticks reach the cap. The value is then snapped to exactly the
					// cap once the time is exceeded.
					Opacity += CalculateOpacityChange(currentElapsedTime, AppearTime);
					if (currentTotalElapsedTime > AppearTime)
					{
						Opacity = _maximumOpacityWithoutCursor;
						_currentState = NotificationBoxState.Appeared;
						_currentStateStartTime = currentTime;
						OnAppeared(new EventArgs());
					}
					break;
				case NotificationBoxState.Appeared:
					if (Opacity > _maximumOpacityWithoutCursor)
					{
						Opacity = _maximumOpacityWithoutCursor;
					}
					if (currentTotalElapsedTime > ShowTime)
					{
						_currentState = NotificationBoxState.Disappearing;
						_currentStateStartTime = currentTime;
						OnDisappearing(new EventArgs());
					}
					break;
				case NotificationBoxState.Disappearing:
					// The fade-out uses the same cap-based rate, so it starts from the cap. The
					// state then snaps to 0 when DisappearTime is passed.
					Opacity -= CalculateOpacityChange(currentElapsedTime, DisappearTime);
					if (currentTotalElapsedTime > DisappearTime)
					{
						Opacity = 0;
						_currentState = NotificationBoxState.Disappeared;
						_currentStateStartTime = currentTime;
						OnDisappeared(new EventArgs());
						if (CloseOnDisappeared)
						{
							Close();
						}
					}
					break;
			}
		}

		/// <summary>
		/// The step is the cap spread evenly over the allotted milliseconds, multiplied by the
		/// milliseconds elapsed.
		/// </summary>
		private double CalculateOpacityChange(TimeSpan elapsedTime, TimeSpan totalAllottedTime)
		{
			double millisecondIncrease = _maximumOpacityWithoutCursor / totalAllottedTime.TotalMilliseconds;
			double currentIncrease = elapsedTime.TotalMilliseconds * millisecondIncrease;
			return currentIncrease;
		}

		/// <summary>
		/// Disposing the container also disposes the timer that was created inside it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The form starts fully transparent with a manual start position, so the Location set on
		/// Load holds and the fade-in begins from 0.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Interval = 10;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// NotificationBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(237, 103);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "NotificationBox";
			this.Opacity = 0D;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Load += new System.EventHandler(this.NotificationBox_Load);
			this.ResumeLayout(false);
		}
	}
}
