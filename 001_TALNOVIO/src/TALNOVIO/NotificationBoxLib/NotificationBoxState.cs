namespace TALNOVIO.NotificationBoxLib
{
	/// <summary>
	/// Tracks the current state of the NotificationBox object.
	/// </summary>
	public enum NotificationBoxState
	{
		/// <summary>
		/// The NotificationBox is not shown (yet).
		/// </summary>
		NotShown,

		/// <summary>
		/// The NotificationBox is currently appearing onscreen.
		/// </summary>
		Appearing,

		/// <summary>
		/// The NotificationBox has been shown onscreen.
		/// </summary>
		Appeared,

		/// <summary>
		/// The NotificationBox is currently disappearing from the screen
		/// </summary>
		Disappearing,

		/// <summary>
		/// The NotificationBoxis no longer shown.
		/// </summary>
		Disappeared,
	}
}
