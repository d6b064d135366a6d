/*
 * Exposes the inline patch data's server root as a settable RegionBasedValue.
 */
namespace TALNOVIO.Launcher.Data
{
    public interface IPatchDataTypeInlineServers
    {
        RegionBasedValue ServerRoot { get; set; }
    }
}
