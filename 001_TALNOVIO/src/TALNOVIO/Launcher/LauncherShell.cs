using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Launcher;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.CustomControls.FlatMenu;

namespace TALNOVIO.Launcher
{
	[Microsoft.Practices.CompositeUI.SmartParts.SmartPart]
	[PropertyReflectionStrategy]
	[MethodReflectionStrategy(new string[] {"Initialize"})]
	[DesignerCategory("Form")]
	
	/// <summary>
	/// Summary description_for_LauncherShell
	/// </summary>
	public class LauncherShell : LauncherBorderForm
	{
		/// <summary>
		/// WM_QUERYENDSESSION message constant, sent to topmost window to ask if the application can be closed.
		/// </summary>
		private const int WM_QUERYENDSESSION = 0x0011;

		/// <summary>
		/// LauncherShellPresenter instance variable
		/// </summary>
		private TALNOVIO.Launcher.Presenters.LauncherShellPresenter m_presenter;

		/// <summary>
		/// Previously set.
		/// </summary>
		protected LauncherWorkItem m_rootWorkItem;

		/// <summary>
		/// Was the current close initiated by a quit-from-menu event (i.e., we shouldn't close to the taskbar tray)
		/// </summary>
		private bool m_bFileMenuExit = false;

		/// <summary>
		/// Status variable: is the launcher currently closing.  This allows the AboutDialog to modal to the window handle.
		/// </summary>
		private static bool m_bClosing = false;

		/// <summary>
		/// Reference to the launcher shell
		/// </summary>
		private static LauncherShell s_MainShell;

		#region Menu Variables
		private static NCMenuStrip s_LauncherMenuStrip;
		#endregion

		/// <summary>
		/// True if the FormClosing event on this Form has been triggered.  This
		/// should be uee to simply determine if we saved the file in the FormClosing event or the Disposing event.
		/// </summary>
		private bool m_formClosingEventHit = false;

		/// <summary>
		/// True if the balloon tooltip events have been hooked.
		/// </summary>
		private bool m_balloonEventsSubscribed = false;

		/// <summary>
		/// True if the launcher should not have the notify icon.
		/// <seealso cref="StartupState"/>.
		/// </summary>
		private bool m_disableNotifyIcon = false;
		/// <summary>
		/// Delegate definition for the SkinLoaded event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public delegate void SkinLoadedHandler(Object sender, SkinArgs args);
		private SkinLoadedHandler cd;

		/// <summary>
		/// skin arguments and data
		/// </summary>
		public class SkinArgs : EventArgs
		{
			private string m_skinFileName;

			/// <summary>
			/// image to use for skinning
			/// </summary>
			public string SkinFileName
			{
				get
				{
					return this.m_skinFileName;
				}
				set
				{
					this.m_skinFileName = value;
				}
			}
		}

		/// <summary>
		/// Delegate type for loading the skin.
		/// </summary>
		public delegate void LoadSkinDelegate(string skinName);

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetFocus")]
		public static extern IntPtr GetFocus();

		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(int hWnd, uint Msg, long wParam, long lParam);

		private ShellStartupState m_startupState = ShellStartupState.Normal;
		private bool endSessionPending;

		private System.ComponentModel.IContainer components;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace expandedWorkspace;
		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace listWorkspace;
		private System.Windows.Forms.NotifyIcon notifyIcon1;


		public LauncherShell() 
		{
			// The form starts hidden and minimized, with no taskbar button, until
			// LauncherShell_Load decides from StartupState whether to show it.
			HideAndMinimize();
			this.ShowInTaskbar = false;

			this.FormClosing += new FormClosingEventHandler(LauncherShell_FormClosing);
			// ApplicationExit is hooked as well as FormClosing, because a form that was never
			// shown may not raise FormClosing before the process ends.
			Application.ApplicationExit +=new EventHandler(Application_ApplicationExit);

			Resize += new EventHandler(LauncherShell_Resize);

			InitializeComponent();
			InitializeFlatMenu();

			if(!DesignMode)
			{
	            LauncherRegion programRegion = LauncherConfigurationManager.LauncherSettings.Region;

				// The Japan region uses its own icon. The same choice is repeated in OnLoad, on
				// Resize and for the tray icon, so it applies wherever the icon is shown.
				if(programRegion == LauncherRegion.JA)
				{
					this.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIconJapan;
				}
				else
				{
					this.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIcon;
				}
			}

			// Only the most recently constructed shell is kept, and MainShell returns it.
			s_MainShell = this;
		}

		public static LauncherShell MainShell
		{
			get
			{
				return s_MainShell;
			}
		}

        public static bool IsClosing
		{
			get
			{
				return m_bClosing;
			}
		}

