using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using TALNOVIO.CABUtilities.UIServices;

namespace TALNOVIO.CABUtilities
{
    /// <summary>
    /// Workspace that shows each smart part (a Control) in a window of its own, set up from the
    /// WindowExSmartPartInfo the smart part provides. Modal smart parts are shown with
    /// ShowDialog over the owner given to the constructor. Closing a window raises
    /// SmartPartClosing (which can cancel it) and then disposes the window with its smart part;
    /// a smart part disposed elsewhere closes its window.
    /// </summary>
    public class WindowWorkspaceEx : IWorkspace
    {
        protected Dictionary<Control, Form> windowDictionary = new Dictionary<Control, Form>();

        private IWin32Window m_ownerForm;
        private WorkItem m_workItem;
        private bool m_forceNewWindowsToBeMinimized;
        private List<object> m_smartParts = new List<object>();
        private object m_activeSmartPart;
        // Windows whose closing is being reported, so a smart part disposed by a closing handler
        // does not close its window a second time.
        private List<Form> m_closingForms = new List<Form>();

        public WindowWorkspaceEx(IWin32Window ownerForm)
        {
            m_ownerForm = ownerForm;
        }

        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>
        /// The work item whose smart parts this workspace shows; activating a window activates
        /// the work item (this one or a child) that holds its smart part.
        /// </summary>
        public WorkItem WorkItem
        {
            get { return m_workItem; }
            set { m_workItem = value; }
        }

        /// <summary>
        /// The window of each smart part shown and not closed.
        /// </summary>
        public ReadOnlyDictionary<Control, Form> Windows
        {
            get { return new ReadOnlyDictionary<Control, Form>(windowDictionary); }
        }

        /// <summary>
        /// When set, windows made from now on open minimized (modal ones excepted).
        /// </summary>
        public bool ForceNewWindowsToBeMinimized
        {
            get { return m_forceNewWindowsToBeMinimized; }
            set { m_forceNewWindowsToBeMinimized = value; }
        }

        public ReadOnlyCollection<object> SmartParts
        {
            get { return m_smartParts.AsReadOnly(); }
        }

        public object ActiveSmartPart
        {
            get { return m_activeSmartPart; }
        }

        public void Show(object smartPart)
        {
            Control control = (Control)smartPart;
            bool newWindow = !windowDictionary.ContainsKey(control);
            Form form = GetOrCreateForm(control);
            if (!m_smartParts.Contains(control))
            {
                m_smartParts.Add(control);
            }
            m_activeSmartPart = control;

            WindowExSmartPartInfo info = GetSmartPartInfo(control);
            ApplySmartPartInfo(form, info);
            control.Show();

            if (info.Modal)
            {
                if (form.Visible)
                {
                    form.Activate();
                    return;
                }
                form.ShowDialog(m_ownerForm);
                // A closed window has left the dictionary; it goes with its smart part. A hidden
                // one is kept for the next Show.
                if (!windowDictionary.ContainsValue(form))
                {
                    form.Dispose();
                }
            }
            else
            {
                if (newWindow && m_forceNewWindowsToBeMinimized)
                {
                    form.WindowState = FormWindowState.Minimized;
                }
                form.Show();
                form.BringToFront();
            }
        }

        public void Hide(object smartPart)
        {
            Form form;
            if (windowDictionary.TryGetValue((Control)smartPart, out form))
            {
                form.Hide();
            }
        }

