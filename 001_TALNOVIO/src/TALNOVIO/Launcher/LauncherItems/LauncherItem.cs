/*
 * Wraps a launcher entry as an item and keeps the entry, so that InstalledUrl can resolve the
 * entry's URL by region each time it is read. Create is a static factory that only calls the
 * constructor.
 */
using System.ComponentModel.Design;



using TALNOVIO.Launcher;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Launcher.Services;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher.LauncherItems
{
	/// <summary>
	/// Contains the data for an item on the launcher without treeview specific data
	/// </summary>
	public class LauncherItem : LauncherItemBase
    {	

	    protected LauncherEntryType m_launcherData;
        public string InstalledUrl
		{
			get
			{
                return LauncherConfigurationManager.ResolveRegionBasedValue(m_launcherData.Url);
			}
        }
       
		public LauncherItem(string definitionFile, LauncherEntryType launcherEntry, LauncherWorkItem workItem)
			:
			base(definitionFile, launcherEntry,workItem)
		{
			m_launcherData = launcherEntry;
		}

		public static LauncherItem Create(string definitionFile, LauncherEntryType launcherEntry, LauncherWorkItem workItem)
		{
			return new LauncherItem(definitionFile, launcherEntry, workItem);
		}
	}
}
