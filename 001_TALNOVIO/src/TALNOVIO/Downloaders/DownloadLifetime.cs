namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// How long a download job may outlive its task. A persistent one is kept (and suspended) across
	/// errors, cancels and restarts, and tolerates transient errors by default; a transient one is
	/// cancelled when the task ends.
	/// </summary>
	public enum DownloadLifetime
	{
		Persistent,
		Transient
	}
}
