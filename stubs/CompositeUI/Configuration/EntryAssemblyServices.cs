// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// EntryAssemblyServices: the [Service] classes of the application's assembly are made and
// registered in the root work item when it starts.
using System;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Configuration
{
	public static class EntryAssemblyServices
	{
		public static void Load(Assembly assembly, WorkItem rootWorkItem)
		{
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}
			foreach (Type type in types)
			{
				if (type == null || type.IsAbstract)
				{
					continue;
				}
				foreach (ServiceAttribute service in type.GetCustomAttributes(typeof(ServiceAttribute), false))
				{
					rootWorkItem.Services.AddNew(type, service.RegisterAs);
				}
			}
		}
	}
}
