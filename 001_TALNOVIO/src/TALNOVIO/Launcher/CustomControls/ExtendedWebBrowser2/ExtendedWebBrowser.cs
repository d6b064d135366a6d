using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2
{
	/// <summary>
	/// A WebBrowser that reports pages opening in a new window (StartNewWindow, with their address),
	/// can send those pages to the default browser instead, and shows the page at ErrorURL in place
	/// of a page that failed to load. All of this comes from the browser's own DWebBrowserEvents2
	/// events, which the plain control does not pass on.
	/// </summary>
	public class ExtendedWebBrowser : WebBrowser
	{
		private AxHost.ConnectionPointCookie m_cookie;
		private WebBrowserExtendedEvents m_events;
		private string m_errorURL;
		private bool m_openWindowsInDefaultBrowser;

		/// <summary>
		/// Raised before a link opens a new window. Cancel keeps the window from opening.
		/// </summary>
		public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNewWindow;

		/// <summary>
		/// The page shown when a navigation fails; null leaves the browser's own error page.
		/// </summary>
		public string ErrorURL
		{
			get { return m_errorURL; }
			set { m_errorURL = value; }
		}

		/// <summary>
		/// When true, a page that would open in a new browser window opens in the user's default
		/// browser instead.
		/// </summary>
		public bool OpenWindowsInDefaultBrowser
		{
			get { return m_openWindowsInDefaultBrowser; }
			set { m_openWindowsInDefaultBrowser = value; }
		}

		/// <summary>
		/// Raises StartNewWindow; a window nobody cancelled goes to the default browser when
		/// OpenWindowsInDefaultBrowser is set.
		/// </summary>
		protected void OnStartNewWindow(BrowserExtendedNavigatingEventArgs e)
		{
			if (StartNewWindow != null)
			{
				StartNewWindow(this, e);
			}

			if (!e.Cancel && m_openWindowsInDefaultBrowser && e.Url != null)
			{
				TALNOVIO.Utilities.WebUtilities.OpenUrlInDefaultBrowser(e.Url.ToString());
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Navigates the top frame to ErrorURL after a failed navigation. A failing error page
		/// itself is left alone, so this cannot loop.
		/// </summary>
		protected void OnNavigateError(string url, string frame)
		{
			if (m_errorURL != null && string.IsNullOrEmpty(frame) && !string.Equals(url, new Uri(m_errorURL).AbsoluteUri, StringComparison.OrdinalIgnoreCase))
			{
				Navigate(m_errorURL);
			}
		}

		protected override void CreateSink()
		{
			base.CreateSink();

			// Where the control has no ActiveX browser behind it there are no events to hook.
			object activeXInstance = ActiveXInstance;
			if (activeXInstance != null)
			{
				m_events = new WebBrowserExtendedEvents(this);
				m_cookie = new AxHost.ConnectionPointCookie(activeXInstance, m_events, typeof(DWebBrowserEvents2));
			}
		}

		protected override void DetachSink()
		{
			if (m_cookie != null)
			{
				m_cookie.Disconnect();
				m_cookie = null;
			}
			base.DetachSink();
		}

		/// <summary>
		/// Receives the browser's events and hands them to the control.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		private class WebBrowserExtendedEvents : DWebBrowserEvents2
		{
			private ExtendedWebBrowser m_browser;

			public WebBrowserExtendedEvents(ExtendedWebBrowser browser)
			{
				m_browser = browser;
			}

			public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
			{
				m_browser.OnNavigateError(url as string, frame as string);
			}

			public void NewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
			{
				Uri url;
				Uri.TryCreate(bstrUrl, UriKind.Absolute, out url);
				BrowserExtendedNavigatingEventArgs args = new BrowserExtendedNavigatingEventArgs(url, (UrlContext)dwFlags);
				m_browser.OnStartNewWindow(args);
				cancel = args.Cancel;
			}
		}

		/// <summary>
		/// The two members of the browser's event interface that are used here, by dispatch id.
		/// </summary>
		[ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
		internal interface DWebBrowserEvents2
		{
			[DispId(271)]
			void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object url, [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);

			[DispId(273)]
			void NewWindow3([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool cancel, [In] uint dwFlags, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrlContext, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);
		}
	}
}