		public static NCMenuStrip LauncherMenuStrip
		{
			get
			{
				return s_LauncherMenuStrip;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if(!DesignMode)
			{
	            LauncherRegion programRegion = LauncherConfigurationManager.LauncherSettings.Region;

				if(programRegion == LauncherRegion.JA)
				{
					this.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIconJapan;
                    // For the Japan region, the icon is not shown in the title bar.
                    this.ShowIcon = false;
				}
				else
				{
					this.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIcon;
				}
			}
		}

		private void LauncherShell_Resize(object sender, EventArgs e)
		{
            LauncherRegion programRegion = LauncherConfigurationManager.LauncherSettings.Region;

			if(programRegion == LauncherRegion.JA)
			{
				this.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIconJapan;
			}
			else
			{
				this.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIcon;
			}

			// Restoring the window from outside, while it has no taskbar button, goes through
			// MaximizeLauncher. That turns the taskbar button back on and refreshes the content.
			if((WindowState == FormWindowState.Normal) || (WindowState == FormWindowState.Maximized))
			{
				if(!ShowInTaskbar)
				{
					MaximizeLauncher();
				}
			}
		}

		/// <summary>
		/// Occurs when the form is about to be closed.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// If the user asked NOT to minimize on close, and they are closing, do it.
			if (!m_bFileMenuExit && LauncherConfigurationManager.LauncherSettings.MinimizeOnClose && WindowState != FormWindowState.Minimized)
			{
				// Cancelling turns a close into a hide when minimize-on-close is set. A close from
				// the File or tray Exit item sets m_bFileMenuExit first, so it always gets past
				// this branch.
				e.Cancel = true; // cancel the close event.
				HideAndMinimize();
			}
			else
			{
				//Is exiting
				m_bClosing = true;
			}

			base.OnClosing(e);
		}

