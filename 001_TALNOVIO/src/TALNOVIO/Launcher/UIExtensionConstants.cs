namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Static class declaration for some of the well-known TALNOVIO Launcher extension locations.
	/// These are the extension "names", not actual control names.
	/// </summary>
	public static class UIExtensionConstants
	{
		/// <summary>
		/// The main menu names extension location. The extension name is "MainMenu", but the actual control name
		/// will be something like "Quake 3 Arena:MainMenu".
		/// </summary>
		public const string MainMenu = "MainMenu";

		/// <summary>
		/// The File menu extension location. The extension name is "FileMenu", but the actual control name
		/// will be something like "Quake 3 Arena:FileMenu".
		/// </summary>
		public const string FileMenu = "FileMenu";

		/// <summary>
		/// The Help menu extension location. The extension name is "HelpMenu", but the actual control name
		/// will be something like "Quake 3 Arena:HelpMenu".
		/// </summary>
		public const string HelpMenu = "HelpMenu";

		/// <summary>
		/// The Status Strip extension location. The extension name is "StatusStrip", but the actual control name
		/// will be something like "Quake 3 Arena:StatusStrip".
		/// </summary>
		public const string StatusStrip = "StatusStrip";
	}
}
