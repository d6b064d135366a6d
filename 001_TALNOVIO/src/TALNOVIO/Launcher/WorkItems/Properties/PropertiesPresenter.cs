/*
 * Ties the properties work item's lifetime to its view: view disposal terminates the work item
 * unless its status is already Terminated, and Close terminates it directly without checking.
 */
using System;
using TALNOVIO.CABUtilities;
using Microsoft.Practices.CompositeUI;

namespace TALNOVIO.Launcher.WorkItems.Properties
{
    public class PropertiesPresenter : Presenter<PropertiesView, WorkItem>
    {
        public PropertiesPresenter(PropertiesView parentView, WorkItem workItem)
            : base(parentView, workItem)
        {
            // Subscribing in the constructor links the work item's end to the view's disposal from
            // when the presenter is created.
            parentView.Disposed += new EventHandler(View_Disposed);
            
        }
        private void View_Disposed(object sender, EventArgs e)
        {
            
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
