/*
 * Looks up patcher settings and patchers per patchable item or game, and destroys the patcher for
 * an item.
 */
namespace TALNOVIO.Launcher.Services
{
	// Another sucky "Static" replacement
	public interface IPatcherManager
	{
		TALNOVIO.Patcher.SubProductSettings GetPatcherSettings(IPatchable patchable);

		TALNOVIO.Patcher.IPatcher GetPatcher(GameItems.GameItem game);

		void DestroyPatcher(IPatchable gameItem);
	}
}
