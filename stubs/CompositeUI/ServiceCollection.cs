// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// ServiceCollection: the services of a work item, one per registered type; lookups go on up to
// the root work item.
using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
	public class ServiceCollection
	{
		private readonly WorkItem owner;
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		// Services this work item made, disposed when it ends.
		private readonly List<object> owned = new List<object>();

		internal ServiceCollection(WorkItem owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Builds a TService in the owning work item and registers it under TService.
		/// </summary>
		public TService AddNew<TService>()
		{
			return (TService)AddNew(typeof(TService), typeof(TService));
		}

		internal object AddNew(Type serviceType, Type registerAs)
		{
			object service = Builder.Create(serviceType, owner);
			Add(registerAs, service);
			lock (owned)
			{
				owned.Add(service);
			}
			Builder.BuildUp(service, owner);
			return service;
		}

		/// <summary>
		/// Null when neither this work item nor any parent has the service.
		/// </summary>
		public TService Get<TService>()
		{
			return (TService)Get(typeof(TService));
		}

		public object Get(Type serviceType)
		{
			for (WorkItem workItem = owner; workItem != null; workItem = workItem.Parent)
			{
				object service = workItem.Services.GetLocal(serviceType);
				if (service != null)
				{
					return service;
				}
			}
			return null;
		}

		internal void Add(Type registerAs, object service)
		{
			lock (services)
			{
				if (services.ContainsKey(registerAs))
				{
					throw new ArgumentException("A service of type " + registerAs.FullName + " is already registered.", "registerAs");
				}
				services.Add(registerAs, service);
			}
		}

		internal List<object> TakeOwned()
		{
			lock (owned)
			{
				List<object> result = new List<object>(owned);
				owned.Clear();
				lock (services)
				{
					services.Clear();
				}
				return result;
			}
		}

		private object GetLocal(Type serviceType)
		{
			lock (services)
			{
				object service;
				return services.TryGetValue(serviceType, out service) ? service : null;
			}
		}
	}
}
