namespace TALNOVIO.Utilities
{
    using System;

    #region Abstract Classes

    /// <summary>
    /// Interface that gets implemented by BaseObservable
    /// </summary>
    public interface IObservable
    {
        event EventHandler Changed;
    }

    /// <summary>
    /// Base class for observable objects that need to maintain dirty state
    /// depending upon whether the object state has been changed i.e made
    /// this object suitable to be shown as a view in the MVC pattern
    /// </summary>
    public abstract class BaseObservable : MarshalByRefObject, IObservable
    {
        #region Members
        /// <summary>
        /// This gets the notification that the application state has changed
        /// </summary>
        public event EventHandler Changed;

        private bool m_suspended = false;
        private bool m_dirty = false;
        #endregion

        /// <summary>
        /// Get or sets the state of this object
        /// Whenever the state of this object is true, notifications are sent
        /// everytime the object change notifies us using the Changed event
        /// </summary>
        protected bool Dirty
        {
            get
            {
                lock(this)
                {
                    return m_dirty;
                }
            }

            set
            {
                // Decided under the lock, but OnChanged runs outside it so the lock is not held
                // while handlers execute.
                bool isdirty = false;
                lock(this)
                {
                    m_dirty = value;

                    // While suspended, the flag stays true, so ResumeChangeNotifications can send
                    // one deferred notification.
                    if (m_dirty && !m_suspended)
                    {
                        isdirty = true;
                    }
                }
                if (isdirty)
                {
                    OnChanged();
                    // After a notification is sent, the flag is cleared. A true assignment
                    // therefore leaves Dirty false unless notifications are suspended.
                    lock(this)
                    {
                        m_dirty = false;
                    }
                }
            }
        }

        /// <summary>
        /// Fires the event that state changed
        /// </summary>
        protected void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Is the notifications being suspended?
        /// </summary>
        public bool IsSuspended
        {
            get
            {
                lock(this)
                {
                    return m_suspended;
                }
            }
        }

        /// <summary>
        /// Suspends change notifications until ResumeChangeNotifications() 
        /// is called
        /// </summary>
        public void SuspendChangeNotifications()
        {
            lock(this)
            {
                m_suspended = true;
            }
        }

        /// <summary>
        /// Resumes change notifications after 
        /// SuspendChangeNotifications() has been called.
        /// </summary>
        public void ResumeChangeNotifications()
        {
            lock(this)
            {
                m_suspended = false;
            }
            // Changes made during suspension are sent here as a single Changed event.
            if (Dirty)
            {
                OnChanged();
                // Assigning false only clears the flag and never raises Changed.
                Dirty = false;
            }
        }
    }
   
    #endregion
}