		/// <summary>
		/// This method initializes the Flat Menu system
        /// </summary>
		public void InitializeFlatMenu()
        {
			//Handle File Menu Strips
			s_LauncherMenuStrip = new NCMenuStrip();
			// The strip is created and parented first, because every item below is added to it. It
			// is stored statically so the LauncherMenuStrip property can give other code access to
			// it.
			s_LauncherMenuStrip.Parent = this;

			ToolStripMenuItem m_fileMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem m_exitMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem m_settingsMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem m_helpMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem m_AccountManMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem m_SupportMenuItem = new ToolStripMenuItem();
			ToolStripSeparator m_FileItem = new ToolStripSeparator();
			ToolStripMenuItem m_LicenceMenuItem = new ToolStripMenuItem();
			ToolStripMenuItem m_AboutMenuItem = new ToolStripMenuItem();

			string strFileExitTemp = SR.FileExitItem;
			// The '&' goes in at the position chosen for the current language, marking the Alt
			// access letter. For example, position 1 in "Abcd" gives "A&bcd", which underlines
			// "b". Position 0 marks the first letter.
			strFileExitTemp = strFileExitTemp.Insert(GetLocalizedAltLetter(strFileExitTemp), "&");

			m_exitMenuItem.Name = "exitMenuItem";
			m_exitMenuItem.Text = strFileExitTemp;
			m_exitMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_exitMenuItem.ForeColor = Color.White;
			m_exitMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			// The shortcut is looked up from the raw resource string, not the '&' version.
			// GetLocalizedShortcutKeys compares against the SR values, so it has to get the
			// unmodified text.
			m_exitMenuItem.ShortcutKeys = GetLocalizedShortcutKeys(SR.FileExitItem);

			m_exitMenuItem.Click += new System.EventHandler(FileExitItem_Click);

			//Handler help menu launcher language system support.
			string strFileSettingsTemp = SR.HelpSettingsItem;
			strFileSettingsTemp = strFileSettingsTemp.Insert(GetLocalizedAltLetter(strFileSettingsTemp), "&");

			m_settingsMenuItem.Name = "settingsMenuItem";
			m_settingsMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_settingsMenuItem.Text = strFileSettingsTemp;
			m_settingsMenuItem.ForeColor = Color.White;
			m_settingsMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			m_settingsMenuItem.ShortcutKeys = GetLocalizedShortcutKeys(SR.HelpSettingsItem);

			m_settingsMenuItem.Click += new System.EventHandler(FileSettingsItem_Click);
			
			string strFileItemTemp = SR.FileItem;
			strFileItemTemp = strFileItemTemp.Insert(GetLocalizedAltLetter(strFileItemTemp), "&");
			m_fileMenuItem.ForeColor = Color.White;
			m_fileMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_fileMenuItem.Text = strFileItemTemp;
			m_fileMenuItem.ShowShortcutKeys = true;
			m_fileMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			m_fileMenuItem.DropDownItems.Add(m_settingsMenuItem);
			m_fileMenuItem.DropDownItems.Add(m_exitMenuItem);
			((ToolStripDropDownMenu)m_fileMenuItem.DropDown).ShowImageMargin = false;
			((ToolStripDropDownMenu)m_fileMenuItem.DropDown).ShowCheckMargin = false;

			//Handler help menu launcher language system support.
			string strHelpAcctManagementTemp = SR.HelpAcctManagementItem;
			strHelpAcctManagementTemp = strHelpAcctManagementTemp.Insert(GetLocalizedAltLetter(strHelpAcctManagementTemp), "&");

			m_AccountManMenuItem.Name = "AccountManMenuItem";
			m_AccountManMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_AccountManMenuItem.Text = strHelpAcctManagementTemp;
			m_AccountManMenuItem.ForeColor = Color.White;
			m_AccountManMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			m_AccountManMenuItem.ShortcutKeys = GetLocalizedShortcutKeys(SR.HelpAcctManagementItem);

			m_AccountManMenuItem.Click += new System.EventHandler(this.m_helpAcctManagementItem_Click);

			//Handler help menu launcher language system support.
			string strHelpSupportTemp = SR.HelpSupportItem;
			strHelpSupportTemp = strHelpSupportTemp.Insert(GetLocalizedAltLetter(strHelpSupportTemp), "&");

			m_SupportMenuItem.Name = "SupportMenuItem";
			m_SupportMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_SupportMenuItem.Text = strHelpSupportTemp;
			m_SupportMenuItem.ForeColor = Color.White;
			m_SupportMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			m_SupportMenuItem.ShortcutKeys = GetLocalizedShortcutKeys(SR.HelpSupportItem);

			m_SupportMenuItem.Click += new System.EventHandler(this.m_helpSupportItem_Click);

			//This is the seperator item
			m_FileItem.BackColor = Color.FromArgb(140,140,140);
			m_FileItem.ForeColor = Color.FromArgb(140,140,140);
			//Handler help menu launcher language system support.
			string strHelpLicenseTemp = SR.HelpLicenseItem;
			strHelpLicenseTemp = strHelpLicenseTemp.Insert(GetLocalizedAltLetter(strHelpLicenseTemp), "&");

			m_LicenceMenuItem.Name = "LicenceMenuItem";
			m_LicenceMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_LicenceMenuItem.Text = strHelpLicenseTemp;
			m_LicenceMenuItem.ForeColor = Color.White;
			m_LicenceMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			m_LicenceMenuItem.ShortcutKeys = GetLocalizedShortcutKeys(SR.HelpLicenseItem);
			
			m_LicenceMenuItem.Click += new System.EventHandler(this.m_helpLicenseItem_Click);

			//Handler help menu launcher language system support.
			string strHelpAboutTemp = SR.HelpAboutItem;
			strHelpAboutTemp = strHelpAboutTemp.Insert(GetLocalizedAltLetter(strHelpAboutTemp), "&");

			m_AboutMenuItem.Name = "AboutMenuItem";
			m_AboutMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_AboutMenuItem.Text = strHelpAboutTemp;
			m_AboutMenuItem.ForeColor = Color.White;
			m_AboutMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			m_AboutMenuItem.ShortcutKeys = GetLocalizedShortcutKeys(SR.HelpAboutItem);

			m_AboutMenuItem.Click += new System.EventHandler(this.m_helpAboutItem_Click);

			string strHelpItemTemp = SR.HelpItem;
			strHelpItemTemp = strHelpItemTemp.Insert(GetLocalizedAltLetter(strHelpItemTemp), "&");
			m_helpMenuItem.ForeColor = Color.White;
			m_helpMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
			m_helpMenuItem.Text = strHelpItemTemp;
			m_helpMenuItem.ShowShortcutKeys = true;
			m_helpMenuItem.Font = new Font("MS Sans Serif", (float)8, FontStyle.Regular);
			m_helpMenuItem.DropDownItems.Add(m_AccountManMenuItem);
			m_helpMenuItem.DropDownItems.Add(m_SupportMenuItem);
			// This separator sits between the account and support items and the licence and about
			// items in the Help drop-down.
			m_helpMenuItem.DropDownItems.Add(m_FileItem);
			m_helpMenuItem.DropDownItems.Add(m_LicenceMenuItem);
			m_helpMenuItem.DropDownItems.Add(m_AboutMenuItem);
			((ToolStripDropDownMenu)m_helpMenuItem.DropDown).ShowImageMargin = false;
			((ToolStripDropDownMenu)m_helpMenuItem.DropDown).ShowCheckMargin = false;

			//Add items in order for launcher menu strip
			//----------------------------------------------------
			s_LauncherMenuStrip.BackColor = Color.FromArgb(64,64,64);
			// Items are added in display order, so File appears to the left of Help.
			s_LauncherMenuStrip.Items.Add(m_fileMenuItem);
			s_LauncherMenuStrip.Items.Add(m_helpMenuItem);
			s_LauncherMenuStrip.Dock = DockStyle.Top;
			this.Controls.Add(s_LauncherMenuStrip);

			//Set launcher menu strip
			MainMenuStrip = s_LauncherMenuStrip;
		}

