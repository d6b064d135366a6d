/*
 * Exposes the inline patch data's local-version and server settings as interfaces, plus flags for
 * whether repair, install and patch are supported.
 */
namespace TALNOVIO.Launcher.Data
{
    public interface IPatchDataTypeInline
    {
        IPatchDataTypeInlineLocalVersion LocalVersionAsInterface { get; }
        IPatchDataTypeInlineServers ServersAsInterface { get; }

        bool SupportsRepair { get; set; }
        bool SupportsInstall { get; set; }
        bool SupportsPatch { get; set; }
    }

}
