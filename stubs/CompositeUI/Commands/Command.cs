// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// Command: a named action; invokers (a control's event) execute it, [CommandHandler] methods
// run when it executes.
using System;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.Commands
{
	public class Command
	{
		internal Command()
		{
		}

		/// <summary>
		/// Raised by Execute; the [CommandHandler] methods of the command's name are hooked here.
		/// </summary>
		internal event EventHandler ExecuteAction;

		internal void Execute()
		{
			EventHandler handler = ExecuteAction;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raising the named event of the invoker (a button's "Click") executes the command.
		/// </summary>
		public void AddInvoker(object invoker, string eventName)
		{
			EventBinder.Bind(invoker, eventName, delegate(object sender, EventArgs e)
			{
				Execute();
			});
		}
	}

	/// <summary>
	/// Marks a method (object sender, EventArgs e) that runs when the named command executes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class CommandHandlerAttribute : Attribute
	{
		private readonly string commandName;

		public CommandHandlerAttribute(string commandName)
		{
			this.commandName = commandName;
		}

		public string CommandName
		{
			get { return commandName; }
		}
	}
}
