using System;
using System.IO;
using System.Xml;
using TALNOVIO.Patcher;
using TALNOVIO.PatchShared;
using TALNOVIO.Patcher.Resources;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	/// <summary>
	/// Builds the rollback manifest for a patch being applied and rewrites it to disk after each
	/// recorded step, so an interrupted update still leaves a usable record of what to undo.
	/// </summary>
	internal class RollbackManifestBuilder : XmlPlainDocument
	{
		public ZalteTix.PatchType PatchNode
		{
			get { return m_root_node; }
		}

		public ZalteTix.ApplicationStepsType Steps
		{
			get { return m_root_node.PatchApplication.Steps; }
		}

		private ZalteTix.PatchType m_root_node;
		private ZalteTix.ZalteTixDoc m_patch_manifest_document;

		public RollbackManifestBuilder(string filename, Version currentProductVersion, PatchManifest original_patch_manifest)
		{
			m_filename = filename;

			//Always create a new XML document - we want to overwrite any existing records of a prior rollback manifest.
			m_patch_manifest_document = new ZalteTix.ZalteTixDoc();

			if (System.IO.File.Exists(m_filename))
			{
				this.Load(m_filename);
				m_root_node = new ZalteTix.PatchType((XmlNode)m_document.DocumentElement);

				//We have loaded a previous patch.  Verify that it is the right one.
				string rollbackPatchName =
					PatchApplier.GetRollbackPatchName(original_patch_manifest.PatchNode.PatchName.ToString());
				// A manifest already on disk is reused only if it belongs to the same product and
				// carries the rollback name of this patch; any other file is treated as corruption
				// rather than being overwritten.
				if (m_root_node.ProductName.ToString() != original_patch_manifest.PatchNode.ProductName.ToString() ||
					m_root_node.PatchName.ToString() != rollbackPatchName)
				{
					throw new System.InvalidOperationException(SR.ExceptionRollbackManifestCorruption);
				}
			}
			else
			{
				//Create a new manifest document
				m_patch_manifest_document.SetRootElementName("", "Patch");
				m_patch_manifest_document.SetEncoding("UTF-8");

				m_root_node = new ZalteTix.PatchType();

				// The "_Rollback" suffix has to match what PatchApplier.GetRollbackPatchName
				// produces, or reopening this file later fails the name check above.
				m_root_node.AddPatchName(new Altova.Types.SchemaString(original_patch_manifest.PatchNode.PatchName.ToString() + "_Rollback"));
				m_root_node.AddProductName(original_patch_manifest.PatchNode.ProductName);
				m_root_node.AddTargetVersion(new Altova.Types.SchemaString(currentProductVersion.ToString()));
				// The manifest is marked as a rollback that does not itself generate a rollback,
				// so applying it cannot produce a rollback of the rollback.
				m_root_node.AddIsRollback(new Altova.Types.SchemaBoolean(true));
				m_root_node.AddIsRepair(new Altova.Types.SchemaBoolean(false));

				m_root_node.AddPatchApplication(new ZalteTix.PatchApplicationType());
				m_root_node.PatchApplication.AddApplicationRequirements(new ZalteTix.RequirementsType());
				m_root_node.PatchApplication.AddAtomic(new Altova.Types.SchemaBoolean(true));
				m_root_node.PatchApplication.AddGenerateRollbackPatch(new Altova.Types.SchemaBoolean(false));

				//Add settings
				m_root_node.PatchApplication.Addsettings(new ZalteTix.SettingsType(original_patch_manifest.PatchNode.PatchApplication.settings.getDOMNode().CloneNode(true)));

				//Add post-application requirements
				m_root_node.PatchApplication.AddRollbackRequirements(new ZalteTix.RequirementsType(original_patch_manifest.PatchNode.PatchApplication.RollbackRequirements.getDOMNode().CloneNode(true)));

				//Add the application steps
				m_root_node.PatchApplication.AddSteps(new ZalteTix.ApplicationStepsType());

				//Add the patch file groups
				foreach (ZalteTix.PatchFileGroupType patchFileGroup in original_patch_manifest.PatchNode.MyPatchFileGroups)
				{
					// File groups are copied from the original patch because the reverse steps
					// refer to them by name.
					m_root_node.AddPatchFileGroup(patchFileGroup);
				}

				// Saved at once so the file exists, with no steps yet, before any step of the
				// patch runs.
				Save();
			}
		}

		/// <summary>
		/// Inserts the step at the beginning of this rollback manifest.  This ensures that steps (which must be applied in the reverse 
		/// order of the original patch) are conducted in the proper order when applying the rollback patch.
		/// </summary>
		/// <param name="rollback_step"></param>
		public void InsertRollbackStep(XmlNode rollback_step)
		{
			XmlNode stepsNode = m_root_node.PatchApplication.Steps.getDOMNode();
			// The step is imported into this document first, because a node from another document
			// cannot be inserted directly. Prepending keeps the rollback steps in reverse order:
			// if the patch runs A then B, the rollback runs B then A.
			stepsNode.PrependChild(stepsNode.OwnerDocument.ImportNode(rollback_step, true));
		}

		public override void Save()
		{
			// The target directory may not exist yet on the first save.
			DirectoryUtilities.GuaranteeDirectoryExists(Path.GetDirectoryName(m_filename));

			XmlTextWriter xmlWriter = new XmlTextWriter(m_filename, System.Text.Encoding.UTF8);
			xmlWriter.Formatting = System.Xml.Formatting.Indented;

			try
			{
				m_patch_manifest_document.Save(xmlWriter, m_root_node);
			}
			finally
			{
				xmlWriter.Close();
			}
		}

		/// <summary>
		/// Gets the rollback step (if any) for the given step and inserts it at the front of this rollback manifest.
		/// </summary>
		/// <param name="stepPerformer"></param>
		/// <returns>true if the step requires a rollback, false otherwise</returns>
		public bool GenerateStepRollback(StepPerformer stepPerformer)
		{
			// The rollback step is taken before Perform runs, since the INI and registry
			// performers read the value that is about to be replaced.
			XmlNode rollback_step = stepPerformer.GetRollbackStep();
			if (null != rollback_step)
			{
				InsertRollbackStep(rollback_step);
				// Saved after every step, so a crash partway through still leaves the steps done
				// so far on record.
				Save();
				return true;
			}

			return false;
		}
	}
}
