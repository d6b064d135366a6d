using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Represents the state of an operation that can be skipped by the user.
	/// </summary>
	public abstract class SkippableOperationState : OperationState
	{
		/// <summary>
		/// Set to true when the user chooses to skip this operation.
		/// </summary>
		private bool m_skipOperation;

		public bool SkipOperation
		{
			get { return m_skipOperation; }
			set { m_skipOperation = value; }
		}

		public SkippableOperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation,
			OperationState parentOperation, OperationState childOperation)
			: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{}
	}
}
