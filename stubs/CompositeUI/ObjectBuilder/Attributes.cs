// Stand-in for ObjectBuilder (outside code that no package registry serves): only the members
// the launcher calls, written from its callers.
using System;

namespace Microsoft.Practices.ObjectBuilder
{
	/// <summary>
	/// Marks a public method the builder calls after making the object, with its parameters
	/// resolved like a constructor's.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class InjectionMethodAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks the constructor the builder uses when a class has several.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor)]
	public class InjectionConstructorAttribute : Attribute
	{
	}

	/// <summary>
	/// Names the methods the builder may look at for injection. The builder here only ever calls
	/// [InjectionMethod] methods, so the list has nothing to narrow and is not read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class MethodReflectionStrategyAttribute : Attribute
	{
		public MethodReflectionStrategyAttribute(params string[] methodNames)
		{
		}
	}

	/// <summary>
	/// Names the properties the builder may inject. The builder here injects no properties, so
	/// the list is not read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PropertyReflectionStrategyAttribute : Attribute
	{
		public PropertyReflectionStrategyAttribute(params string[] propertyNames)
		{
		}
	}
}
