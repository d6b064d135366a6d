using System;
using System.Windows.Forms;
using TALNOVIO.Logging;
using TALNOVIO.Launcher.Settings;

using Microsoft.Practices.CompositeUI.EventBroker;

namespace TALNOVIO.Launcher.Services
{
	/// <summary>
	/// Launcher service that polls IdleTime once per heartbeat. Every poll raises IdleTimerTick, and
	/// crossing the user inactivity limit from the launcher settings raises UserIdleChanged. Both
	/// are also published as event topics of the same names.
	/// </summary>
	public class IdleTimer
	{
		private Timer m_timer = new Timer();
		private bool m_isUserIdle = false;
		private bool m_idleTimeUnavailable = false;

		[EventPublication(Constants.EventNameConstants.IdleTimerTick, PublicationScope.Global)]
		public event EventHandler IdleTimerTick;

		[EventPublication(Constants.EventNameConstants.UserIdleChanged, PublicationScope.Global)]
		public event EventHandler<IdleTimeArgs> UserIdleChanged;

		/// <summary>
		/// True once the user has made no input for at least UserInactivitySeconds.
		/// </summary>
		public bool IsUserIdle
		{
			get { return m_isUserIdle; }
		}

		public IdleTimer()
		{
			m_timer.Interval = Constants.HeartbeatPeriod;
			m_timer.Tick += new EventHandler(m_timer_Tick);
			m_timer.Start();
		}

		private void m_timer_Tick(object sender, EventArgs e)
		{
			if (!m_idleTimeUnavailable)
			{
				uint timeIdle = 0;
				try
				{
					timeIdle = IdleTime.GetIdleTime();
				}
				catch (Exception ex)
				{
					// Where the system gives no last-input time, the user stays counted as active
					// and only the ticks go on.
					m_idleTimeUnavailable = true;
					Logger.LogAndSwallowException("Could not read the user idle time", ex);
				}

				// The limit is read on every poll, so a change in the settings dialog applies at
				// once.
				bool isUserIdle = !m_idleTimeUnavailable &&
					timeIdle >= LauncherConfigurationManager.LauncherSettings.UserInactivitySeconds * Constants.MilliSecondsPerSecond;
				if (isUserIdle != m_isUserIdle)
				{
					m_isUserIdle = isUserIdle;
					if (UserIdleChanged != null)
					{
						UserIdleChanged(this, new IdleTimeArgs(isUserIdle, timeIdle));
					}
				}
			}

			if (IdleTimerTick != null)
			{
				IdleTimerTick(this, EventArgs.Empty);
			}
		}
	}
}
