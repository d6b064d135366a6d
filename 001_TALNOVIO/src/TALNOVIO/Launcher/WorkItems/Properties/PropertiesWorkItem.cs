using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.GameItems;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.WorkItems.Properties
{
    public  class PropertiesWorkItem : WorkItem
    {
        
        private IWorkspace m_parentWorkspace;
        #region Workitem members
        public void Run(IWorkspace parentWorkspace, GameItem gameItem)
        {
            m_parentWorkspace = parentWorkspace;
            PropertiesView _propertiesView;
            _propertiesView = this.Items.AddNew<PropertiesView>("PropertiesView");
            _propertiesView.PropertiesGame = gameItem;

            // The workspace raises this for every smart part it closes, so the handler filters for
            // this work item's own view.
            m_parentWorkspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(m_parentWorkspace_SmartPartClosing);
            this.m_parentWorkspace.Show(_propertiesView);
        }

        void m_parentWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            // Only the closing of this work item's own view ends it, and the handler detaches
            // first so a later close cannot reach a terminated work item.
            if (e.SmartPart == this.SmartParts.Get<PropertiesView>("PropertiesView"))
            {
                m_parentWorkspace.SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(m_parentWorkspace_SmartPartClosing);
                Terminate();
                
            }


        }

        protected override void OnActivated()
        {
            base.OnActivated();
            // Reactivating the work item brings its existing window back instead of opening
            // another.
            this.Show();
        }
        public void Show()
        {
            
                // Only the skinned window workspace exposes the window hosting the view.
                if (m_parentWorkspace is WindowWorkspaceExSkin)
                {
                    WindowWorkspaceExSkin _workspace = (WindowWorkspaceExSkin)m_parentWorkspace;
                    Form _actualWindow = _workspace.Windows[this.SmartParts.Get<PropertiesView>("PropertiesView")];


                    MethodInvoker _threadMethod = delegate { _actualWindow.WindowState = FormWindowState.Normal; _actualWindow.Show(); _actualWindow.Activate(); _actualWindow.BringToFront(); };
                    // Invoke runs the restore and activation on the window's own UI thread, which
                    // Windows Forms requires for these calls.
                    _actualWindow.Invoke(_threadMethod);
                }
        }


        #endregion
    }
}
