// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// EventBinder: hooks a handler to an event of any (object sender, EventArgs-derived e) delegate
// type, for event publications and command invokers.
using System;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Utility
{
	public static class EventBinder
	{
		/// <summary>
		/// Adds the handler to the event of the source and returns the action that removes it.
		/// </summary>
		public static Action Bind(object source, EventInfo eventInfo, Action<object, EventArgs> handler)
		{
			Sink sink = new Sink(handler);
			Delegate bound = Delegate.CreateDelegate(eventInfo.EventHandlerType, sink, typeof(Sink).GetMethod("Handle"));
			eventInfo.AddEventHandler(source, bound);
			return delegate
			{
				eventInfo.RemoveEventHandler(source, bound);
			};
		}

		public static Action Bind(object source, string eventName, Action<object, EventArgs> handler)
		{
			EventInfo eventInfo = source.GetType().GetEvent(eventName);
			if (eventInfo == null)
			{
				throw new ArgumentException(source.GetType().FullName + " has no event " + eventName + ".", "eventName");
			}
			return Bind(source, eventInfo, handler);
		}

		private class Sink
		{
			private readonly Action<object, EventArgs> handler;

			public Sink(Action<object, EventArgs> handler)
			{
				this.handler = handler;
			}

			public void Handle(object sender, EventArgs e)
			{
				handler(sender, e);
			}
		}
	}
}
