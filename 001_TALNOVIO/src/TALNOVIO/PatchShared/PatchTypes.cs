namespace TALNOVIO.PatchShared
{
	/// <summary>
	/// Lists the types of Patches (including Repair) available. Used to help choose the right one
	/// </summary>
	public enum PatchTypes
	{
		/// <summary>
		/// The type of Patch has not been determined
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// The targeted Patch is the patch to repair a local installation whose version is unidentifiable
		/// </summary>
		Repair,

		/// <summary>
		/// A patch to be used between two specific versions
		/// </summary>
		VersionTargeted,

		/// <summary>
		/// A patch to be used between any version and the next version.
		/// </summary>
		VersionAgnostic
	}
}