        /// <summary>
        /// The smart part's window, made on first use: the smart part fills it, and its events
        /// are passed to the workspace.
        /// </summary>
        protected virtual Form GetOrCreateForm(Control control)
        {
            Form form;
            if (!windowDictionary.TryGetValue(control, out form))
            {
                Form window = new Form();
                form = window;
                windowDictionary.Add(control, window);
                window.Controls.Add(control);
                CalculateSize(control, window);
                control.Disposed += new EventHandler(ControlDisposed);

                window.Activated += delegate
                {
                    if (window.Controls.Count > 0)
                        WindowFormActivated(window, new WorkspaceEventArgs(window.Controls[0]));
                };
                window.FormClosing += delegate(object sender, FormClosingEventArgs e)
                {
                    if (window.Controls.Count > 0)
                    {
                        WorkspaceCancelEventArgs ea = new WorkspaceCancelEventArgs(window.Controls[0]);
                        WindowFormClosing(window, ea);
                        e.Cancel = ea.Cancel;
                        if (!e.Cancel && window.Controls.Count > 0)
                            window.Controls[0].Hide();
                    }
                };
                window.FormClosed += delegate
                {
                    if (window.Controls.Count > 0)
                        WindowFormClosed(window, new WorkspaceEventArgs(window.Controls[0]));
                };
            }
            return form;
        }

        /// <summary>
        /// Sizes the window's client area to the smart part, which then fills it.
        /// </summary>
        protected void CalculateSize(Control control, Form form)
        {
            form.ClientSize = control.Size;
            control.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// A disposed smart part leaves the workspace and its window closes, unless the window is
        /// already closing.
        /// </summary>
        protected void ControlDisposed(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            Form form;
            if (windowDictionary.TryGetValue(control, out form))
            {
                RemoveEntry(control);
                if (!m_closingForms.Contains(form))
                {
                    form.Close();
                    // A modal window is disposed by Show once its ShowDialog returns.
                    if (!form.Modal)
                        form.Dispose();
                }
            }
        }

        protected void WindowFormClosing(object sender, WorkspaceCancelEventArgs e)
        {
            Form form = sender as Form;
            if (form != null)
                m_closingForms.Add(form);
            try
            {
                if (SmartPartClosing != null)
                    SmartPartClosing(this, e);
            }
            finally
            {
                if (form != null)
                    m_closingForms.Remove(form);
            }
        }

        protected void WindowFormClosed(object sender, WorkspaceEventArgs e)
        {
            Control control = e.SmartPart as Control;
            if (control != null && windowDictionary.ContainsKey(control))
                RemoveEntry(control);
        }

        protected void WindowFormActivated(object sender, WorkspaceEventArgs e)
        {
            m_activeSmartPart = e.SmartPart;
            WorkItem owner = WorkItemLocator.FindOwner(m_workItem, e.SmartPart);
            if (owner != null)
                owner.Activate();
        }

        private void RemoveEntry(Control control)
        {
            windowDictionary.Remove(control);
            m_smartParts.Remove(control);
            if (m_activeSmartPart == control)
                m_activeSmartPart = null;
        }

        private static WindowExSmartPartInfo GetSmartPartInfo(Control control)
        {
            ISmartPartInfoProvider provider = control as ISmartPartInfoProvider;
            ISmartPartInfo info = provider != null ? provider.GetSmartPartInfo(typeof(WindowExSmartPartInfo)) : null;
            WindowExSmartPartInfo windowInfo = info as WindowExSmartPartInfo;
            if (windowInfo == null)
            {
                windowInfo = new WindowExSmartPartInfo();
                if (info != null)
                    windowInfo.Title = info.Title;
            }
            return windowInfo;
        }

        private static void ApplySmartPartInfo(Form form, WindowExSmartPartInfo info)
        {
            form.Text = info.Title;
            if (info.Icon != null)
                form.Icon = info.Icon;
            form.MaximizeBox = info.MaximizeBox;
            form.MinimizeBox = info.MinimizeBox;
            form.ControlBox = info.ControlBox;
            form.FormBorderStyle = info.BorderStyle;
            form.StartPosition = info.StartPosition;
            form.AcceptButton = info.AcceptButton;
            // Setting CancelButton gives the button DialogResult.Cancel, and Mono closes a modal window
            // as soon as a click sets it, before the button's own Click handler has run; the button
            // keeps the DialogResult its view gave it, so the handler closes the window itself.
            DialogResult cancelResult = info.CancelButton != null ? info.CancelButton.DialogResult : DialogResult.None;
            form.CancelButton = info.CancelButton;
            if (info.CancelButton != null)
                info.CancelButton.DialogResult = cancelResult;
        }
    }
}
