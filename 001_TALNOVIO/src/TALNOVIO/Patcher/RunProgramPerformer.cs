/*
 * Performs a patch step that launches the command in a Run XML node through the shared action
 * processor. A failure reported by the processor becomes a user-facing error, and no rollback step
 * is offered.
 */
using System;
using System.Xml;
using TALNOVIO.PatchShared;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	internal class RunProgramPerformer : StepPerformer
	{
		private ZalteTix.RunType m_runNode;

		public RunProgramPerformer(XmlNode xml_node, PatchApplier parentPatchApplier, OperationStateChain stateChain)
			: base(parentPatchApplier, stateChain)
		{
			if (xml_node.LocalName != "Run")
			{
				throw new ArgumentException("Expected the XmlNode to have a LocalName of 'Run'");
			}
			m_runNode = new ZalteTix.RunType(xml_node); 
		}

		public override System.Xml.XmlNode GetRollbackStep()
		{
			// Null means the rollback manifest records nothing for this launch.
			return null;
		}

		public override void Perform()
		{
			BeginOperation(Resources.SR.OperationLaunchingProgram(m_runNode.Command.Value));
			try
			{
				if (!ActionNodeProcessors.ProcessRunNode(m_runNode.getDOMNode(), null))
				{
					throw new UserFriendlyException(ErrorTypeId.RunOperationFailed, Resources.SR.UFExceptionRunOperationFailed(m_runNode.Command.Value), new ArgumentException(Resources.SR.ExceptionRunOperationFailed(m_runNode.Command.Value)));
				}
			}
			finally
			{
				// Ends the launch operation even if the processor throws.
				EndOperation();
			}
		}
	}
}
