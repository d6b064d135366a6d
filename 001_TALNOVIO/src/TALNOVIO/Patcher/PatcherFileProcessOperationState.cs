using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Progress of one file operation of a file group, at one stage.
	/// </summary>
	public class PatcherFileProcessOperationState : OperationState
	{
		private FileOperationType m_fileOperationType;
		private FileOperationStage m_fileOperationStage;
		private string m_fileName;

		public FileOperationType FileOperationType
		{
			get { return m_fileOperationType; }
		}

		public FileOperationStage FileOperationStage
		{
			get { return m_fileOperationStage; }
		}

		public string FileName
		{
			get { return m_fileName; }
		}

		/// <summary>
		/// The file type, stage and name are set only here and have no setters, so each new file or
		/// stage needs a new state. Nothing in this class raises Dirty.
		/// </summary>
		public PatcherFileProcessOperationState(OperationType operationType, string operationName, AsyncProgressUpdatingOperation ownerAsyncOperation,
			OperationState parentOperation, OperationState childOperation, FileOperationType fileOperationType, FileOperationStage fileOperationStage, string fileName)
			: base(operationType, operationName, ownerAsyncOperation, parentOperation, childOperation)
		{
			m_fileOperationType = fileOperationType;
			m_fileOperationStage = fileOperationStage;
			m_fileName = fileName;
		}
	}
}
