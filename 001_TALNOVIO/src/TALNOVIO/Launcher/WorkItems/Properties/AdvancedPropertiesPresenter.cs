/*
 * Ends the advanced properties work item when its view goes away: the constructor subscribes to
 * the view's Disposed event, which terminates the work item if it is still running, and Close
 * terminates it directly.
 */
using System;
using TALNOVIO.CABUtilities;
using Microsoft.Practices.CompositeUI;

namespace TALNOVIO.Launcher.WorkItems.Properties
{
    public class AdvancedPropertiesPresenter : Presenter<AdvancedPropertiesView, WorkItem>
    {
        public AdvancedPropertiesPresenter(AdvancedPropertiesView parentView, WorkItem workItem)
            : base(parentView, workItem)
        {
            parentView.Disposed += new EventHandler(View_Disposed);
            
        }
        private void View_Disposed(object sender, EventArgs e)
        {
            
            // The status check keeps an already terminated work item, such as one ended through
            // Close, from being terminated again.
            if (this.WorkItem.Status != WorkItemStatus.Terminated)
            {
                this.WorkItem.Terminate();
            }
        }
        #region Presenter Members


        public void Close()
        {
            this.WorkItem.Terminate();
        }
        #endregion
    }
}
