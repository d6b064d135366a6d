// Stand-in for ObjectBuilder (outside code that no package registry serves): only the members
// the launcher calls, written from its callers.
// Builder: makes objects for a work item and wires them in (injection methods, event broker,
// [StateChanged], [CommandHandler]; for controls, their workspaces and activation on focus).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.ObjectBuilder
{
	internal static class Builder
	{
		private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Makes the object with its [InjectionConstructor], its only public constructor, or else
		/// the public constructor with most parameters that can all be resolved.
		/// </summary>
		public static object Create(Type type, WorkItem context)
		{
			ConstructorInfo[] constructors = type.GetConstructors();
			ConstructorInfo chosen = null;
			foreach (ConstructorInfo constructor in constructors)
			{
				if (constructor.IsDefined(typeof(InjectionConstructorAttribute), false))
				{
					chosen = constructor;
				}
			}
			if (chosen == null && constructors.Length == 1)
			{
				chosen = constructors[0];
			}
			if (chosen == null)
			{
				foreach (ConstructorInfo constructor in constructors)
				{
					if ((chosen == null || constructor.GetParameters().Length > chosen.GetParameters().Length)
						&& CanResolve(constructor.GetParameters(), context))
					{
						chosen = constructor;
					}
				}
			}
			if (chosen == null)
			{
				throw new InvalidOperationException("No usable public constructor on " + type.FullName + ".");
			}
			try
			{
				return chosen.Invoke(Resolve(chosen.GetParameters(), context, type));
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Wires the object into the work item; what is wired is undone by WorkItem.TearDown.
		/// </summary>
		public static void BuildUp(object built, WorkItem context)
		{
			Type type = built.GetType();
			EventBrokerService broker = context.EventBroker;

			foreach (EventInfo eventInfo in type.GetEvents(InstanceMembers))
			{
				foreach (EventPublicationAttribute publication in eventInfo.GetCustomAttributes(typeof(EventPublicationAttribute), true))
				{
					context.AddTeardown(built, broker.AddPublication(built, eventInfo, publication.Topic));
				}
			}

			foreach (MethodInfo method in type.GetMethods(InstanceMembers))
			{
				foreach (EventSubscriptionAttribute subscription in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
				{
					context.AddTeardown(built, broker.AddSubscription(built, method, subscription.Topic, subscription.Thread));
				}
				foreach (StateChangedAttribute stateChanged in method.GetCustomAttributes(typeof(StateChangedAttribute), true))
				{
					context.AddTeardown(built, context.State.AddHandler(stateChanged.Key, built, method, stateChanged.Thread));
				}
				foreach (CommandHandlerAttribute commandHandler in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
				{
					Command command = context.Commands[commandHandler.CommandName];
					EventHandler handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), built, method);
					command.ExecuteAction += handler;
					context.AddTeardown(built, delegate { command.ExecuteAction -= handler; });
				}
			}

			Control control = built as Control;
			if (control != null)
			{
				ControlWorkspaces.Register(context, control);

				// Focus entering the control (its window being used) activates the work item; a
				// minimized window is not in use.
				EventHandler enter = delegate
				{
					Form form = control.FindForm();
					if (form == null || form.WindowState != FormWindowState.Minimized)
					{
						context.Activate();
					}
				};
				control.Enter += enter;
				context.AddTeardown(built, delegate { control.Enter -= enter; });
			}

			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				if (method.IsDefined(typeof(InjectionMethodAttribute), true))
				{
					try
					{
						method.Invoke(built, Resolve(method.GetParameters(), context, type));
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
		}

		private static bool CanResolve(ParameterInfo[] parameters, WorkItem context)
		{
			foreach (ParameterInfo parameter in parameters)
			{
				if (!parameter.IsDefined(typeof(StateAttribute), false)
					&& FindWorkItem(parameter.ParameterType, context) == null
					&& context.Services.Get(parameter.ParameterType) == null)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// [State(key)]: the work item's State[key]. A WorkItem type: the building work item or
		/// the nearest parent of that type. Anything else: the service of that type, looked up
		/// from the work item to the root.
		/// </summary>
		private static object[] Resolve(ParameterInfo[] parameters, WorkItem context, Type builtType)
		{
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				ParameterInfo parameter = parameters[i];
				StateAttribute state = (StateAttribute)Attribute.GetCustomAttribute(parameter, typeof(StateAttribute));
				if (state != null)
				{
					values[i] = context.State[state.Key];
					continue;
				}
				if (typeof(WorkItem).IsAssignableFrom(parameter.ParameterType))
				{
					values[i] = FindWorkItem(parameter.ParameterType, context);
				}
				else
				{
					values[i] = context.Services.Get(parameter.ParameterType);
				}
				if (values[i] == null)
				{
					throw new InvalidOperationException("Building " + builtType.FullName + ": nothing of type "
						+ parameter.ParameterType.FullName + " for parameter " + parameter.Name + ".");
				}
			}
			return values;
		}

		private static WorkItem FindWorkItem(Type wanted, WorkItem context)
		{
			for (WorkItem workItem = context; workItem != null; workItem = workItem.Parent)
			{
				if (wanted.IsInstanceOfType(workItem))
				{
					return workItem;
				}
			}
			return null;
		}
	}

	internal class ReferenceComparer : IEqualityComparer<object>
	{
		public static readonly ReferenceComparer Instance = new ReferenceComparer();

		public new bool Equals(object x, object y)
		{
			return ReferenceEquals(x, y);
		}

		public int GetHashCode(object obj)
		{
			return RuntimeHelpers.GetHashCode(obj);
		}
	}
}
