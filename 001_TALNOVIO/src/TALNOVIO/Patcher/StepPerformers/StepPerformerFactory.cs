/*
 * Maps a step node's element name to the performer that carries it out, and throws a user-facing
 * InvalidApplicationStep error for any other name.
 */
using System.Xml;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher.StepPerformers
{
	internal abstract class StepPerformerFactory
	{
        public static StepPerformer Create(XmlNode step_node, FileGroupApplicationSettings fileGroupApplicationSettings, OperationStateChain stateChain)
        {
			StepPerformer stepPerformer = null;

			switch (step_node.LocalName)
			{
				// Both file-group element names get the same performer, which reads the element
				// name again to choose between apply and rollback.
				case "ApplyFileGroup":
				{
					stepPerformer = new FileGroupOperationPerformer(step_node, fileGroupApplicationSettings, stateChain);
					break;
				}
				case "UnApplyFileGroup":
				{
					stepPerformer = new FileGroupOperationPerformer(step_node, fileGroupApplicationSettings, stateChain);
					break;
				}
				case "WriteIniValue":
				{
					// The non-file-group performers get null for their parent applier and never
					// see the file-group settings.
					stepPerformer = new WriteIniValuePerformer(step_node, null, stateChain);
					break;
				}
				case "WriteRegistryValue":
				{
					stepPerformer = new WriteRegistryValuePerformer(step_node, null, stateChain);
					break;
				}
				case "Run":
				{
					stepPerformer = new RunProgramPerformer(step_node, null, stateChain);
					break;
				}
				case "CopyFile":
				{
					stepPerformer = new CopyFilePerformer(step_node, null, stateChain);
					break;
				}
				case "DeleteFile":
				{
					stepPerformer = new DeleteFilePerformer(step_node, null, stateChain);
					break;
				}
				default:
				{
					// An unrecognized element, such as one named Sleep, ends here by throwing, so
					// the method never reaches its return with null.
					throw new UserFriendlyException(ErrorTypeId.InvalidApplicationStep, Resources.SR.UFExceptionInvalidApplicationStep(step_node.LocalName), new PatchApplicationException(Resources.SR.ExceptionInvalidApplicationStep(step_node.LocalName)));
				}
			}

			return stepPerformer;
        }
	}
}
