// Stand-in for the Composite UI Application Block (outside code that no package registry serves):
// only the members the launcher calls, written from its callers.
// ThreadDispatcher: calls an event-broker subscriber or a [StateChanged] method on the thread its
// ThreadOption names.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Microsoft.Practices.CompositeUI.Services
{
	public static class ThreadDispatcher
	{
		/// <summary>
		/// Publisher: on the calling thread. UserInterface: through the synchronization context
		/// that was current when the handler was registered (the UI thread's), waiting for the
		/// call; on the calling thread when there was none or the caller is already on it.
		/// Exceptions of the handler reach the caller unwrapped.
		/// </summary>
		public static void Call(ThreadOption threadOption, SynchronizationContext uiContext, object target, MethodInfo method, object[] arguments)
		{
			if (threadOption == ThreadOption.UserInterface
				&& uiContext != null
				&& uiContext.GetType() != typeof(SynchronizationContext)
				&& SynchronizationContext.Current != uiContext)
			{
				ExceptionDispatchInfo failure = null;
				uiContext.Send(delegate
				{
					failure = Invoke(target, method, arguments);
				}, null);
				if (failure != null)
				{
					failure.Throw();
				}
				return;
			}

			ExceptionDispatchInfo error = Invoke(target, method, arguments);
			if (error != null)
			{
				error.Throw();
			}
		}

		private static ExceptionDispatchInfo Invoke(object target, MethodInfo method, object[] arguments)
		{
			try
			{
				method.Invoke(target, arguments);
				return null;
			}
			catch (TargetInvocationException e)
			{
				return ExceptionDispatchInfo.Capture(e.InnerException);
			}
		}
	}
}
