namespace TALNOVIO.Launcher.GameItems
{
	/// <summary>
	/// Represents the extent to which the given GameItemState loads and consumes system resources.
	/// </summary>
	/// <remarks>
	/// Used to determing whether it's smart to kick off three copies of a high CPU additional-files
	/// operation on a machine with two cores.
	/// </remarks>
	public enum ResourceLoad
	{
		/// <summary>
		/// This state does not consume a significant amount of a given resource.
		/// </summary>
		None,

		/// <summary>
		/// This state consumes a small amount of a given resource.
		/// </summary>
		Low,

		/// <summary>
		/// This state consumes a significant amount of a given resource relative to the capacity of the device
		/// or other competing states.
		/// </summary>
		High
	}
}
