/*
 * Wraps one launcher entry read from a definition file together with its parent work item. ID and
 * Skin are exposed as stored, while DisplayName is resolved for the current region on each read.
 */
using TALNOVIO.Launcher.Data;

namespace TALNOVIO.Launcher
{
	public class LauncherItemBase
	{
		protected LauncherEntryBaseType m_itemData;

		private LauncherWorkItem m_workItem;

		private string m_definitionFile;

		public string DisplayName
		{
			get
			{
				return TALNOVIO.Launcher.Settings.LauncherConfigurationManager.ResolveRegionBasedValue(this.m_itemData.DisplayName);
			}
		}

		public string ID
		{
			get
			{
				return this.m_itemData.ID;
			}
		}

		public string Skin
		{
			get
			{
				return this.m_itemData.Skin;
			}
		}

		public LauncherWorkItem WorkItem
		{
			get
			{
				return this.m_workItem;
			}
		}

		public string DefinitionFile
		{
			get
			{
				return this.m_definitionFile;
			}
		}

		public LauncherItemBase(string definitionFile, LauncherEntryBaseType launcherEntry, LauncherWorkItem parentWorkItem)
		{
			// References are kept as given, with no null checks, and the properties read
			// m_itemData later.
			this.m_itemData = launcherEntry;
			this.m_workItem = parentWorkItem;
			this.m_definitionFile = definitionFile;
		}
	}
}
