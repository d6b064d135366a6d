// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// DeckWorkspace: a control that stacks its smart parts, filling it; the one shown last is on top.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
	public class DeckWorkspace : Control, IWorkspace
	{
		private readonly List<object> smartParts = new List<object>();
		private object activeSmartPart;

		/// <summary>
		/// Smart parts leave the deck by being disposed, which raises no closing.
		/// </summary>
		public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

		public ReadOnlyCollection<object> SmartParts
		{
			get { return smartParts.AsReadOnly(); }
		}

		public object ActiveSmartPart
		{
			get { return activeSmartPart; }
		}

		public void Show(object smartPart)
		{
			Control control = (Control)smartPart;
			if (!smartParts.Contains(control))
			{
				smartParts.Add(control);
				control.Dock = DockStyle.Fill;
				Controls.Add(control);
				control.Disposed += new EventHandler(SmartPartDisposed);
			}
			control.Show();
			control.BringToFront();
			activeSmartPart = control;
		}

		/// <summary>
		/// Hides the smart part; the topmost visible one left becomes the active one.
		/// </summary>
		public void Hide(object smartPart)
		{
			Control control = (Control)smartPart;
			control.Hide();
			if (activeSmartPart == smartPart)
			{
				activeSmartPart = TopmostVisible();
			}
		}

		private void SmartPartDisposed(object sender, EventArgs e)
		{
			smartParts.Remove(sender);
			if (activeSmartPart == sender)
			{
				activeSmartPart = TopmostVisible();
			}
		}

		private object TopmostVisible()
		{
			foreach (Control child in Controls)
			{
				if (child.Visible && smartParts.Contains(child))
				{
					return child;
				}
			}
			return null;
		}
	}
}
