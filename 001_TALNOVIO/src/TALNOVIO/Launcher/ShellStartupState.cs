namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Describes the ways I want the ability to look if possible. I am concerned that some side effects may not
	/// be able to be fully avoided.
	/// </summary>
	public enum ShellStartupState
	{
		/// <summary>
		/// The shell appears minimized initially.
		/// </summary>
		Minimized,

		/// <summary>
		/// The shell never appears, neither upon startup nor later. (Possibility of substantial side effects.)
		/// </summary>
		NeverShow,

		/// <summary>
		/// The application appears normally upon startup.
		/// </summary>
		Normal
	}
}
