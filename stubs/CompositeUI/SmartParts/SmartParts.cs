// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// Smart parts (views shown in workspaces), the information a view gives about how it is shown,
// and the workspace contract.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
	/// <summary>
	/// Marks a view class; a work item's SmartParts lists the items of such classes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SmartPartAttribute : Attribute
	{
	}

	public interface ISmartPartInfo
	{
		string Title { get; set; }
	}

	public class SmartPartInfo : ISmartPartInfo
	{
		private string title = string.Empty;

		public string Title
		{
			get { return title; }
			set { title = value; }
		}
	}

	/// <summary>
	/// A view that says how it wants to be shown: the workspace asks for the info type it uses.
	/// </summary>
	public interface ISmartPartInfoProvider
	{
		ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
	}

	public interface IWorkspace
	{
		/// <summary>
		/// Raised before a smart part's window closes; setting Cancel keeps it open.
		/// </summary>
		event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

		/// <summary>
		/// The smart parts shown and not closed, hidden ones included.
		/// </summary>
		ReadOnlyCollection<object> SmartParts { get; }

		/// <summary>
		/// The smart part last shown or activated.
		/// </summary>
		object ActiveSmartPart { get; }

		void Show(object smartPart);

		void Hide(object smartPart);
	}

	public class WorkspaceEventArgs : EventArgs
	{
		private readonly object smartPart;

		public WorkspaceEventArgs(object smartPart)
		{
			this.smartPart = smartPart;
		}

		public object SmartPart
		{
			get { return smartPart; }
		}
	}

	public class WorkspaceCancelEventArgs : CancelEventArgs
	{
		private readonly object smartPart;

		public WorkspaceCancelEventArgs(object smartPart)
		{
			this.smartPart = smartPart;
		}

		public object SmartPart
		{
			get { return smartPart; }
		}
	}
}
