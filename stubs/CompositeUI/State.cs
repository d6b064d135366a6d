// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// State: the keyed values of a work item. Setting a key calls the [StateChanged] methods built in
// that work item for the key; [State] parameters read it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;

namespace Microsoft.Practices.CompositeUI
{
	public class State
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private readonly List<StateChangedHandler> handlers = new List<StateChangedHandler>();

		internal State()
		{
		}

		/// <summary>
		/// Null for a key never set. Every set calls the key's handlers with the old and new value.
		/// </summary>
		public object this[string key]
		{
			get
			{
				lock (values)
				{
					object value;
					return values.TryGetValue(key, out value) ? value : null;
				}
			}
			set
			{
				object oldValue;
				lock (values)
				{
					values.TryGetValue(key, out oldValue);
					values[key] = value;
				}
				StateChangedHandler[] current;
				lock (handlers)
				{
					current = handlers.FindAll(h => h.Key == key).ToArray();
				}
				StateChangedEventArgs args = new StateChangedEventArgs(value, oldValue);
				foreach (StateChangedHandler handler in current)
				{
					handler.Call(this, args);
				}
			}
		}

		internal Action AddHandler(string key, object subscriber, MethodInfo method, ThreadOption threadOption)
		{
			StateChangedHandler handler = new StateChangedHandler(key, subscriber, method, threadOption);
			lock (handlers)
			{
				handlers.Add(handler);
			}
			return delegate
			{
				lock (handlers)
				{
					handlers.Remove(handler);
				}
			};
		}

		private class StateChangedHandler
		{
			public readonly string Key;
			private readonly object subscriber;
			private readonly MethodInfo method;
			private readonly ThreadOption threadOption;
			private readonly SynchronizationContext context = SynchronizationContext.Current;

			public StateChangedHandler(string key, object subscriber, MethodInfo method, ThreadOption threadOption)
			{
				Key = key;
				this.subscriber = subscriber;
				this.method = method;
				this.threadOption = threadOption;
			}

			public void Call(object sender, StateChangedEventArgs args)
			{
				ThreadDispatcher.Call(threadOption, context, subscriber, method, new object[] { sender, args });
			}
		}
	}

	public class StateChangedEventArgs : EventArgs
	{
		private readonly object newValue;
		private readonly object oldValue;

		public StateChangedEventArgs(object newValue, object oldValue)
		{
			this.newValue = newValue;
			this.oldValue = oldValue;
		}

		public object NewValue
		{
			get { return newValue; }
		}

		public object OldValue
		{
			get { return oldValue; }
		}
	}

	/// <summary>
	/// Marks a constructor or injection-method parameter that receives the building work item's
	/// State value under the key.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public class StateAttribute : Attribute
	{
		private readonly string key;

		public StateAttribute(string key)
		{
			this.key = key;
		}

		public string Key
		{
			get { return key; }
		}
	}

	/// <summary>
	/// Marks a method (object sender, StateChangedEventArgs e) called when the key is set in the
	/// State of the work item the object was built in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class StateChangedAttribute : Attribute
	{
		private readonly string key;
		private readonly ThreadOption threadOption;

		public StateChangedAttribute(string key, ThreadOption threadOption)
		{
			this.key = key;
			this.threadOption = threadOption;
		}

		public string Key
		{
			get { return key; }
		}

		public ThreadOption Thread
		{
			get { return threadOption; }
		}
	}
}
