// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
using System;

namespace Microsoft.Practices.CompositeUI
{
	/// <summary>
	/// Marks a class of the entry assembly that is made and registered, under the given type, in
	/// the root work item's Services when the application starts.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ServiceAttribute : Attribute
	{
		private readonly Type registerAs;

		public ServiceAttribute(Type registerAs)
		{
			this.registerAs = registerAs;
		}

		public Type RegisterAs
		{
			get { return registerAs; }
		}
	}
}
