/*
 * Invokes delegates so that a target implementing ISynchronizeInvoke is called through its own
 * Invoke or BeginInvoke, and any other target is called directly with DynamicInvoke. The
 * plain-named methods wrap the NoCatch variants. They turn the TargetInvocationException that
 * DynamicInvoke raises into the exception the delegate itself threw, keeping its stack trace
 * through ExceptionUtilities. FireAndForget runs a delegate on a thread-pool thread through a
 * shared static wrapper delegate, whose completion callback ends the call.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace TALNOVIO.Utilities
{
    public static class DelegateUtilities
    {
        [DebuggerHidden()]
        public static IAsyncResult InvokeDelegateAttemptAsyncNoCatch(Delegate del, params object[] args)
        {
            if (del != null)
            {
                // Only the delegate's Target is checked, so a static method, whose Target is null,
                // takes the direct path.
                ISynchronizeInvoke invokee = del.Target as ISynchronizeInvoke;
                if (invokee != null)
                {
                    // Queues the call to the target's own thread and returns without waiting; this
                    // is the only case where the method returns a non-null result.
                    return invokee.BeginInvoke(del, args);
                }
                else
                {
                    // Runs synchronously on the calling thread, and any exception from the
                    // delegate arrives wrapped in a TargetInvocationException.
                    del.DynamicInvoke(args);
                }
            }

            return null; // The delegate wasn't a synchronize invoke so we don't have an async result.
        }

        [DebuggerHidden()]
        public static IAsyncResult InvokeDelegateAttemptAsync(Delegate del, params object[] args)
        {
            try
            {
                return InvokeDelegateAttemptAsyncNoCatch(del, args);
            }
            catch (TargetInvocationException outerException)
            {
                if (outerException.InnerException == null)
                {
                    // Couldn't find the real exception, just throw the original
                    throw;
                }
                else
                {
                    // DynamicInvoke wraps what the delegate threw. Rethrowing the inner exception
                    // lets callers catch its real type, and its stack trace is saved first because
                    // throwing an existing exception again would reset it.
                    Exception innerException = outerException.InnerException;
                    ExceptionUtilities.RestoreStackTraceForDelayedRethrow(innerException);
                    throw innerException;
                }
            }
        }

        [DebuggerHidden()]
        public static object InvokeDelegateNoCatch(Delegate del, params object[] args)
        {
            if (del != null)
            {
                ISynchronizeInvoke invokee = del.Target as ISynchronizeInvoke;
                if (invokee != null)
                {
                    // InvokeRequired is true when the caller is on a different thread from the
                    // target's; Invoke then blocks until the target's thread has run the delegate,
                    // and returns its result.
                    if (invokee.InvokeRequired)
                    {
                        try
                        {
                            return invokee.Invoke(del, args);
                        }
                        catch
                        {
                            throw;
                        }
                    }
                    else
                    {
                        // The caller is already on the target's thread, so the delegate is called
                        // directly without marshaling.
                        return del.DynamicInvoke(args);
                    }
                }
                else
                {
                    return del.DynamicInvoke(args);
                }
            }

            return null; // The object didn't support a BeginInvoke
        }

        [DebuggerHidden()]
        public static object InvokeDelegate(Delegate del, params object[] args)
        {
            try
            {
                return InvokeDelegateNoCatch(del, args);
            }
            catch (TargetInvocationException outerException)
            {
                // Same unwrapping as InvokeDelegateAttemptAsync: the caller sees the delegate's
                // own exception with its stack trace, or the TargetInvocationException itself when
                // it has no inner exception.
                if (outerException.InnerException == null)
                {
                    // Couldn't find the real exception, just throw the original
                    throw;
                }
                else
                {
                    System.Exception innerException = outerException.InnerException;
                    ExceptionUtilities.RestoreStackTraceForDelayedRethrow(innerException);
                    throw innerException;
                }
            }
        }

        #region CheckedDelegate

        private delegate void DelegateWrapper(Delegate d, object[] args);

        /// <summary>
        /// One static wrapper and one callback are shared by every FireAndForget call; the caller's
        /// delegate travels as an argument, so a delegate of any type can be fired this way.
        /// </summary>
        static DelegateWrapper wrapperInstance = new DelegateWrapper(InvokeWrappedDelegate);
        static AsyncCallback callback = new AsyncCallback(EndWrapperInvoke);

        /// <summary>
        /// Fires an event handler in a fire and forget fashion.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="args"></param>
        public static void FireAndForget(Delegate d, params object[] args)
        {

            // Returns immediately; the wrapper runs InvokeWrappedDelegate on a thread-pool thread
            // and then calls EndWrapperInvoke.
            wrapperInstance.BeginInvoke(d, args, callback, null);
        }

        [DebuggerHidden()]
        private static void InvokeWrappedDelegate(Delegate d, object[] args)
        {
            d.DynamicInvoke(args);
        }

        [DebuggerHidden()]
        private static void EndWrapperInvoke(IAsyncResult ar)
        {
            // Each BeginInvoke is paired with this EndInvoke, after which the wait handle is
            // closed to release it.
            wrapperInstance.EndInvoke(ar);
            ar.AsyncWaitHandle.Close();
        }

        #endregion CheckedDelegate
    }
}
