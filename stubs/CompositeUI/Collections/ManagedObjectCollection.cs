// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// ManagedObjectCollection: the id-keyed collections of a work item (Items, SmartParts, WorkItems,
// Workspaces). Objects made through AddNew are built in the owning work item.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI.Collections
{
	public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
	{
		private readonly WorkItem owner;
		private readonly ObjectStore store;
		private readonly CollectionMode mode;
		private readonly Predicate<object> filter;

		internal ManagedObjectCollection(WorkItem owner, ObjectStore store, CollectionMode mode, Predicate<object> filter)
		{
			this.owner = owner;
			this.store = store;
			this.mode = mode;
			this.filter = filter;
		}

		/// <summary>
		/// Looks the id up here and, for workspaces, in the parent work items.
		/// </summary>
		public TItem this[string id]
		{
			get { return Get(id); }
		}

		public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
		{
			return AddNew<TTypeToBuild>(Guid.NewGuid().ToString());
		}

		public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
		{
			if (mode == CollectionMode.ChildWorkItem)
			{
				// A child work item is made in its parent, then built in itself, so its own
				// subscriptions and handlers watch its own State and Commands.
				WorkItem child = (WorkItem)Builder.Create(typeof(TTypeToBuild), owner);
				child.SetParent(owner);
				store.Add(id, child);
				Builder.BuildUp(child, child);
				return (TTypeToBuild)(object)child;
			}

			object created = Builder.Create(typeof(TTypeToBuild), owner);
			store.Add(id, created);
			if (mode == CollectionMode.Build)
			{
				Builder.BuildUp(created, owner);
			}
			return (TTypeToBuild)created;
		}

		public void Add(TItem item)
		{
			Add(item, Guid.NewGuid().ToString());
		}

		public void Add(TItem item, string id)
		{
			store.Add(id, item);
			if (mode == CollectionMode.Build)
			{
				Builder.BuildUp(item, owner);
			}
		}

		/// <summary>
		/// Takes the object out and undoes what the builder wired for it; it is not disposed.
		/// </summary>
		public void Remove(TItem item)
		{
			if (store.Remove(item) && mode == CollectionMode.Build)
			{
				owner.TearDown(item);
			}
		}

		public bool ContainsObject(TItem item)
		{
			return store.ContainsObject(item) && Accepts(item);
		}

		public TItem Get(string id)
		{
			object found = store.Get(id);
			if (found != null && Accepts(found))
			{
				return (TItem)found;
			}
			if (mode == CollectionMode.Plain && owner.Parent != null)
			{
				return owner.Parent.Workspaces.Get(id) is TItem fromParent ? fromParent : default(TItem);
			}
			return default(TItem);
		}

		/// <summary>
		/// Null when no object of that type is held under the id.
		/// </summary>
		public TTypeToGet Get<TTypeToGet>(string id) where TTypeToGet : TItem
		{
			TItem found = Get(id);
			return found is TTypeToGet typed ? typed : default(TTypeToGet);
		}

		public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
		{
			return Snapshot().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal List<KeyValuePair<string, TItem>> Snapshot()
		{
			List<KeyValuePair<string, TItem>> result = new List<KeyValuePair<string, TItem>>();
			foreach (KeyValuePair<string, object> entry in store.Entries())
			{
				if (Accepts(entry.Value))
				{
					result.Add(new KeyValuePair<string, TItem>(entry.Key, (TItem)entry.Value));
				}
			}
			return result;
		}

		internal void RemoveObject(object item)
		{
			store.Remove(item);
		}

		private bool Accepts(object item)
		{
			return item is TItem && (filter == null || filter(item));
		}
	}

	internal enum CollectionMode
	{
		// Objects added are built in the owning work item (Items, SmartParts).
		Build,
		// AddNew makes a child work item (WorkItems).
		ChildWorkItem,
		// Objects are only kept (Workspaces).
		Plain,
	}

	/// <summary>
	/// Insertion-ordered, id-keyed storage; Items and SmartParts share one.
	/// </summary>
	internal class ObjectStore
	{
		private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

		public void Add(string id, object item)
		{
			lock (entries)
			{
				if (IndexOfId(id) >= 0)
				{
					throw new ArgumentException("An object with the id \"" + id + "\" is already in the collection.", "id");
				}
				entries.Add(new KeyValuePair<string, object>(id, item));
			}
		}

		public bool Remove(object item)
		{
			lock (entries)
			{
				int index = entries.FindIndex(e => ReferenceEquals(e.Value, item));
				if (index < 0)
				{
					return false;
				}
				entries.RemoveAt(index);
				return true;
			}
		}

		public bool ContainsObject(object item)
		{
			lock (entries)
			{
				return entries.Exists(e => ReferenceEquals(e.Value, item));
			}
		}

		public object Get(string id)
		{
			lock (entries)
			{
				int index = IndexOfId(id);
				return index < 0 ? null : entries[index].Value;
			}
		}

		public List<KeyValuePair<string, object>> Entries()
		{
			lock (entries)
			{
				return new List<KeyValuePair<string, object>>(entries);
			}
		}

		public List<object> Values()
		{
			lock (entries)
			{
				return entries.ConvertAll(e => e.Value);
			}
		}

		public void Clear()
		{
			lock (entries)
			{
				entries.Clear();
			}
		}

		private int IndexOfId(string id)
		{
			return entries.FindIndex(e => e.Key == id);
		}
	}
}
