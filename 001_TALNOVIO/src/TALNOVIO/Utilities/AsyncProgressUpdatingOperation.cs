using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace TALNOVIO.Utilities
{
	/// <summary>
	/// Parameterless callback type; it carries no arguments and returns nothing.
	/// </summary>
	public delegate void AsyncOperationCalledDelegate();

	/// <summary>
	/// Base of the operations that run one of their methods either on the calling thread
	/// (StartSynchronous) or in the background (Start, then EndAsynchronousCall), and report
	/// progress through an OperationStateChain that may be shared with nested operations. The
	/// progress events are the chain's own events. Cancel marks this operation's states in the
	/// chain; CheckForCancel then throws OperationCanceledException in this operation and in any
	/// operation nested below it on the same chain.
	/// </summary>
	public abstract class AsyncProgressUpdatingOperation : IAsyncProgressUpdatingOperation
	{
		/// <summary>
		/// One background call: its delegate and arguments, and its outcome once finished.
		/// </summary>
		class AsyncCall
		{
			public Delegate Operation;
			public object[] Arguments;
			public AsyncCallback Callback;
			public object Result;
			public Exception Error;
			public bool Finished;
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
		}

		delegate void AsyncCallRunner(AsyncCall call);

		readonly object m_syncRoot = new object();
		readonly OperationStateChain m_operationStateChain;
		readonly AsyncCallRunner m_runner;
		IAsyncResult m_currentlyExecutingAsyncResult;
		bool m_isRunningAsynchronously;
		int m_synchronousDepth;
		bool m_cancelRequested;

		public event AsyncOperationCompletedEventHandler Completed;

		/// <summary>
		/// A null chain gives the operation a chain of its own.
		/// </summary>
		protected AsyncProgressUpdatingOperation(OperationStateChain operationStateChain)
		{
			m_operationStateChain = operationStateChain ?? new OperationStateChain();
			m_runner = new AsyncCallRunner(RunAsyncCall);
		}

		public OperationStateChain OperationStateChain
		{
			get { return m_operationStateChain; }
		}

		#region Starting and ending calls

		protected IAsyncResult Start(Delegate operation, params object[] args)
		{
			return Start(operation, null, args);
		}

		/// <summary>
		/// Runs the delegate on a thread-pool thread. When it ends, Completed is raised and then
		/// the callback is called. Only one background call may run at a time.
		/// </summary>
		protected IAsyncResult Start(Delegate operation, AsyncCallback callback, params object[] args)
		{
			AsyncCall call = new AsyncCall();
			call.Operation = operation;
			call.Arguments = args;
			call.Callback = callback;

			lock (m_syncRoot)
			{
				if (m_isRunningAsynchronously)
				{
					throw new AlreadyRunningException();
				}
				m_isRunningAsynchronously = true;
				m_cancelRequested = false;
			}

			IAsyncResult result = m_runner.BeginInvoke(call, new AsyncCallback(AsyncCallEnded), call);
			lock (m_syncRoot)
			{
				// A call that already ended has stored its own result.
				if (!call.Finished)
				{
					m_currentlyExecutingAsyncResult = result;
				}
			}
			return result;
		}

		/// <summary>
		/// Runs the delegate on the calling thread and returns its result; exceptions reach the
		/// caller unwrapped.
		/// </summary>
		protected object StartSynchronous(Delegate operation, params object[] args)
		{
			lock (m_syncRoot)
			{
				if (!IsBusy)
				{
					m_cancelRequested = false;
				}
				m_synchronousDepth++;
			}
			try
			{
				return DelegateUtilities.InvokeDelegate(operation, args);
			}
			finally
			{
				lock (m_syncRoot)
				{
					m_synchronousDepth--;
				}
			}
		}

		/// <summary>
		/// Waits for the background call to end and returns its result, or rethrows what it threw.
		/// </summary>
		protected object EndAsynchronousCall(IAsyncResult result)
		{
			AsyncCall call = (AsyncCall)result.AsyncState;
			call.Done.WaitOne();
			if (call.Error != null)
			{
				ExceptionDispatchInfo.Capture(call.Error).Throw();
			}
			return call.Result;
		}

		protected IAsyncResult CurrentlyExecutingAsyncResult
		{
			get
			{
				lock (m_syncRoot)
				{
					return m_currentlyExecutingAsyncResult;
				}
			}
		}

		void RunAsyncCall(AsyncCall call)
		{
			try
			{
				call.Result = DelegateUtilities.InvokeDelegate(call.Operation, call.Arguments);
			}
			catch (Exception e)
			{
				call.Error = e;
			}
		}

		void AsyncCallEnded(IAsyncResult result)
		{
			AsyncCall call = (AsyncCall)result.AsyncState;
			m_runner.EndInvoke(result);

			bool cancelled;
			lock (m_syncRoot)
			{
				cancelled = call.Error is OperationCanceledException || m_cancelRequested;
				call.Finished = true;
				m_currentlyExecutingAsyncResult = result;
				m_isRunningAsynchronously = false;
			}
			call.Done.Set();

			FireAsync(Completed, this, new AsyncOperationCompletedEventArgs(cancelled ? null : call.Error, cancelled, call.Result));
			if (call.Callback != null)
			{
				call.Callback(result);
			}
		}

		#endregion

		#region Operation states

		protected OperationState BeginOperation()
		{
			return m_operationStateChain.BeginOperation(this);
		}

		protected OperationState BeginOperation(string operationName)
		{
			return m_operationStateChain.BeginOperation(this, operationName);
		}

		protected OperationState BeginOperation(OperationState operation)
		{
			return m_operationStateChain.BeginOperation(operation);
		}

		protected void EndOperation()
		{
			m_operationStateChain.EndOperation();
		}

		protected void UpdateOperationProgress(OperationState progress, string progressContext, int progressPercent)
		{
			m_operationStateChain.UpdateOperationProgress(progress, progressContext, progressPercent);
		}

		/// <summary>
		/// The first state of this operation's own run in the chain, or null.
		/// </summary>
		public OperationState TopOperationProgress
		{
			get { return m_operationStateChain.GetSegmentTop(this); }
		}

		/// <summary>
		/// The last state of this operation's own run in the chain, or null.
		/// </summary>
		public OperationState BottomOperationProgress
		{
			get { return m_operationStateChain.GetSegmentBottom(this); }
		}

		public OperationState HeadOperationProgress
		{
			get { return m_operationStateChain.HeadOperationProgress; }
		}

		public OperationState TailOperationProgress
		{
			get { return m_operationStateChain.TailOperationProgress; }
		}

		public event ProgressEventHandler OperationBegin
		{
			add { m_operationStateChain.OperationBegin += value; }
			remove { m_operationStateChain.OperationBegin -= value; }
		}

		public event ProgressEventHandler OperationEnd
		{
			add { m_operationStateChain.OperationEnd += value; }
			remove { m_operationStateChain.OperationEnd -= value; }
		}

		public event ProgressEventHandler OperationProgressChanged
		{
			add { m_operationStateChain.OperationProgressChanged += value; }
			remove { m_operationStateChain.OperationProgressChanged -= value; }
		}

		public event EventHandler IsCancelAllowedChanged
		{
			add { m_operationStateChain.IsCancelAllowedChanged += value; }
			remove { m_operationStateChain.IsCancelAllowedChanged -= value; }
		}

		#endregion

		#region Status and cancel

		public virtual bool IsCancelAllowed
		{
			get { return m_operationStateChain.IsCancelAllowed; }
			protected set { m_operationStateChain.IsCancelAllowed = value; }
		}

		public virtual bool IsBusy
		{
			get
			{
				lock (m_syncRoot)
				{
					return m_isRunningAsynchronously || m_synchronousDepth > 0;
				}
			}
		}

		/// <summary>
		/// Asks the running work to stop: it is refused while IsCancelAllowed is false. The states
		/// from this operation's top state down to the tail are marked, so nested operations on the
		/// same chain stop as well.
		/// </summary>
		public virtual bool Cancel()
		{
			if (!IsCancelAllowed)
			{
				return false;
			}

			lock (m_syncRoot)
			{
				m_cancelRequested = true;
			}
			OperationState state = TopOperationProgress;
			while (state != null)
			{
				state.CancelOperation = true;
				state = state.ChildOperation;
			}
			return true;
		}

		/// <summary>
		/// True once Cancel was called on this operation, or on an operation whose states lie
		/// above this operation's states in the chain.
		/// </summary>
		protected bool CancelRequested
		{
			get
			{
				lock (m_syncRoot)
				{
					if (m_cancelRequested)
					{
						return true;
					}
				}
				OperationState last = BottomOperationProgress;
				for (OperationState state = HeadOperationProgress; state != null; state = state.ChildOperation)
				{
					if (state.CancelOperation)
					{
						return true;
					}
					if (state == last)
					{
						break;
					}
				}
				return false;
			}
		}

		protected void CheckForCancel()
		{
			if (CancelRequested)
			{
				throw new OperationCanceledException();
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Calls each handler: a handler on a control (ISynchronizeInvoke) is posted to its thread
		/// without waiting, any other runs here.
		/// </summary>
		protected void FireAsync(Delegate del, object sender, EventArgs e)
		{
			if (del != null)
			{
				foreach (Delegate handler in del.GetInvocationList())
				{
					DelegateUtilities.InvokeDelegateAttemptAsync(handler, sender, e);
				}
			}
		}

		/// <summary>
		/// Calls each handler and waits for it, on its control's thread where it has one.
		/// </summary>
		protected void FireSync(Delegate del, object sender, EventArgs e)
		{
			if (del != null)
			{
				foreach (Delegate handler in del.GetInvocationList())
				{
					DelegateUtilities.InvokeDelegate(handler, sender, e);
				}
			}
		}

		#endregion
	}
}
