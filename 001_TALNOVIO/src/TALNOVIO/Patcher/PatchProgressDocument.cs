using System;
using System.IO;
using System.Xml;
using Altova.Types;
using TALNOVIO.Patcher.Resources;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// The record of a patch being applied, kept on disk so an interrupted patch can be resumed.
	/// The root element names the manifest and the patch, and holds one child telling the state:
	/// Starting, ExecutingSteps (the steps Completed so far and the one InProgress) or Finishing.
	/// </summary>
	internal class PatchProgressDocument
	{
		public enum ProgressState
		{
			Starting,
			ExecutingSteps,
			Finishing
		}

		private string m_filename;
		private XmlDocument m_document;
		private BelviFen.PatchProgressType m_patchProgressNode;

		public BelviFen.PatchProgressType PatchProgressNode
		{
			get { return m_patchProgressNode; }
		}

		private PatchProgressDocument(string filename, XmlDocument document)
		{
			m_filename = filename;
			m_document = document;
			m_patchProgressNode = new BelviFen.PatchProgressType(document.DocumentElement);
		}

		public static PatchProgressDocument Open(string filename)
		{
			XmlDocument document = new XmlDocument();
			document.Load(filename);
			return new PatchProgressDocument(filename, document);
		}

		/// <summary>
		/// Starts a new record for the manifest, in the Starting state, and writes it at once.
		/// </summary>
		public static PatchProgressDocument Create(string filename, PatchManifest patchManifest)
		{
			if (File.Exists(filename))
			{
				throw new UserFriendlyException(ErrorTypeId.PatchProgressDocumentAlreadyExists, SR.UFExceptionPatchProgressDocumentAlreadyExists(filename),
					new InvalidOperationException(SR.ExceptionPatchProgressDocumentAlreadyExists(filename)));
			}

			XmlDocument document = new XmlDocument();
			document.AppendChild(document.CreateElement("PatchProgress"));
			PatchProgressDocument progress = new PatchProgressDocument(filename, document);
			progress.m_patchProgressNode.AddVersion(new SchemaString(patchManifest.TargetVersion.ToString()));
			progress.m_patchProgressNode.AddManifestPath(new SchemaString(patchManifest.Filename));
			progress.m_patchProgressNode.AddPatchName(new SchemaString(patchManifest.PatchNode.PatchName.ToString()));
			progress.m_patchProgressNode.AddStarting(new SchemaString(""));
			progress.Save();
			return progress;
		}

		public ProgressState CurrentState
		{
			get
			{
				if (m_patchProgressNode.HasStarting())
				{
					return ProgressState.Starting;
				}
				if (m_patchProgressNode.HasExecutingSteps())
				{
					return ProgressState.ExecutingSteps;
				}
				if (m_patchProgressNode.HasFinishing())
				{
					return ProgressState.Finishing;
				}
				throw new UserFriendlyException(ErrorTypeId.InvalidPatchProgressState, SR.UFExceptionInvalidPatchProgressState,
					new InvalidOperationException(SR.ExceptionInvalidPatchProgressState));
			}
		}

		/// <summary>
		/// Moves the record to the given state; entering ExecutingSteps starts an empty list of
		/// completed steps. Setting the state it is already in keeps what it holds.
		/// </summary>
		public void SetCurrentState(ProgressState state)
		{
			if (CurrentState == state)
			{
				return;
			}

			m_patchProgressNode.RemoveStarting();
			m_patchProgressNode.RemoveExecutingSteps();
			m_patchProgressNode.RemoveFinishing();
			switch (state)
			{
				case ProgressState.Starting:
					m_patchProgressNode.AddStarting(new SchemaString(""));
					break;
				case ProgressState.ExecutingSteps:
					BelviFen.ExecutingStepsType executingSteps = new BelviFen.ExecutingStepsType();
					executingSteps.AddCompleted(new BelviFen.ApplicationStepsType());
					m_patchProgressNode.AddExecutingSteps(executingSteps);
					break;
				case ProgressState.Finishing:
					m_patchProgressNode.AddFinishing(new SchemaString(""));
					break;
			}
		}

		/// <summary>
		/// The step that was begun but not completed, or null.
		/// </summary>
		public XmlNode StepInProgress
		{
			get
			{
				if (CurrentState != ProgressState.ExecutingSteps || !m_patchProgressNode.ExecutingSteps.HasInProgress())
				{
					return null;
				}
				foreach (XmlNode step in m_patchProgressNode.ExecutingSteps.InProgress.getDOMNode().ChildNodes)
				{
					if (step.NodeType == XmlNodeType.Element)
					{
						return step;
					}
				}
				return null;
			}
		}

		public void BeginExecutingStep(XmlNode step)
		{
			if (CurrentState != ProgressState.ExecutingSteps)
			{
				throw new UserFriendlyException(ErrorTypeId.BeginExecutingStepInvalidState, SR.UFExceptionBeginExecutingStepInvalidState,
					new InvalidOperationException(SR.ExceptionBeginExecutingStepInvalidState));
			}
			if (StepInProgress != null)
			{
				throw new UserFriendlyException(ErrorTypeId.BeginExecutingStepAlreadyExecutingStep, SR.UFExceptionBeginExecutingStepAlreadyExecutingStep,
					new InvalidOperationException(SR.ExceptionBeginExecutingStepAlreadyExecutingStep));
			}

			BelviFen.ExecutingStepsType executingSteps = m_patchProgressNode.ExecutingSteps;
			executingSteps.RemoveInProgress();
			executingSteps.AddInProgress(new BelviFen.ApplicationStepsType());
			executingSteps.InProgress.getDOMNode().AppendChild(m_document.ImportNode(step, true));
		}

		/// <summary>
		/// Moves the step in progress to the end of the completed steps.
		/// </summary>
		public void CompleteCurrentStep()
		{
			if (CurrentState != ProgressState.ExecutingSteps)
			{
				throw new UserFriendlyException(ErrorTypeId.CompleteCurrentStepInvalidState, SR.UFExceptionCompleteCurrentStepInvalidState,
					new InvalidOperationException(SR.ExceptionCompleteCurrentStepInvalidState));
			}
			XmlNode step = StepInProgress;
			if (step == null)
			{
				throw new UserFriendlyException(ErrorTypeId.CompleteCurrentStepCurrentStepNotFound, SR.UFExceptionCompleteCurrentStepCurrentStepNotFound,
					new InvalidOperationException(SR.ExceptionCompleteCurrentStepCurrentStepNotFound));
			}

			BelviFen.ExecutingStepsType executingSteps = m_patchProgressNode.ExecutingSteps;
			executingSteps.Completed.getDOMNode().AppendChild(step);
			executingSteps.RemoveInProgress();
		}

		public void Save()
		{
			DirectoryUtilities.GuaranteeDirectoryExists(Path.GetDirectoryName(m_filename));

			BelviFen.BelviFenDoc document = new BelviFen.BelviFenDoc();
			document.SetRootElementName("", "PatchProgress");
			document.SetEncoding("UTF-8");
			XmlTextWriter xmlWriter = new XmlTextWriter(m_filename, System.Text.Encoding.UTF8);
			xmlWriter.Formatting = System.Xml.Formatting.Indented;
			try
			{
				document.Save(xmlWriter, m_patchProgressNode);
			}
			finally
			{
				xmlWriter.Close();
			}
		}
	}
}
