/*
 * Performs a patch step that copies the file described by a CopyFile XML node. The copy itself is
 * delegated to the shared action processor, and a false result becomes a user-facing error; no
 * rollback step is offered.
 */
using System;
using System.Xml;
using TALNOVIO.PatchShared;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	internal class CopyFilePerformer : StepPerformer
	{
		private ZalteTix.CopyFileType m_copyFileNode;

		public CopyFilePerformer(XmlNode xml_node, PatchApplier parentPatchApplier, OperationStateChain stateChain)
			: base(parentPatchApplier, stateChain)
		{
			// Rejects any other kind of step node, since the typed wrapper below assumes CopyFile
			// content.
			if (xml_node.LocalName != "CopyFile")
			{
				throw new ArgumentException("Expected the XmlNode to have a LocalName of 'CopyFile'");
			}

			m_copyFileNode = new ZalteTix.CopyFileType(xml_node);
		}

		public override System.Xml.XmlNode GetRollbackStep()
		{
			// Null tells the rollback manifest builder to record nothing, so a rollback patch does
			// not undo this copy.
			return null;
		}

		public override void Perform()
		{
			BeginOperation(Resources.SR.OperationCopyingFile(m_copyFileNode.SourcePath.Value, m_copyFileNode.DestPath.Value));
			try
			{
				if (!ActionNodeProcessors.ProcessCopyFileNode(m_copyFileNode.getDOMNode(), null))
				{
					throw new UserFriendlyException(ErrorTypeId.CopyFileOperationFailed, Resources.SR.UFExceptionCopyFileOperationFailed(m_copyFileNode.SourcePath.Value, m_copyFileNode.DestPath.Value), new ArgumentException(Resources.SR.ExceptionCopyFileOperationFailed(m_copyFileNode.SourcePath.Value, m_copyFileNode.DestPath.Value)));
				}
			}
			finally
			{
				// Sits in a finally block so the operation begun before the copy is closed even
				// when the copy throws.
				EndOperation();
			}
		}
	}
}
