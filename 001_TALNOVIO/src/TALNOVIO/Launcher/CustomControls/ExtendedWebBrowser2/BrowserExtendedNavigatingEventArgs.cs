using System;
using System.ComponentModel;

namespace TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2
{
	/// <summary>
	/// Describes a navigation the browser is about to make: the target address and how it came
	/// about. Setting Cancel stops it.
	/// </summary>
	public class BrowserExtendedNavigatingEventArgs : CancelEventArgs
	{
		private Uri m_url;
		private UrlContext m_navigationContext;

		internal BrowserExtendedNavigatingEventArgs(Uri url, UrlContext navigationContext)
		{
			m_url = url;
			m_navigationContext = navigationContext;
		}

		/// <summary>
		/// The address to navigate to.
		/// </summary>
		public Uri Url
		{
			get { return m_url; }
		}

		internal UrlContext NavigationContext
		{
			get { return m_navigationContext; }
		}
	}
}
