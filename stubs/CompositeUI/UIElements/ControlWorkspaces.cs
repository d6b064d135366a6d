// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// ControlWorkspaces: the workspaces placed on a control (the shell's DeckWorkspaces) join the
// work item's Workspaces under their control names.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.UIElements
{
	public static class ControlWorkspaces
	{
		/// <summary>
		/// Registers every named IWorkspace among the control's descendants; a name already
		/// registered keeps its first workspace.
		/// </summary>
		public static void Register(WorkItem workItem, Control control)
		{
			foreach (Control child in control.Controls)
			{
				IWorkspace workspace = child as IWorkspace;
				if (workspace != null)
				{
					if (!string.IsNullOrEmpty(child.Name) && workItem.Workspaces.Get(child.Name) == null)
					{
						workItem.Workspaces.Add(workspace, child.Name);
					}
				}
				else
				{
					Register(workItem, child);
				}
			}
		}
	}
}
