// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// CommandCollection: the commands of a work item by name.
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Commands;

namespace Microsoft.Practices.CompositeUI.Collections
{
	public class CommandCollection
	{
		private readonly WorkItem owner;
		private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

		internal CommandCollection(WorkItem owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The command of that name held here or by a parent work item. A name used for the first
		/// time is made in the root work item, so an invoker added in a child work item and a
		/// handler built in the root meet on one command.
		/// </summary>
		public Command this[string name]
		{
			get
			{
				for (WorkItem workItem = owner; workItem != null; workItem = workItem.Parent)
				{
					Command found = workItem.Commands.GetLocal(name);
					if (found != null)
					{
						return found;
					}
				}
				return owner.RootWorkItem.Commands.GetOrAddLocal(name);
			}
		}

		private Command GetLocal(string name)
		{
			lock (commands)
			{
				Command command;
				return commands.TryGetValue(name, out command) ? command : null;
			}
		}

		private Command GetOrAddLocal(string name)
		{
			lock (commands)
			{
				Command command;
				if (!commands.TryGetValue(name, out command))
				{
					command = new Command();
					commands.Add(name, command);
				}
				return command;
			}
		}
	}
}
