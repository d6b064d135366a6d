/*
 * Writes one key into an INI file from a WriteIniValue step node, clearing the file's read-only
 * attribute for the write and restoring it afterwards. The rollback step is a copy of the node
 * holding the key's current value, so GetRollbackStep must run before Perform to capture the value
 * from before the write.
 */
using System;
using System.IO;
using System.Xml;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;

namespace TALNOVIO.Patcher
{
	internal class WriteIniValuePerformer : StepPerformer
	{
		private ZalteTix.WriteIniValueType m_write_ini_value_node;

		public WriteIniValuePerformer(XmlNode xml_node, PatchApplier parentPatchApplier, OperationStateChain stateChain)
			: base(parentPatchApplier, stateChain)
		{
			if (xml_node.LocalName != "WriteIniValue")
			{
				throw new UserFriendlyException(ErrorTypeId.InvalidWriteIniValueApplicationStep, Resources.SR.UFExceptionInvalidWriteIniValueApplicationStep(xml_node.LocalName), new ArgumentException(Resources.SR.ExceptionInvalidWriteIniValueApplicationStep(xml_node.LocalName) ) );
			}
			m_write_ini_value_node = new ZalteTix.WriteIniValueType(xml_node);
		}

		public override System.Xml.XmlNode GetRollbackStep()
		{
			string filename = m_write_ini_value_node.Filename.ToString();
			string section_name = m_write_ini_value_node.Section.ToString();
			string key_name = m_write_ini_value_node.Key.ToString();
			// Stays null when the file does not exist, and that null becomes the rollback node's
			// value.
			string key_value = null;
			if (File.Exists(filename))
			{
				IniHandler.IniHandler iniHandler = new IniHandler.IniHandler(filename);
				key_value = iniHandler.ReadValue(section_name, key_name);
			}
			// Cloning keeps the file, section and key, so only the value replaced at index 0
			// differs from the forward step.
			ZalteTix.WriteIniValueType rollbackNode = new ZalteTix.WriteIniValueType(m_write_ini_value_node.getDOMNode().CloneNode(true));
			rollbackNode.ReplaceValueToWriteAt(new Altova.Types.SchemaString(key_value), 0);
			return rollbackNode.getDOMNode();
		}

		public override void Perform()
		{
			string filename = m_write_ini_value_node.Filename.ToString();
			OperationState operationState = BeginOperation(Resources.SR.OperationUpdatingIniFile(filename));
			try
			{
				// Progress moves in fixed quarters rather than measuring the actual work.
				operationState.ProgressPercent = 25;

				string section_name = m_write_ini_value_node.Section.ToString();
				string key_name = m_write_ini_value_node.Key.ToString();
				operationState.ProgressPercent = 50;

				bool fileIsReadOnly = false;
				FileInfo fileInfo = new FileInfo(filename);
				if (fileInfo.Exists)
				{
					// Remembered so that the inner finally restores the attribute only when it was
					// set before.
					fileIsReadOnly = ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
					if (fileIsReadOnly)
					{
						FileUtilities.ClearAttributes(fileInfo, FileAttributes.ReadOnly);
					}
				}
				else
				{
					// For a file that does not exist yet, the parent directory is created first.
					DirectoryUtilities.GuaranteeDirectoryExists(Path.GetDirectoryName(filename));
				}
				try
				{
					IniHandler.IniHandler iniHandler = new IniHandler.IniHandler(filename);
					operationState.ProgressPercent = 75;
					iniHandler.WriteValue(section_name, key_name, m_write_ini_value_node.ValueToWrite.ToString());
					operationState.ProgressPercent = 100;
				}
				finally
				{
					// Runs even if the write throws, so a failed write still leaves the read-only
					// attribute restored.
					if (fileIsReadOnly)
					{
						FileUtilities.SetAttributes(fileInfo, FileAttributes.ReadOnly);
					}
				}
			}
			finally
			{
				EndOperation();
			}
		}
	}
}
