/*
 * Adds the current component's target version to the multi-component progress state; the
 * constructor stores the first value directly, and later changes go through the property.
 */
using System;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Overall progress of patching several components; also names the version the current
	/// component is being patched to.
	/// </summary>
	public class MultipleComponentOverallPatchOperationState : MultipleComponentsState
	{
		private Version m_currentComponentTargetVersion;

		public Version CurrentComponentTargetVersion
		{
			get { return m_currentComponentTargetVersion; }
			set
			{
				m_currentComponentTargetVersion = value;
				// Every assignment sets Dirty, even when the new version equals the old one.
				Dirty = true;
			}
		}

		public MultipleComponentOverallPatchOperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation,
			OperationState parentOperation, OperationState childOperation, int numComponents, string currentComponentName, Version currentComponentTargetVersion)
			: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation, numComponents, currentComponentName)
		{
			// Assigning the field instead of the property means the initial version does not set
			// Dirty.
			m_currentComponentTargetVersion = currentComponentTargetVersion;
		}
	}
}
