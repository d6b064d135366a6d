/*
 * Gives a subclass a Dirty flag and a Changed event; setting Dirty raises Changed when the flag
 * was false before, unless a nonzero pending counter suspends notifications.
 */
using System;

namespace TALNOVIO.Utilities
{
		/// <summary>
		/// Subclass this class to gain access to Observable functionality.
		/// </summary>
		public class BaseObservable
		{
			private bool dirty;
			public event EventHandler Changed;

			/// <summary>
			/// Mark this object dirty (i.e. been changed)
			/// </summary>
			public bool Dirty 
			{
				get { lock(this) { return dirty; } }
				// Changed follows whenever the old value was false, whatever the new value is, and
				// it is raised only after the lock is released.
				set 
				{
					bool information_still_needs_to_be_Sent = false;
				
					lock (this) 
					{
						information_still_needs_to_be_Sent = !dirty;
						dirty = value;
					}
			
					if (information_still_needs_to_be_Sent) 
					{
						Notify();
					}
				}
			}

			public void SuspendChangeNotifications() 
			{
				lock(this) 
				{
					++m_pendingChangeNotifications;
				}
			}

			public void ResumeChangeNotifications() 
			{
			}
			
			public void ResetNotificationCounter() 
			{
				m_pendingChangeNotifications = 0;
			}
			
			public int NotificationsPending 
			{
				get 
				{
					return m_pendingChangeNotifications;
				}
			}

			private int m_pendingChangeNotifications = 0;

			/// <summary>
			/// Raises Changed only while the pending counter is zero.
			/// </summary>
			protected void Notify() 
			{
				if (NotificationsPending == 0) 
				{
					Changed?.Invoke(this, EventArgs.Empty);
				}
			}
		}
}
