/*
 * Groups three ways of locating the local version: a file version with a default, an INI entry, or
 * an R2 INI entry, each with filename, section, key, default and region.
 */
namespace TALNOVIO.Launcher.Data
{
	public interface IPatchDataTypeInlineLocalVersion
	{
		IPatchDataTypeInlineLocalVersionFileVersion IFileVersion { get; }
		IPatchDataTypeInlineLocalVersionIni IIniVersion { get; }
		IPatchDataTypeInlineLocalVersionIniR2 IIniVersionR2 { get; }
	}

	public interface IPatchDataTypeInlineLocalVersionFileVersion
	{
		string Filename { get; set; }
		string DefaultValue { get; set; }
	}

	public interface IPatchDataTypeInlineLocalVersionIni
	{
		string Filename { get; set; }
		string Section { get; set; }
		string Key { get; set; }
		string DefaultValue { get; set; }
		string Region { get; set; }
	}

	/// <summary>
	/// Has the same members as IPatchDataTypeInlineLocalVersionIni, so a change to one should be
	/// weighed against the other.
	/// </summary>
	public interface IPatchDataTypeInlineLocalVersionIniR2
	{
		string Filename { get; set; }
		string Section { get; set; }
		string Key { get; set; }
		string DefaultValue { get; set; }
		string Region { get; set; }
	}
}
