/*
 * Writes a string value into the registry from a WriteRegistryValue step node. The rollback step
 * is a clone of the node carrying the value that was there before. GetRollbackStep reads that
 * value, so it must be called before Perform.
 */
using System;
using System.Xml;
using TALNOVIO.Patcher;
using TALNOVIO.Utilities;
using Microsoft.Win32;

namespace TALNOVIO.Patcher
{
	internal class WriteRegistryValuePerformer : StepPerformer
	{
		private ZalteTix.WriteRegistryValueType m_write_registry_value_node;

		public WriteRegistryValuePerformer(XmlNode xml_node, PatchApplier parentPatchApplier, OperationStateChain stateChain)
			: base(parentPatchApplier, stateChain)
		{
			if (xml_node.LocalName != "WriteRegistryValue")
			{
				throw new UserFriendlyException(ErrorTypeId.InvalidWriteRegistryValueApplicationStep, Resources.SR.UFExceptionInvalidWriteRegistryValueApplicationStep(xml_node.LocalName), new ArgumentException(Resources.SR.ExceptionInvalidWriteRegistryValueApplicationStep(xml_node.LocalName) ) );
			}

			m_write_registry_value_node = new ZalteTix.WriteRegistryValueType(xml_node);
		}

		public override System.Xml.XmlNode GetRollbackStep()
		{
			string value = null;
			RegistryKey rootKey = RegistryUtilties.GetRootKeyFromAbbreviation(m_write_registry_value_node.RootKey.ToString());
			// The single-argument OpenSubKey opens the key read-only and returns null for a
			// missing key, which leaves the captured value null.
			RegistryKey key = rootKey.OpenSubKey(m_write_registry_value_node.SubKey.ToString());
			if (key != null)
			{
				// The as cast also gives null for a missing value or one of any non-string kind.
				value = key.GetValue(m_write_registry_value_node.ValueName.ToString()) as string;
			}
			ZalteTix.WriteRegistryValueType rollbackNode = new ZalteTix.WriteRegistryValueType(m_write_registry_value_node.getDOMNode().CloneNode(true));
			rollbackNode.ReplaceValueToWriteAt(new Altova.Types.SchemaString(value), 0);
			return rollbackNode.getDOMNode();
		}

		public override void Perform()
		{
			OperationState operationState = BeginOperation(Resources.SR.OperationUpdatingRegistry);
			try
			{
				// Progress moves in fixed quarters around the registry calls.
				operationState.ProgressPercent = 25;
				RegistryKey rootKey = RegistryUtilties.GetRootKeyFromAbbreviation(m_write_registry_value_node.RootKey.ToString());
				operationState.ProgressPercent = 50;
				// CreateSubKey opens the key if it exists and creates it otherwise, so a missing
				// key does not stop the write.
				RegistryKey key = rootKey.CreateSubKey(m_write_registry_value_node.SubKey.ToString());
				operationState.ProgressPercent = 75;
				// A string argument without an explicit kind is stored as a REG_SZ value.
				key.SetValue(m_write_registry_value_node.ValueName.ToString(), m_write_registry_value_node.ValueToWrite.ToString());
				operationState.ProgressPercent = 100;
			}
			finally
			{
				EndOperation();
			}
		}
	}
}
