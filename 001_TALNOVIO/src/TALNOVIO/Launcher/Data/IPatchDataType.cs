/*
 * Describes a product's patch data: its names, a region-based sub-product name, its config
 * filename and its inline settings.
 */
namespace TALNOVIO.Launcher.Data
{
    public interface IPatchDataType
    {
        string ProductName { get; set; }
        RegionBasedValue SubProductName { get; set; }
        string ProductConfigFilename { get; }

        IPatchDataTypeInline InlinePatchData { get; }
    }

}
