/*
 * Workspace that shows each smart part control inside its own skinned border form. GetOrCreateForm
 * keeps one form per control in windowDictionary and creates and wires it only the first time. The
 * nested WindowFormSkin turns Form activation, closing and closed into workspace events about its
 * first child control. Those events go to the base workspace's WindowFormActivated,
 * WindowFormClosing and WindowFormClosed handlers. A closing that the handlers do not cancel hides
 * the control.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using TALNOVIO.CABUtilities;

namespace TALNOVIO.Launcher
{
    [MethodReflectionStrategyAttribute(null)]
    [PropertyReflectionStrategyAttribute(null)]
    public class WindowWorkspaceExSkin : TALNOVIO.CABUtilities.WindowWorkspaceEx
    {
        /// <summary>
        /// Chains to the main constructor with no owner window.
        /// </summary>
        public WindowWorkspaceExSkin( WorkItem workItem )
            : this(workItem, null)
        {
        }

        public WindowWorkspaceExSkin(WorkItem workItem, IWin32Window ownerForm)
            : base(ownerForm)
        {
            WorkItem = workItem;
        }

        protected override Form GetOrCreateForm(Control control)
        {
            WindowFormSkin result;

            // A control seen before gets its existing form back, so repeated calls never create or
            // wire a second form for it.
            if (windowDictionary.ContainsKey(control))
                result = (WindowFormSkin)windowDictionary[control];
            else
            {
                result = new WindowFormSkin();
                windowDictionary.Add(control, result);
                result.Controls.Add(control);

                CalculateSize(control, result);
                // Subscribes the base ControlDisposed handler so the workspace learns when the
                // hosted control goes away.
                control.Disposed += new EventHandler(ControlDisposed);

                // Wired only at creation, so each form's events reach the workspace handlers
                // exactly once.
                WireUpFormSkin(result);
            }
            return result;
        }

        private void WireUpFormSkin(WindowFormSkin form)
        {
            form.WindowFormClosing += new EventHandler<WorkspaceCancelEventArgs>(WindowFormClosing);
            form.WindowFormClosed += new EventHandler<WorkspaceEventArgs>(WindowFormClosed);
            form.WindowFormActivated += new EventHandler<WorkspaceEventArgs>(WindowFormActivated);
        }

        #region Nested type: WindowFormSkin

        protected class WindowFormSkin : SubWindowBorderForm
        {
            public event EventHandler<WorkspaceCancelEventArgs> WindowFormClosing;
            public event EventHandler<WorkspaceEventArgs> WindowFormClosed;
            public event EventHandler<WorkspaceEventArgs> WindowFormActivated;

            protected override void OnActivated(EventArgs e)
            {
                // Only Controls[0] is reported; a form with no child controls raises nothing.
                if (Controls.Count > 0)
                    WindowFormActivated(this, new WorkspaceEventArgs(Controls[0]));

                base.OnActivated(e);
            }

            protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
            {
                if (Controls.Count > 0)
                {
                    // Handlers may set Cancel, and it is copied onto e before base.OnClosing runs.
                    WorkspaceCancelEventArgs ea = FireWindowFormClosing(Controls[0]);

                    e.Cancel = ea.Cancel;
                    // The count is checked again because the handlers ran in between.
                    if (e.Cancel == false && Controls.Count > 0)
                    {
                        // We are going to hide the window form. As a side effect the
                        // visibility of the smart part is changed to False (Hidden);

                        Controls[0].Hide();
                    }
                }
                base.OnClosing(e);
            }

            protected override void OnClosed(EventArgs e)
            {
                // Checks for subscribers and a remaining child control before reporting the close.
                if (WindowFormClosed != null && Controls.Count > 0)
                    WindowFormClosed(this, new WorkspaceEventArgs(Controls[0]));

                base.OnClosed(e);
            }

            private WorkspaceCancelEventArgs FireWindowFormClosing(Object smartPart)
            {
                // The args are returned even when there are no subscribers, in which case Cancel
                // keeps its default value.
                WorkspaceCancelEventArgs ea = new WorkspaceCancelEventArgs(smartPart);
                if (WindowFormClosing != null)
                {
                    WindowFormClosing(this, ea);
                }
                return ea;
            }

        }

        #endregion

    }
}
