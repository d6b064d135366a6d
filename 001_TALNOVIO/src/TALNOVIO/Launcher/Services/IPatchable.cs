/*
 * Exposes what patching needs from an item: ID, patch data, install directory, executable and
 * resolved config filename.
 */
namespace TALNOVIO.Launcher.Services
{
	public interface IPatchable
	{
		string ID { get; }
		Data.PatchDataType PatchData { get; }
		string CurrentInstallDirectory { get; }
		string ExecutableFilename { get; }
		string ResolvedProductConfigFilename { get; }
	}
}
