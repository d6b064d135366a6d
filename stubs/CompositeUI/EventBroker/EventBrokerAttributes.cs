// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// The event-broker attributes: an event published under a topic, a method subscribed to a topic.
using System;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
	/// <summary>
	/// Where a publication is heard; the launcher publishes to every work item.
	/// </summary>
	public enum PublicationScope
	{
		Global,
	}

	/// <summary>
	/// The thread a subscriber runs on: the publisher's, or the user interface thread.
	/// </summary>
	public enum ThreadOption
	{
		Publisher,
		UserInterface,
	}

	/// <summary>
	/// Marks an event whose raising is passed to every subscriber of the topic.
	/// </summary>
	[AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
	public class EventPublicationAttribute : Attribute
	{
		private readonly string topic;

		/// <summary>
		/// Global is the only scope, so every subscriber of the topic hears the event.
		/// </summary>
		public EventPublicationAttribute(string topic, PublicationScope scope)
		{
			this.topic = topic;
		}

		public string Topic
		{
			get { return topic; }
		}
	}

	/// <summary>
	/// Marks a method (object sender, TEventArgs e) called when the topic is published.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class EventSubscriptionAttribute : Attribute
	{
		private readonly string topic;
		private readonly ThreadOption thread;

		public EventSubscriptionAttribute(string topic, ThreadOption thread)
		{
			this.topic = topic;
			this.thread = thread;
		}

		public string Topic
		{
			get { return topic; }
		}

		public ThreadOption Thread
		{
			get { return thread; }
		}
	}
}