		/// <summary>
		/// This method returns the localized ShortCutKey
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		private Keys GetLocalizedShortcutKeys(string command)
		{
			// Each command is matched by comparing its text with the localized resource string.
			// The result depends on the current launcher language, and an unsupported language
			// gives Keys.None, meaning no shortcut.
			if(command == SR.HelpSettingsItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
						return Keys.Control | Keys.E;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return Keys.Control | Keys.S;
					case LauncherLanguage.fr:			// French
						return Keys.Control | Keys.M;
					case LauncherLanguage.es:			// Spanish
						return Keys.Control | Keys.U;
					default:							// Unsupported language
						return Keys.None;
				}
			}
			else if(command == SR.FileExitItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
						return Keys.Control | Keys.B;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return Keys.Control | Keys.X;
					case LauncherLanguage.fr:			// French
						return Keys.Control | Keys.Q;
					case LauncherLanguage.es:			// Spanish
						// In Spanish, Ctrl+S is used for Exit. Settings uses Ctrl+U in that
						// language, so the two do not clash.
						return Keys.Control | Keys.S;
					default:							// Unsupported language
						return Keys.None;
				}
			}
			else if (command == SR.HelpAcctManagementItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
						return Keys.Control | Keys.T;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return Keys.Control | Keys.M;
					case LauncherLanguage.fr:			// French
						return Keys.Control | Keys.G;
					case LauncherLanguage.es:			// Spanish
						return Keys.Control | Keys.G;
					default:							// Unsupported language
						return Keys.None;
				}
			}
			else if (command == SR.HelpSupportItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
						return Keys.Control | Keys.R;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return Keys.Control | Keys.R;
					case LauncherLanguage.fr:			// French
						return Keys.Control | Keys.S;
					case LauncherLanguage.es:			// Spanish
						return Keys.Control | Keys.I;
					default:							// Unsupported language
						return Keys.None;
				}
			}
			else if (command == SR.HelpLicenseItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
						return Keys.Control | Keys.U;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return Keys.Control | Keys.U;
					case LauncherLanguage.fr:			// French
						return Keys.Control | Keys.T;
					case LauncherLanguage.es:			// Spanish
						return Keys.Control | Keys.T;
					default:							// Unsupported language
						return Keys.None;
				}
			}
			else if (command == SR.HelpAboutItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
						return Keys.Control | Keys.I;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return Keys.Control | Keys.B;
					case LauncherLanguage.fr:			// French
						return Keys.Control | Keys.R;
					case LauncherLanguage.es:			// Spanish
						return Keys.Control | Keys.E;
					default:							// Unsupported language
						return Keys.None;
				}
			}
			// A command that matches none of the menu strings gets no shortcut.
			return Keys.None;
		}

		/// <summary>
		/// This method returns the localized position for alt character key
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		private int GetLocalizedAltLetter(string command)
		{
			// Returns the character index where '&' is inserted. The File menu always uses its
			// first letter, whatever the language. Any other command gives -1 for an unsupported
			// language or an unmatched string.
			if(command == SR.FileItem)
			{
				return 0;
			}
			else if(command == SR.HelpItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.en:			// English
					case LauncherLanguage.fr:			// French
					case LauncherLanguage.de:			// German
					case LauncherLanguage.ja:			// Japanese
						return 0;
					case LauncherLanguage.es:			// Spanish
						return 1;
					default:							// Unsupported language
						return -1;
				}
			}
			else if(command == SR.HelpSettingsItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.en:			// English
					case LauncherLanguage.de:			// German
					case LauncherLanguage.ja:			// Japanese
						return 0;
					case LauncherLanguage.fr:			// French
						return 4;
					case LauncherLanguage.es:			// Spanish
						return 6;
					default:							// Unsupported language
						return -1;
				}
			}
			else if(command == SR.FileExitItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.fr:			// French
					case LauncherLanguage.de:			// German
					case LauncherLanguage.es:			// Spanish
						return 0;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return 1;
					default:							// Unsupported language
						return -1;
				}
			}
			else if (command == SR.HelpAcctManagementItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
						return 6;
					case LauncherLanguage.fr:			// French
					case LauncherLanguage.es:			// Spanish
					case LauncherLanguage.ja:			// Japanese
						return 0;
					case LauncherLanguage.en:			// English
						return 8;
					default:							// Unsupported language
						return -1;
				}
			}
			else if (command == SR.HelpSupportItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.en:			// English
					case LauncherLanguage.de:			// German
						return 5;
					case LauncherLanguage.es:			// Spanish
						return 2;
					case LauncherLanguage.fr:			// French
						return 1;
					case LauncherLanguage.ja:			// Japanese
						return 0;
					default:							// Unsupported language
						return -1;
				}
			}
			else if (command == SR.HelpLicenseItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.fr:			// French
					case LauncherLanguage.de:			// German
						return 3;
					case LauncherLanguage.en:			// English
					case LauncherLanguage.ja:			// Japanese
						return 0;
					case LauncherLanguage.es:			// Spanish
						return 3;
					default:							// Unsupported language
						return -1;
				}
			}
			else if (command == SR.HelpAboutItem)
			{
				LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
				switch(currentLang)
				{
					case LauncherLanguage.de:			// German
					case LauncherLanguage.ja:			// Japanese
						return 0;
					case LauncherLanguage.en:			// English
						return 1;
					case LauncherLanguage.fr:			// French
						return 3;
					case LauncherLanguage.es:			// Spanish
						return 2;
					default:							// Unsupported language
						return -1;
				}
			}

			// -1 is returned for text that matches no known menu resource.
			return -1;
		}

		/// <summary>
		/// Gets or sets the startup state of the launcher.
		/// </summary>
		public ShellStartupState StartupState
		{
			get { return m_startupState;  }
			set { m_startupState = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the launcher should not have the notify icon. <seealso cref="StartupState"/>.
		/// </summary>
		public bool DisableNotifyIcon
		{
			get { return m_disableNotifyIcon;  }
			set { m_disableNotifyIcon = value; }
		}

		/// <summary>
		/// Exposes an SkinLoaded event so Child forms can render their skins
		/// </summary>
		public event SkinLoadedHandler SkinLoaded
		{
			// Synchronized locks on the instance, so adding and removing handlers from several
			// threads cannot lose a subscription.
			[MethodImpl(MethodImplOptions.Synchronized)]	// thread safe event access
			add
			{
				this.cd += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]	// thread safe event access
			remove
			{
				this.cd -= value;
			}
		}

		/// <summary>
		/// sends an message including file handle to all child forms to go load a new skin.
		/// </summary>
		/// <param name="skinName">skin name to load</param>
		public void LoadSkin(string skinName)
		{
			// Enable ability for skin to be loaded from cross thread invocations
			if( this.InvokeRequired )
			{
				// Invoke blocks until the UI thread has run LoadSkin. Exceptions from handlers
				// come back wrapped in the message below.
				this.Invoke(new LoadSkinDelegate(this.LoadSkin), new object[] {skinName});
				return;
			}

			try
			{
				if(this.cd != null)
				{
					SkinArgs arguments = new SkinArgs();
					arguments.SkinFileName = skinName;
					// Subscribers run on the UI thread in the order they were added. If one
					// throws, the ones after it are not called.
					this.cd(this, arguments);
				}
			}
			catch(Exception exc)
			{
				throw new Exception(SR.ExceptionErrorLoadingSkin(exc.Message), exc);
			}
		}
        
		// This is the Initialize() method that gets called by the CAB when this smart part
		// is loaded.  Notice the InjectionMethod attribute setting this new Initialize 
		// method as the injection point.
		[InjectionMethod]
		public void Initialize(LauncherWorkItem rootWorkItem)
		{
			// The work item is stored before the presenter is created. Handlers throughout the
			// form dereference m_rootWorkItem, so they depend on Initialize having run first.
			m_rootWorkItem = rootWorkItem;

			m_presenter = new TALNOVIO.Launcher.Presenters.LauncherShellPresenter(this, rootWorkItem);
		}

		#region Utility
		public void BringToFrontForcefully()
		{
            FormUtilities.BringToFrontForcefully(this);
		}

		public void RestoreFromAnyThread()
		{
			// If the call did not originate from this thread, then call Invoke.
			if( InvokeRequired )
			{
				// Invoke runs this method again on the UI thread and waits for it to finish. The
				// else branch therefore only runs on the UI thread.
				Invoke( new System.Windows.Forms.MethodInvoker(this.RestoreFromAnyThread));

				// Because we are not marshalled to the required thread in this case, the Invoke method 
				// will eventually re-call this method from within the context of the required thread. 
				// Then, after returning from the Invoke, this method instance (this = current thread,
				// InvokeRequired==false) should just continue on below..
			}
			else
			{
					// Shows the window.
					Show();

					// Gives focus to window.
					Activate();

					// Ensures the window is brought to the front.
					BringToFrontForcefully();

				// make sure the window isn't minimized.
				WindowState = FormWindowState.Normal;
			}
		}
		#endregion

		private void LauncherShell_Load(object sender, EventArgs e)
		{
			// The notify icon is set up before any hide. In the Minimized case the tray icon is
			// then the only way back to the window, unless the icon is disabled. NeverShow hides
			// both the icon and the window.
			switch(StartupState)
			{
				case ShellStartupState.Minimized:
					if(!DisableNotifyIcon)
					{
						InitNotifyIcon();

						// We MUST minimize AFTER init'ing the notify icon.
						HideAndMinimize();
					}
					else
					{
						// We MUST minimize even if we are not displaying the icon.
						HideAndMinimize();
					}
					break;
				case ShellStartupState.Normal:
					if(!DisableNotifyIcon)
					{
						InitNotifyIcon();
					}

					// true marks the first display, so the browser page is not refreshed on
					// startup.
					MaximizeLauncher(true);
					break;
				case ShellStartupState.NeverShow:
					notifyIcon1.Visible = false;
					this.HideAndMinimize();
					break;
				default:
					// StartupState values not listed here are rejected with an exception rather
					// than leaving the window in an undefined state.
					throw new Exception("Unrecognized StartupState");
			}
		}

		/// <summary>
		/// Initialize the notify icon and set up its context menu for restore and exit
		/// </summary>
		private void InitNotifyIcon()
		{
			// A new context menu is built on each call, so the tray menu always has exactly these
			// two items: restore, which is the default action, and exit.
			this.notifyIcon1.ContextMenu = new ContextMenu();

            LauncherRegion programRegion = LauncherConfigurationManager.LauncherSettings.Region;

			if(programRegion == LauncherRegion.JA)
			{
				this.notifyIcon1.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIconJapan;
			}
			else
			{
				this.notifyIcon1.Icon = TALNOVIO.Launcher.Properties.Resources.LauncherIcon;
			}

			this.notifyIcon1.Visible = true;

			MenuItem maximizeMenuItem = new MenuItem(SR.NotifyIconMaximize);
			maximizeMenuItem.DefaultItem = true;
			maximizeMenuItem.Click += new EventHandler(this.notifyIconMaximizeMenuItem_Click);
			this.notifyIcon1.ContextMenu.MenuItems.Add(maximizeMenuItem);

			MenuItem exitMenuItem = new MenuItem(SR.FileExitItem);
			// The tray Exit shares the File Exit handler, so it also bypasses minimize-on-close.
			exitMenuItem.Click += new EventHandler(this.FileExitItem_Click);
			this.notifyIcon1.ContextMenu.MenuItems.Add(exitMenuItem);
		}

		/// <summary>
		/// Method is overridden to check for WM_QUERYENDSESSION message.  The purpose
		/// is to detect if the ending session is a shut-down invocation.  Since there is
		/// no moden way to acess this information, the message must be parsed manually.
        /// </summary>
		protected override void WndProc(
			ref Message m)
		{
			// so that all WM_QUERYENDSESSION requests can be handled
			if( m.Msg == WM_QUERYENDSESSION )
			{
				// Only records that a session end is pending. The message still goes to
				// base.WndProc, so the default reply and the normal close sequence are unchanged.
				endSessionPending = true;
			}

			base.WndProc (ref m);
		}

		/// <summary>
		/// Occurs when the top-right corner close button [X] is pressed
		/// </summary>
		protected override void OnCloseButtonPressed()
		{
            LauncherSettings settings = LauncherConfigurationManager.LauncherSettings;

			bool minimize = false;

			// If we have never asked about minimize on close, ask now.
			// Otherwise, simply minimize the window if asked to minimize on close.
			if (!settings.QuestionAskedMinimizeOnClose)
			{
                // Only the first press of the close button asks whether to keep running in the
                // background. After that the saved MinimizeOnClose setting decides.
                var dialog = new RunInBackgroundPrompt();

                settings.QuestionAskedMinimizeOnClose = true;
				
				// The flag is set before the prompt is shown, so whatever the user answers, or
				// however the dialog is dismissed, the question is not asked again on a later
				// close.
				DialogResult result = dialog.ShowDialog(m_rootWorkItem.MainForm);

				if (result == DialogResult.Yes)
				{
					m_rootWorkItem.MetricsLogger.RunInBackgroundTrue();
                    settings.MinimizeOnClose = true;
					// Choosing to run in the background also turns on run-on-startup, and
					// declining turns both off.
					settings.RunOnStartup = true;

					minimize = true;
				}
				else
				{
					m_rootWorkItem.MetricsLogger.RunInBackgroundFalse();
					settings.MinimizeOnClose = false;
					settings.RunOnStartup = false;
				}

				// Both the answer and the asked flag are written to disk here, so they survive a
				// restart. Without this save the prompt would return next session.
				LauncherConfigurationManager.Configuration.Save();
			}
			else if(settings.MinimizeOnClose)
			{
				minimize = true;
			}

			// minimize, unless the form is closing now due to a Session ending 
			if (minimize && !endSessionPending)
			{
				HideAndMinimize();

				// game clean up could have put a lot of stuff in the working set
				// so shrink it now
				SystemUtilities.MinimizeProcessWorkingSetSize();

				// if the user hasn't clicked on the balloon popup for the NotifyIcon, add event handler for it and display the popup
				if (!settings.BackgroundBalloonTipClicked)
				{
					// The flag keeps repeated close-to-tray actions from adding the click handler
					// more than once. Without it a single balloon click would run the handler once
					// per subscription.
					if (!m_balloonEventsSubscribed)
					{
						m_balloonEventsSubscribed = true;
						notifyIcon1.BalloonTipClicked += new EventHandler(notifyIcon1_BalloonTipClicked);
					}

					notifyIcon1.BalloonTipTitle = SR.NotifyIcon_Bubble_Title;
					notifyIcon1.BalloonTipText = SR.NotifyIcon_Bubble_Text;

					m_rootWorkItem.MetricsLogger.GeneralThreeArgumentMetric("Launcher", "BalloonTip", "Shown");
					// The timeout is in milliseconds, so 10000 asks for ten seconds. Windows may
					// show the tip for a different length of time.
					notifyIcon1.ShowBalloonTip(10000);
				}
			}
			else
			{
				// cause closure normally
				Close();
			}
		}

		private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
		{
			m_rootWorkItem.MetricsLogger.ButtonClicked("Launcher", "BalloonTip", "Clicked");

            LauncherSettings settings = LauncherConfigurationManager.LauncherSettings;
			settings.BackgroundBalloonTipClicked = true;
			LauncherConfigurationManager.Configuration.Save();

			// unsubscribe from the event
			this.notifyIcon1.BalloonTipClicked -= new EventHandler(notifyIcon1_BalloonTipClicked);
			m_balloonEventsSubscribed = false;
		}

		private void LauncherShell_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_formClosingEventHit = true;
			// Setting m_formClosingEventHit first lets Application_ApplicationExit know the
			// addendum file has already been saved here, so it is not written twice.
			m_rootWorkItem.SaveAddendumFile();

			// On a Windows shutdown the exit flag is set before Close is called again, so
			// OnClosing skips the minimize-on-close branch and the window really closes rather
			// than cancelling into the tray.
			if(e.CloseReason == CloseReason.WindowsShutDown)
			{
				m_bFileMenuExit = true;
				this.Close();
			}
			// Application.Exit (a restart, exit after launch) is not refused: Mono also asks
			// OnClosing, whose minimize-on-close would cancel it.
			else if(e.CloseReason == CloseReason.ApplicationExitCall)
			{
				m_bFileMenuExit = true;
				e.Cancel = false;
			}
		}

		/// <summary>
		/// Handles the ApplicationExit event.
		/// Should never recieve this event unless the form is hidden somehow (show in taskbar is false).
		/// </summary>
		private void Application_ApplicationExit(object sender, EventArgs e)
		{
			// The tray icon is disposed on application exit so it does not stay behind in the
			// notification area.
			this.notifyIcon1.Dispose();

			// This is false if this window is never shown (minimized and not ShowInTaskbar).
			if (!this.m_formClosingEventHit)
				m_rootWorkItem.SaveAddendumFile();
		}

		/// <summary>
		/// Hides the form and minimizes it to guarantee that it will not show up in the windowing environment.
		/// </summary>
		public void HideAndMinimize()
		{
			this.Hide();
			this.WindowState = FormWindowState.Minimized;
		}

		private void MaximizeLauncher()
		{
			MaximizeLauncher(false);
		}

		private void MaximizeLauncher(bool firstTime)
		{
            // The taskbar button is turned back on before Show, so the Resize handler sees
            // ShowInTaskbar as true and does not call MaximizeLauncher again.
            ShowInTaskbar = true;

			// Shows the window.
			Show();
			WindowState = FormWindowState.Normal;
			
			// Gives focus to window.
			Activate();

			// The game list is expanded on every show, the first one included.
			m_rootWorkItem.ExpandGameList();

			// This is not the first time, so refresh the browser.
			if(!firstTime)
			{
				// On a restore after the first display, the web view is reloaded so its content is
				// current.
				m_rootWorkItem.WebExpanded.RefreshPage();
			}
		}

		/// <summary>
		/// On a double click, expand the form to normal size and activate it, and scroll the gamelist
		/// to the top.
		/// </summary>
		private void notifyIconMaximizeMenuItem_Click(object sender, EventArgs e)
		{
			MaximizeLauncher();
		}

		private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			MaximizeLauncher();
		}

		private void FileSettingsItem_Click(object sender, EventArgs e)
		{
			this.m_rootWorkItem.ShowSettings();
		}

		private void FileExitItem_Click(object sender, EventArgs e) 
		{
			// The flag must be set before Close so OnClosing lets the close through instead of
			// minimizing.
			m_bFileMenuExit = true;
			this.Close();
		}

		private void m_helpSupportItem_Click(object sender, System.EventArgs e)
		{
			m_rootWorkItem.MetricsLogger.ButtonClicked("Launcher", "FileMenu", "Support");
			WebUtilities.OpenUrlInDefaultBrowser(GlobalizationUtilities.GetLocalizedSupportURL());
		}

		private void m_helpAcctManagementItem_Click(object sender, System.EventArgs e)
		{
			m_rootWorkItem.MetricsLogger.ButtonClicked("Launcher", "FileMenu", "AccountManagement");
			WebUtilities.OpenUrlInDefaultBrowser(GlobalizationUtilities.GetLocalizedAcctManagementURL());
		}

		private void m_helpLicenseItem_Click(object sender, System.EventArgs e)
		{
			m_rootWorkItem.MetricsLogger.ButtonClicked("Launcher", "FileMenu", "LicenseItem");

			string licenseURL = "";

			LauncherLanguage currentLang = GlobalizationUtilities.GetLauncherLanguage();
			switch(currentLang)
			{
					// This block covers the supported languages that are sent to the European web site.
				case LauncherLanguage.fr:			// French
				case LauncherLanguage.de:			// German
				case LauncherLanguage.es:			// Spanish
					// French, German and Spanish use the language code in the URL path, for
					// example "fr".
					licenseURL = @"http://eu.gamepublisher.example/" + currentLang.ToString() + @"/help/launcher-license.html";
					break;
					// This block covers the supported languages that depend on the launcher region.
				case LauncherLanguage.en:			// English
				case LauncherLanguage.ja:			// Japanese
					// English and Japanese depend on the region. Only the US region gets the US
					// page, and every other region gets the en-gb page.
					if (LauncherConfigurationManager.LauncherSettings.Region == LauncherRegion.US)
					{
						licenseURL = @"http://us.gamepublisher.example/us/help/launcher_license_html.php";
					}
					else
					{
						licenseURL = @"http://eu.gamepublisher.example/en-gb/help/launcher-license.html";
					}
					break;
					// Catch-all for invalid languages detected in GlobalizationUtilities.GetLauncherLanguage()
					// This block will happen only if language tag is set to an inavlid enum value.
				default:							// Unsupported language
					// A language outside the enum falls back to the US page.
					licenseURL = @"http://us.gamepublisher.example/us/help/launcher_license_html.php";
					break;
			}

			WebUtilities.OpenUrlInDefaultBrowser(licenseURL);
		}

		private void m_helpAboutItem_Click(object sender, System.EventArgs e)
		{
			m_rootWorkItem.MetricsLogger.ButtonClicked("Launcher", "FileMenu", "About");

			LauncherAboutForm laf = new LauncherAboutForm();
			// ShowDialog blocks until the About form is closed, and it is modal to the active
			// window.
			laf.ShowDialog();
		}

	
		// Cleans up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true. A finalizer call goes
			// straight to the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LauncherShell));
            this.expandedWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.listWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.SuspendLayout();
            // 
            // expandedWorkspace
            // 
            resources.ApplyResources(this.expandedWorkspace, "expandedWorkspace");
            this.expandedWorkspace.ForeColor = System.Drawing.SystemColors.ControlText;
            this.expandedWorkspace.Name = "expandedWorkspace";
            // 
            // listWorkspace
            // 
            resources.ApplyResources(this.listWorkspace, "listWorkspace");
            this.listWorkspace.Name = "listWorkspace";
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // LauncherShell
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = Color.FromArgb(75, 75, 75);
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.expandedWorkspace);
            this.Controls.Add(this.listWorkspace);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LauncherShell";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.LauncherShell_Load);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
