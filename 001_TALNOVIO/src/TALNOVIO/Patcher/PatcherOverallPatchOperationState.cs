using System;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Progress of applying a run of patches; CurrentPatchIndex tells which one is under way.
	/// </summary>
	public class PatcherOverallPatchOperationState : OperationState
	{
		private int m_numPatches;
		private int m_currentPatchIndex;
		private Version m_targetVersion;
		private PatchApplicationInfo[] m_patches;

		public int NumPatches
		{
			get { return m_numPatches; }
		}

		public int CurrentPatchIndex
		{
			get { return m_currentPatchIndex; }
			set
			{
				m_currentPatchIndex = value;
				Dirty = true;
			}
		}

		public Version TargetVersion
		{
			get { return m_targetVersion; }
		}

		public PatchApplicationInfo[] Patches
		{
			get { return m_patches; }
		}

		/// <summary>
		/// numPatches is stored as given and not taken from patches.Length, so the two may differ.
		/// CurrentPatchIndex starts at 0 and is the only member that raises Dirty.
		/// </summary>
		public PatcherOverallPatchOperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation,
			OperationState parentOperation, OperationState childOperation, int numPatches, Version targetVersion, PatchApplicationInfo[] patches)
			: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{
			m_numPatches = numPatches;
			m_targetVersion = targetVersion;
			m_patches = patches;
		}
	}
}
