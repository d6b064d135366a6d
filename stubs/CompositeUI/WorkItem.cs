// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// WorkItem: a container of items, smart parts, child work items, services, workspaces, state and
// commands, with the Run/Activate/Deactivate/Terminate lifetime.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
	public enum WorkItemStatus
	{
		Inactive,
		Active,
		Terminated,
	}

	public class WorkItem : IDisposable
	{
		private WorkItem parent;
		private WorkItemStatus status = WorkItemStatus.Inactive;
		private bool terminating;
		private readonly ObjectStore itemStore = new ObjectStore();
		private readonly ManagedObjectCollection<object> items;
		private readonly ManagedObjectCollection<object> smartParts;
		private readonly ManagedObjectCollection<WorkItem> workItems;
		private readonly ManagedObjectCollection<IWorkspace> workspaces;
		private readonly ServiceCollection services;
		private readonly State state = new State();
		private readonly CommandCollection commands;
		private EventBrokerService eventBroker;

		// What the builder wired for each object built here, undone when the object leaves.
		private readonly Dictionary<object, List<Action>> teardowns = new Dictionary<object, List<Action>>(ReferenceComparer.Instance);

		public WorkItem()
		{
			items = new ManagedObjectCollection<object>(this, itemStore, CollectionMode.Build, null);
			smartParts = new ManagedObjectCollection<object>(this, itemStore, CollectionMode.Build, IsSmartPart);
			workItems = new ManagedObjectCollection<WorkItem>(this, new ObjectStore(), CollectionMode.ChildWorkItem, null);
			workspaces = new ManagedObjectCollection<IWorkspace>(this, new ObjectStore(), CollectionMode.Plain, null);
			services = new ServiceCollection(this);
			commands = new CommandCollection(this);
		}

		public event EventHandler Terminating;
		public event EventHandler Terminated;

		public WorkItem Parent
		{
			get { return parent; }
		}

		public WorkItem RootWorkItem
		{
			get { return parent == null ? this : parent.RootWorkItem; }
		}

		public WorkItemStatus Status
		{
			get { return status; }
		}

		public ManagedObjectCollection<object> Items
		{
			get { return items; }
		}

		public ManagedObjectCollection<object> SmartParts
		{
			get { return smartParts; }
		}

		public ManagedObjectCollection<WorkItem> WorkItems
		{
			get { return workItems; }
		}

		public ManagedObjectCollection<IWorkspace> Workspaces
		{
			get { return workspaces; }
		}

		public ServiceCollection Services
		{
			get { return services; }
		}

		public State State
		{
			get { return state; }
		}

		public CommandCollection Commands
		{
			get { return commands; }
		}

		internal EventBrokerService EventBroker
		{
			get
			{
				WorkItem root = RootWorkItem;
				if (root.eventBroker == null)
				{
					root.eventBroker = new EventBrokerService();
				}
				return root.eventBroker;
			}
		}

		public void Run()
		{
			// A terminated work item ignores Run in this stub, unlike the Composite UI Application
			// Block, where Run on a terminated work item throws.
			if (status == WorkItemStatus.Terminated)
			{
				return;
			}
			OnRunStarted();
		}

		public void Activate()
		{
			if (status == WorkItemStatus.Inactive)
			{
				status = WorkItemStatus.Active;
				OnActivated();
			}
		}

		public void Deactivate()
		{
			if (status == WorkItemStatus.Active)
			{
				status = WorkItemStatus.Inactive;
			}
		}

		/// <summary>
		/// Ends the work item: its child work items end first, the objects built in it are torn
		/// down and disposed, and it leaves its parent's WorkItems. Calls made while it is already
		/// ending (say from a view disposed here) do nothing.
		/// </summary>
		public void Terminate()
		{
			if (terminating || status == WorkItemStatus.Terminated)
			{
				return;
			}
			terminating = true;

			OnTerminating();

			foreach (KeyValuePair<string, WorkItem> child in workItems.Snapshot())
			{
				child.Value.Terminate();
			}
			foreach (object item in itemStore.Values())
			{
				TearDown(item);
				IDisposable disposable = item as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			itemStore.Clear();
			foreach (object service in services.TakeOwned())
			{
				TearDown(service);
				IDisposable disposable = service as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			foreach (object other in new List<object>(teardowns.Keys))
			{
				TearDown(other);
			}
			if (parent != null)
			{
				parent.workItems.RemoveObject(this);
			}

			status = WorkItemStatus.Terminated;
			OnTerminated();
		}

		public void Dispose()
		{
			Terminate();
		}

		protected virtual void OnRunStarted()
		{
		}

		protected virtual void OnActivated()
		{
		}

		protected virtual void OnTerminating()
		{
			EventHandler handler = Terminating;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnTerminated()
		{
			EventHandler handler = Terminated;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void SetParent(WorkItem parentWorkItem)
		{
			parent = parentWorkItem;
		}

		internal void AddTeardown(object built, Action undo)
		{
			lock (teardowns)
			{
				List<Action> list;
				if (!teardowns.TryGetValue(built, out list))
				{
					list = new List<Action>();
					teardowns.Add(built, list);
				}
				list.Add(undo);
			}
		}

		internal void TearDown(object built)
		{
			List<Action> list;
			lock (teardowns)
			{
				if (!teardowns.TryGetValue(built, out list))
				{
					return;
				}
				teardowns.Remove(built);
			}
			foreach (Action undo in list)
			{
				undo();
			}
		}

		private static bool IsSmartPart(object item)
		{
			return item != null && item.GetType().IsDefined(typeof(SmartPartAttribute), true);
		}
	}
}
