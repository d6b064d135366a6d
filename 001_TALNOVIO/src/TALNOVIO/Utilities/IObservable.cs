using System;

namespace TALNOVIO.Utilities
{
    /// <summary>
    /// Declare that this is an observable type. Observables raise an event called Changed
    /// whenever one of their properties change, and can suspend this behavior
    /// </summary>
    public interface IObservable
    {
        /// <summary>
        /// Event raised whenever a Property is changed.
        /// </summary>
        event System.EventHandler Changed;

        /// <summary>
        /// Suspend change notifications from this object.
        /// </summary>
        void SuspendChangeNotifications();

        /// <summary>
        /// Resume change notifications from this object.
        /// </summary>
        void ResumeChangeNotifications();
    }
}
