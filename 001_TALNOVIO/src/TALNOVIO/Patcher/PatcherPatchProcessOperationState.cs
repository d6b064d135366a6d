using System;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Progress of applying one patch, from FromVersion to TargetVersion.
	/// </summary>
	public class PatcherPatchProcessOperationState : OperationState
	{
		private string m_patchFilename;
		private string m_patchName;
		private Version m_fromVersion;
		private Version m_targetVersion;
		private bool m_isRepair;
		private bool m_isResume;

		public string PatchFilename
		{
			get { return m_patchFilename; }
		}

		public string PatchName
		{
			get { return m_patchName; }
		}

		public Version FromVersion
		{
			get { return m_fromVersion; }
		}

		public Version TargetVersion
		{
			get { return m_targetVersion; }
		}

		public bool IsRepair
		{
			get { return m_isRepair; }
		}

		public bool IsResume
		{
			get { return m_isResume; }
		}

		/// <summary>
		/// Every field is fixed at construction and none raises Dirty. isRepair and isResume are
		/// stored independently, so both may be true at once. The versions are kept as given, with
		/// no check that fromVersion precedes targetVersion.
		/// </summary>
		public PatcherPatchProcessOperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation,
			OperationState parentOperation, OperationState childOperation, string patchFilename, string patchName, Version fromVersion, Version targetVersion,
			bool isRepair, bool isResume)
			: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{
			m_patchFilename = patchFilename;
			m_patchName = patchName;
			m_fromVersion = fromVersion;
			m_targetVersion = targetVersion;
			m_isRepair = isRepair;
			m_isResume = isResume;
		}
	}
}
