using System;

namespace TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2
{
	/// <summary>
	/// Each member is a separate bit, so values combine with bitwise OR; UserInited | ShowHelp is
	/// 0x12. A new member must take an unused power of two.
	/// </summary>
	[Flags]
	internal enum UrlContext
	{
		/// <summary>
		/// No context
		/// </summary>
		None				= 0x00000000,

		/// <summary>
		/// Indicates calling InternetSetOption called with INTERNET_OPTION_END_BROWSER_SESSION
		/// </summary>
		Unloading			= 0x00000001,

		/// <summary>
		/// This parameter indicates that security domain checking should be done from the user's point of view.
		/// This is important in preventing a cross-domain security escalation where to web page can create a script:
		/// channel moniker which is loaded into an inline frame of a document from a different domain.
		/// </summary>
		UserInited			= 0x00000002,

		/// <summary>
		/// SCRIPT_SECURITY_FIRST bit set to 0 in the security ID
		/// </summary>
		UserFirstInited		= 0x00000004,

		/// <summary>
		/// The override key is present in the input state.
		/// </summary>
		OverrideKey			= 0x00000008,

		/// <summary>
		/// Indicates calling WinHelp to access a help file
		/// </summary>
		ShowHelp			= 0x00000010,

		/// <summary>
		/// Indicates calling ShowHTMLDialogEx() to access a modal HTML dialog
		/// </summary>
		HtmlDialog			= 0x00000020,

		/// <summary>
		/// Indicates downloading an URL using a proxy server (gopher or HTTP servers only).
		/// </summary>
		FromProxy			= 0x00000040		

	}
}
