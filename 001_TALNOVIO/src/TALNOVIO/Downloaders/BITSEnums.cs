namespace TALNOVIO.Downloaders
{
	/// <summary>
	/// Native BITS job types, used by this folder's copy of the BITS interop.
	/// </summary>
	public enum BG_JOB_TYPE
	{
		BG_JOB_TYPE_DOWNLOAD = 0
	}

	/// <summary>
	/// Native BITS authentication targets (DownloadCredentials).
	/// </summary>
	public enum BG_AUTH_TARGET
	{
		BG_AUTH_TARGET_SERVER = 1,
		BG_AUTH_TARGET_PROXY = 2
	}

	/// <summary>
	/// Native BITS authentication schemes (DownloadCredentials).
	/// </summary>
	public enum BG_AUTH_SCHEME
	{
		BG_AUTH_SCHEME_BASIC = 1,
		BG_AUTH_SCHEME_DIGEST = 2,
		BG_AUTH_SCHEME_NTLM = 3,
		BG_AUTH_SCHEME_NEGOTIATE = 4,
		BG_AUTH_SCHEME_PASSPORT = 5
	}
}
