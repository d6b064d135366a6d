/*
 * Applies or un-applies a named patch file group, driven by an ApplyFileGroup or UnApplyFileGroup
 * step node. Perform looks the group up in the patch manifest, checks that the target directory
 * exists, resolves the patch-source and backup directories from the shared settings, and hands
 * everything to a FileGroupApplier. While the applier runs, its events are relayed through the
 * base class. The rollback step is the same node cloned under the opposite element name.
 */
using System;
using System.Xml;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;
using TALNOVIO.PatchShared;
using Altova.Types;
using System.IO;

namespace TALNOVIO.Patcher
{
	internal class FileGroupOperationPerformer : StepPerformer
	{
		private FileGroupApplicationSettings m_applicationSettings;

		protected ZalteTix.FileGroupOperationType m_file_group_operation_node;

		public FileGroupOperationPerformer(XmlNode xml_node, FileGroupApplicationSettings applicationSettings,
			OperationStateChain stateChain)
			: base(null, stateChain)
		{
			if (xml_node.LocalName != "ApplyFileGroup" && xml_node.LocalName != "UnApplyFileGroup")
			{
				throw new UserFriendlyException(ErrorTypeId.InvalidFileGroupApplicationStep, Resources.SR.UFExceptionInvalidFileGroupApplicationStep(xml_node.LocalName), new ArgumentException(Resources.SR.ExceptionInvalidFileGroupApplicationStep(xml_node.LocalName) ) );
			}

			m_file_group_operation_node = new ZalteTix.FileGroupOperationType(xml_node);
			m_applicationSettings = applicationSettings;
		}

		public override System.Xml.XmlNode GetRollbackStep()
		{
			// Serves only as a container so the typed Add methods can build the opposite element;
			// the node returned carries the cloned group name and target directory.
			ZalteTix.ApplicationStepsType newSteps = new ZalteTix.ApplicationStepsType();

			// Example: an ApplyFileGroup step yields an UnApplyFileGroup step with the same
			// contents, and an UnApplyFileGroup step yields the reverse.
			if (m_file_group_operation_node.getDOMNode().LocalName == "ApplyFileGroup")
			{
				newSteps.AddUnApplyFileGroup(new ZalteTix.FileGroupOperationType2(m_file_group_operation_node.getDOMNode().CloneNode(true)));
				return newSteps.UnApplyFileGroup.getDOMNode();
			}
			else
			{
				newSteps.AddApplyFileGroup(new ZalteTix.FileGroupOperationType2(m_file_group_operation_node.getDOMNode().CloneNode(true)));
				return newSteps.ApplyFileGroup.getDOMNode();
			}
		}

		public override void Perform()
		{
			OperationState operationState = BeginOperation();
			try
			{
			// A group name that is not in the manifest gives null, which leads to the
			// FileGroupNotFound error in the else branch.
			ZalteTix.PatchFileGroupType patchFileGroup = m_applicationSettings.PatchManifest.FindPatchFileGroupNode(m_file_group_operation_node.GroupName.ToString());

			if (patchFileGroup != null)
			{
				// Lets a pending cancel stop the step before any directory or file is touched.
				this.CheckForCancel();

				string targetDirectory = m_file_group_operation_node.TargetDirectory.ToString();

				//Validate the target directory
				if (!System.IO.Directory.Exists(targetDirectory))
				{
					throw new UserFriendlyException(ErrorTypeId.FileGroupTargetDirectoryNotFound, Resources.SR.UFExceptionFileGroupTargetDirectoryNotFound(targetDirectory), new DirectoryNotFoundException(Resources.SR.ExceptionFileGroupTargetDirectoryNotFound(targetDirectory)));
				}

				string fileGroupName = patchFileGroup.Name.ToString();
				string patchSourceDirectory = m_applicationSettings.GetPatchSourceDirectory(fileGroupName);
				string backupDirectory = m_applicationSettings.GetBackupDirectory(fileGroupName);

				// The applier's construction is reported as the first 5 percent of this
				// operation's progress, and the apply or rollback as the remaining 95.
				operationState.MapNextChildOperationProgress(0, 5);
				FileGroupApplier fga = new FileGroupApplier(patchFileGroup, 
					patchSourceDirectory, 
					targetDirectory, 
					backupDirectory,
					m_applicationSettings.FileRepairer, 
					m_applicationSettings.TargetCorruptionHandling, 
					m_applicationSettings.PatchCorruptionHandling, 
					m_applicationSettings.BackupCreationSettings,
					m_applicationSettings.Atomic,
					this.OperationStateChain);
				// Subscribed before any work starts, so file-locked, message and warning events
				// reach this performer's own listeners.
				this.StartListeningToFileGroupApplier(fga);
				try
				{
					operationState.MapNextChildOperationProgress(5, 100);
					if (m_file_group_operation_node.getDOMNode().LocalName == "ApplyFileGroup")
					{
						// Only the apply path creates the backup directory beforehand; the
						// rollback path does not.
						DirectoryUtilities.GuaranteeDirectoryExists(backupDirectory);

						fga.Apply();
					}
					else
					{
						fga.Rollback();
					}
				}
				finally
				{
					// Unsubscribing in finally drops the handlers even after an error; a new
					// delegate for the same method still removes the earlier subscription, because
					// delegates compare by target and method.
					this.StopListeningToFileGroupApplier(fga);
				}
			}
			else
			{
				throw new UserFriendlyException(ErrorTypeId.FileGroupNotFound, Resources.SR.UFExceptionFileGroupNotFound(m_file_group_operation_node.GroupName.ToString()), new InvalidOperationException(Resources.SR.ExceptionFileGroupNotFound(m_file_group_operation_node.GroupName.ToString())));
			}
			}
			finally
			{
				// Closes the operation on every path, including the group-not-found and
				// missing-directory errors.
				EndOperation();
			}
		}

		private void StartListeningToFileGroupApplier(FileGroupApplier fileGroupApplier)
		{
			fileGroupApplier.FileLocked += new FileLockedEventHandler(this.OnFileLocked);
			fileGroupApplier.Message += new MessageEventHandler(this.OnMessage);
			fileGroupApplier.Warning += new WarningEventHandler(this.OnWarning);
		}

		private void StopListeningToFileGroupApplier(FileGroupApplier fileGroupApplier)
		{
			fileGroupApplier.FileLocked -= new FileLockedEventHandler(this.OnFileLocked);
			fileGroupApplier.Message -= new MessageEventHandler(this.OnMessage);
			fileGroupApplier.Warning -= new WarningEventHandler(this.OnWarning);
		}
	}
}
