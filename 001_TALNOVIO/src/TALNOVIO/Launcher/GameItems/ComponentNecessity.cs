namespace TALNOVIO.Launcher.GameItems
{
	/// <summary>
	/// Describes the options available for a Component.
	/// </summary>
	public enum ComponentNecessity
	{
		/// <summary>
		/// State of necessity is not known.
		/// </summary>
		Unknown,

		/// <summary>
		/// The component should be hidden and installed automatically as a dependency.
		/// </summary>
		Hidden,

		/// <summary>
		/// The component is optional and may be installed.
		/// </summary>
		Optional,

		/// <summary>
		/// The component is optional and may be recommended for installation.
		/// </summary>
		Recommended,

		/// <summary>
		/// The component is required for installation.
		/// </summary>
		Required
	}
}
