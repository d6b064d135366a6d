/*
 * Holds the user name, password, authentication target and authentication scheme for a download.
 * The parameterless constructor defaults to the basic scheme against the server and leaves the
 * name and password null until they are set.
 */
namespace TALNOVIO.Downloaders
{
	public class DownloadCredentials
	{
		protected string m_userName;
		protected string m_password;
		protected BG_AUTH_TARGET m_authTarget;
		protected BG_AUTH_SCHEME m_authScheme;

		public string UserName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		public string Password
		{
			get { return m_password; }
			set { m_password = value; }
		}

		public BG_AUTH_TARGET AuthTarget
		{
			get { return m_authTarget; }
			set { m_authTarget = value; }
		}

		public BG_AUTH_SCHEME AuthScheme
		{
			get { return m_authScheme; }
			set { m_authScheme = value; }
		}

		/// <summary>
		/// These defaults apply only here. The four-argument constructor stores every value exactly
		/// as given, including nulls.
		/// </summary>
		public DownloadCredentials()
		{
			this.m_authScheme = BG_AUTH_SCHEME.BG_AUTH_SCHEME_BASIC;
			this.m_authTarget = BG_AUTH_TARGET.BG_AUTH_TARGET_SERVER;
		}

		public DownloadCredentials(string userName, string password, BG_AUTH_TARGET authTarget, BG_AUTH_SCHEME authScheme)
		{
			this.m_userName = userName;
			this.m_password = password;
			this.m_authTarget = authTarget;
			this.m_authScheme = authScheme;
		}
	}
}
