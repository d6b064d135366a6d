using Microsoft.Practices.CompositeUI;

namespace TALNOVIO.CABUtilities
{
    /// <summary>
    /// Base of the launcher's presenters: the view it drives and the work item it belongs to.
    /// </summary>
    public class Presenter<TView, TWorkItem> where TWorkItem : WorkItem
    {
        private TView m_view;
        private TWorkItem m_workItem;

        public Presenter(TView view, TWorkItem workItem)
        {
            m_view = view;
            m_workItem = workItem;
        }

        public TView View
        {
            get { return m_view; }
        }

        public TWorkItem WorkItem
        {
            get { return m_workItem; }
        }

        /// <summary>
        /// Called by the view once its controls, work item and data are set.
        /// </summary>
        public virtual void OnViewReady()
        {
        }
    }
}
