/*
 * Performs a patch step that deletes the file named in a DeleteFile XML node through the shared
 * action processor. A false result is reported as a user-facing error, and no rollback step is
 * offered.
 */
using System;
using System.Xml;
using TALNOVIO.PatchShared;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	internal class DeleteFilePerformer : StepPerformer
	{
		private ZalteTix.DeleteFileType m_deleteFileNode;
		
		public DeleteFilePerformer(XmlNode xml_node, PatchApplier parentPatchApplier, OperationStateChain stateChain)
			: base(parentPatchApplier, stateChain)
		{
			// Rejects any other kind of step node, since the typed wrapper assumes DeleteFile
			// content.
			if (xml_node.LocalName != "DeleteFile")
			{
				throw new ArgumentException("Expected the XmlNode to have a LocalName of 'DeleteFile'");
			}

			m_deleteFileNode = new ZalteTix.DeleteFileType(xml_node);
		}

		public override System.Xml.XmlNode GetRollbackStep()
		{
			// Null means no inverse step reaches the rollback manifest, so a rollback patch does
			// not restore the deleted file.
			return null;
		}

		public override void Perform()
		{
			BeginOperation(Resources.SR.OperationDeletingFile(m_deleteFileNode.FileToDelete.Value));
			try
			{
				if (!ActionNodeProcessors.ProcessDeleteFileNode(m_deleteFileNode.getDOMNode(), null))
				{
					throw new UserFriendlyException(ErrorTypeId.DeleteFileOperationFailed, Resources.SR.UFExceptionDeleteFileOperationFailed(m_deleteFileNode.FileToDelete.Value), new ArgumentException(Resources.SR.ExceptionDeleteFileOperationFailed(m_deleteFileNode.FileToDelete.Value)));
				}
			}
			finally
			{
				// Ends the operation begun for the delete whether the delete succeeds or throws.
				EndOperation();
			}
		}
	}
}
