namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Download priority. The values are the BITS job priorities (foreground 0, then the background
	/// ones from high), so a cast to SharpBits.Base.JobPriority converts directly.
	/// </summary>
	public enum DownloadPriority
	{
		Foreground = 0,
		BackgroundHigh = 1
	}
}
