using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Progress of an operation that walks the components of a composite product one by one.
	/// </summary>
	public class MultipleComponentsState : OperationState
	{
		private int m_numComponents;
		private int m_indexCurrentComponent;
		private string m_currentComponentName;

		public int NumComponents
		{
			get { return m_numComponents; }
		}

		public int IndexCurrentComponent
		{
			get { return m_indexCurrentComponent; }
			set
			{
				m_indexCurrentComponent = value;
				// Raising Dirty on every set, even to the same value, flags the change through the
				// base state.
				Dirty = true;
			}
		}

		public string CurrentComponentName
		{
			get { return m_currentComponentName; }
			set
			{
				m_currentComponentName = value;
				Dirty = true;
			}
		}

		/// <summary>
		/// IndexCurrentComponent is not set here, so it starts at 0. NumComponents has no setter
		/// and stays fixed, so only the index and the name raise Dirty.
		/// </summary>
		public MultipleComponentsState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation,
			OperationState parentOperation, OperationState childOperation, int numComponents, string currentComponentName)
			: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{
			m_numComponents = numComponents;
			m_currentComponentName = currentComponentName;
		}
	}
}
