/*
 * Completion event arguments that add a result object to AsyncCompletedEventArgs.
 */
namespace TALNOVIO.Utilities
{
    using System;
    using System.ComponentModel;

	public class AsyncOperationCompletedEventArgs : AsyncCompletedEventArgs 
    {
		private object m_operationResult;

		public virtual object OperationResult { 
			get {
				// Reading the result throws when the operation failed or was cancelled, so a
				// result is only returned after success.
				RaiseExceptionIfNecessary();
				return m_operationResult;
			}
		}

		public AsyncOperationCompletedEventArgs(Exception error, bool cancelled, object operationResult) : base(error, cancelled, null)
        {
			m_operationResult = operationResult;
		}
	}
}
