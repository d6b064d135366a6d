// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// EventBrokerService: one per root work item; joins published events to subscribed methods by
// topic name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
	internal class EventBrokerService
	{
		private readonly List<Subscription> subscriptions = new List<Subscription>();

		/// <summary>
		/// Hooks the event so that raising it calls the topic's subscribers. Returns the undo.
		/// </summary>
		public Action AddPublication(object publisher, EventInfo eventInfo, string topic)
		{
			return EventBinder.Bind(publisher, eventInfo, delegate(object sender, EventArgs e)
			{
				Fire(topic, sender, e);
			});
		}

		public Action AddSubscription(object subscriber, MethodInfo method, string topic, ThreadOption thread)
		{
			Subscription subscription = new Subscription(topic, subscriber, method, thread);
			lock (subscriptions)
			{
				subscriptions.Add(subscription);
			}
			return delegate
			{
				lock (subscriptions)
				{
					subscriptions.Remove(subscription);
				}
			};
		}

		private void Fire(string topic, object sender, EventArgs e)
		{
			Subscription[] current;
			lock (subscriptions)
			{
				current = subscriptions.FindAll(s => s.Topic == topic).ToArray();
			}
			foreach (Subscription subscription in current)
			{
				subscription.Call(sender, e);
			}
		}

		private class Subscription
		{
			public readonly string Topic;
			private readonly object subscriber;
			private readonly MethodInfo method;
			private readonly ThreadOption thread;
			private readonly SynchronizationContext context = SynchronizationContext.Current;

			public Subscription(string topic, object subscriber, MethodInfo method, ThreadOption thread)
			{
				Topic = topic;
				this.subscriber = subscriber;
				this.method = method;
				this.thread = thread;
			}

			public void Call(object sender, EventArgs e)
			{
				ThreadDispatcher.Call(thread, context, subscriber, method, new object[] { sender, e });
			}
		}
	}
}
