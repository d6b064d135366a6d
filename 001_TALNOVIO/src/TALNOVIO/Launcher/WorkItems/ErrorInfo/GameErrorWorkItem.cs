using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.GameItems;

namespace TALNOVIO.Launcher.WorkItems.ErrorInfo
{
    /// <summary>
    /// Shows the error information window of one game. Closing the window ends the work item.
    /// </summary>
    public class GameErrorWorkItem : WorkItem
    {
        private IWorkspace m_parentWorkspace;
        private GameErrorView m_errorView;
        private GameItem m_game;

        public GameItem Game
        {
            get { return m_game; }
        }

        public void Run(IWorkspace parentWorkspace, GameItem gameItem)
        {
            m_parentWorkspace = parentWorkspace;
            m_game = gameItem;

            // The view takes this work item in its constructor, so it is created here and then
            // added, instead of being built through AddNew.
            m_errorView = new GameErrorView(this);
            SmartParts.Add(m_errorView);
            m_errorView.ErrorGame = gameItem;

            // The workspace raises this for every smart part it closes, so the handler filters for
            // this view.
            m_parentWorkspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(m_parentWorkspace_SmartPartClosing);
            m_parentWorkspace.Show(m_errorView);
        }

        void m_parentWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            if (e.SmartPart == m_errorView)
            {
                m_parentWorkspace.SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(m_parentWorkspace_SmartPartClosing);
                if (Status != WorkItemStatus.Terminated)
                {
                    Terminate();
                }
            }
        }

        /// <summary>
        /// Brings the existing error window back instead of opening another.
        /// </summary>
        public void Show()
        {
            if (m_parentWorkspace is WindowWorkspaceExSkin)
            {
                Form actualWindow = ((WindowWorkspaceExSkin)m_parentWorkspace).Windows[m_errorView];

                MethodInvoker action = delegate
                {
                    actualWindow.WindowState = FormWindowState.Normal;
                    actualWindow.Show();
                    actualWindow.Activate();
                    actualWindow.BringToFront();
                };
                actualWindow.Invoke(action);
            }
        }

        protected override void OnTerminated()
        {
            base.OnTerminated();

            if (m_errorView != null && !m_errorView.IsDisposed)
            {
                m_errorView.Dispose();
            }
        }
    }
}
