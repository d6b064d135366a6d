/*
 * Shows the launcher options on three tabs and copies them between the controls and the launcher
 * configuration objects. LoadItems fetches the settings, auto-update and language sections into
 * fields and fills every control from them. It then sets m_initialized, so the auto-update radio
 * handler does no BITS check while loading. The OK button runs CommitSettings, which writes the
 * controls back into those objects and saves both configuration files, then publishes
 * LauncherSettingsChanged saying whether region or language changed. Each time the control becomes
 * visible it refills the controls from the in-memory objects, which drops unsaved edits; LoadItems
 * must therefore run before the view is first shown.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using TALNOVIO.Downloaders;
using TALNOVIO.Launcher.Presenters;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Settings;
using static TALNOVIO.Launcher.Constants;
using TALNOVIO.Logging;
using TALNOVIO.CABUtilities;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Runtime.InteropServices;
using TALNOVIO.Launcher.CustomControls;
using System.Resources;
using TALNOVIO.Launcher.Properties;

#endregion

namespace TALNOVIO.Launcher.SmartParts
{
	/// <summary>
	/// LauncherSettingsView for configuring launcher options.
	/// </summary>
	[SmartPart()]
	public class LauncherSettingsView : UserControl, ISmartPartInfoProvider
	{
		#region Member Variables

		/// <summary>
		/// Native check for installed Japanese support, called only from InitializeLanguageComboBox
		/// inside a try/catch.
		/// </summary>
		[DllImport("LangAnalyzer.dll")]
		public static extern Boolean IsJapaneseInstalled();

		private LauncherSettingsPresenter m_presenter;
		/// <summary>
		/// Stays false until LoadItems finishes; the radio-button handler skips its BITS check
		/// while it is false.
		/// </summary>
		private bool m_initialized;
		/// <summary>
		/// Once set, the BITS warning is not shown again for the life of this view.
		/// </summary>
		private bool m_warnedAboutBITS;
		/// <summary>
		/// Set to true by the region and language commit methods when a value actually changes; no
		/// shown code sets it back to false.
		/// </summary>
		private bool m_restartRecommended;

		/// <summary>
		/// Fires when the launcher settings change.
		/// </summary>
		[EventPublication( "LauncherSettingsChanged", PublicationScope.Global )]
		public event EventHandler<LauncherSettingsChangedEventArgs> LauncherSettingsChanged;

		/// <summary>
		/// These three fields are assigned in LoadItems; m_languageSettings comes from an 'as' cast
		/// and may be null, which LoadLanguage checks for.
		/// </summary>
		protected LauncherSettings m_launcherSettings;
		protected AutoUpdateSection m_autoUpdateSettings;
		protected LanguageSection m_languageSettings;
		private IContainer components;

		#endregion

		#region Public Methods

		/// <summary>
		/// Creates a new LauncherSettingsView for design-time support.
		/// </summary>
		public LauncherSettingsView()
		{
			InitializeComponent();

			// This constructor exists for the designer; at run time it builds the controls and
			// then throws, so the container must use the injected constructor.
			if (!this.DesignMode)	// Hack alert...
			{
				throw new InvalidOperationException(
					"This constructor is for design-time only.  Use the constructor that takes a WorkItem instead." );
			}
		}

		/// <summary>
		/// Creates a new LauncherSettingsView.
		/// </summary>
		/// <param name="rootWorkItem">WorkItem to which the presenter
		/// should attach.</param>
		[InjectionConstructor]
		public LauncherSettingsView( LauncherWorkItem rootWorkItem )
		{
			InitializeComponent();

			// Opens on the first tab, overriding the designer's selection of the advanced page.
			m_tabControl.SelectedIndex = 0;

			// Both combo boxes are filled here so that LoadItems can later select entries by
			// index.
			InitializeRegionComboBox();
			InitializeLanguageComboBox();
			//Initialize skin
			BackColor = ColorConstants.Background;
			ForeColor = ColorConstants.Foreground;

			m_OkButton.setButtonSkinImage(Properties.Resources.ButtonImage);
			m_OkButton.ForeColor = System.Drawing.Color.White;

			m_CancelButton.setButtonSkinImage(Properties.Resources.ButtonImage);
			m_CancelButton.ForeColor = System.Drawing.Color.White;

			// The presenter is created last, after every control is built and skinned.
			m_presenter = new LauncherSettingsPresenter( this, rootWorkItem );
		}

		/// <summary>
		/// Initializes items insde a Region ComboBox.
		/// </summary>
		private void InitializeRegionComboBox()
		{
			//load available region type
			Array regions = Enum.GetValues( typeof( LauncherRegion ) );

			// Adds text only for EU and US, in enum declaration order; LoadRegion and
			// CommitRegionSettings expect US at index 0 and EU at index 1, and they touch index 2
			// only when more than two items exist.
			for( int x = 0; x < regions.Length; x++ )
			{
				if( (LauncherRegion)regions.GetValue( x ) == LauncherRegion.EU )
				{
					m_regionComboBox.Items.Add( SR.LauncherSettingsRegionEUText );
				}
				else if( (LauncherRegion)regions.GetValue( x ) == LauncherRegion.US )
				{
					m_regionComboBox.Items.Add( SR.LauncherSettingsRegionUSText );
				}
			}
		}

		/// <summary>
		/// Initializes items in a Language ComboBox.
		/// </summary>
		private void InitializeLanguageComboBox()
		{
			string currentItem = null;

			Array languages = Enum.GetValues( typeof( LauncherLanguage ) );

			for( int i = 0; i < languages.Length; i++ )
			{
				// The loop index itself is cast to LauncherLanguage, so the enum values are taken
				// to run 0, 1, 2 and so on, with 4 the value checked for Japanese below.
				currentItem = GlobalizationUtilities.GetLauncherLanguageDisplayString( (LauncherLanguage)i );

				// Since LangAnalyzer is really hacked together, isolate it from the rest of the process, wrapping the call in
				// try/catch( Exception )
				if (i == 4)
				{
					//if japan is not installed skip japanese language
					try
					{
						// A false result skips this entry; an exception from the native call is
						// swallowed and the entry is added anyway.
						if(!IsJapaneseInstalled())
							continue;
					}
					catch
					{
					}
					
				}

				m_languageComboBox.Items.Add( currentItem );
			}
		}

		/// <summary>
		/// Loads values from launcher config file
		/// </summary>
		public void LoadItems()
		{
			// Reads the live settings objects; the Commit methods later write into these same
			// instances before saving.
			m_launcherSettings = LauncherConfigurationManager.LauncherSettings;

			m_autoUpdateSettings = (AutoUpdateSection)
				LauncherConfigurationManager.GetSection( "settings/AutoUpdate" );

			m_languageSettings = LauncherConfigurationManager.MainConfigurationFile.GetSection( 
				"settings/Language" ) as LanguageSection;

			// Region, language and auto-update are loaded while m_initialized is still false, so
			// setting the radio buttons raises no BITS warning.
			LoadRegion();
			LoadLanguage();
			LoadAutoUpdate();

			m_minimizeOnClose.Checked = m_launcherSettings.MinimizeOnClose;
			m_runOnStartup.Checked = m_launcherSettings.RunOnStartup;
			m_promptForMultipleInstances.Checked = m_launcherSettings.PromptForMultipleInstances;
			m_allowMetricsCheckbox.Checked = m_launcherSettings.AllowMetrics;

			// The enum value is used directly as the index into the three designer items, so
			// AfterLaunchBehavior values must be 0 to 2.
			m_afterLaunchComboBox.SelectedIndex = (int)m_launcherSettings.AfterLaunchBehavior;

			// Auto-update settings are kept in seconds in launcherconfiguration.xml, but displayed minutes in ui
			if ( m_launcherSettings.UserInactivitySeconds < 60 )
			{
				// Values under one minute cannot be shown in whole minutes, so the box shows 1 and
				// is disabled. For example, 30 seconds shows 1, disabled.
				m_updateAfterIdleTime.Value = 1;
				m_updateAfterIdleTime.Enabled = false;
			}
			else
			{
				// Integer division truncates: 150 seconds shows 2 minutes.
				m_updateAfterIdleTime.Value = m_launcherSettings.UserInactivitySeconds / 60;
			}

			// Auto-update CPU threshold settings.
			m_autoApplyCPUThreshold.Value = m_autoUpdateSettings.AutoApplyProcessorUsageThreshold;

			// Set last so that only user changes from now on trigger the BITS check.
			m_initialized = true;
		}

		/// <summary>
		/// Loads Regions values from main config file
		/// </summary>
		public void LoadRegion()
		{
			if( m_launcherSettings.Region == LauncherRegion.EU )
			{
				// If the stored region matches no branch, the current selection is left as it is.
				m_regionComboBox.SelectedItem = m_regionComboBox.Items[1];
			}
			else if( m_launcherSettings.Region == LauncherRegion.US )
			{
				m_regionComboBox.SelectedItem = m_regionComboBox.Items[0];
			}
			else if( m_launcherSettings.Region == LauncherRegion.JA && m_regionComboBox.Items.Count > 2 )
			{
				m_regionComboBox.SelectedItem = m_regionComboBox.Items[2];
			}
		}

		/// <summary>
		/// Loads Language values from main config file
		/// </summary>
		public void LoadLanguage()
		{
			//if a language override isn't specified in LauncherConfiguration.xml
			//then m_languageComboBox defaults to SR.resx (en-us); ergo the ELSE statement uses
			//CurrentUICulture to perform the same action.  In either case, the language is
			//initialized in the combo box even if the .config file is empty.
			if( m_languageSettings != null && !string.IsNullOrEmpty( m_languageSettings.UICultureOverride ) )
			{
				// CreateSpecificCulture turns a neutral name into a specific culture (for example
				// "fr" becomes fr-FR) and throws on an unknown name; the mapped enum value becomes
				// the combo index.
				CultureInfo culture = CultureInfo.CreateSpecificCulture( m_languageSettings.UICultureOverride );
				LauncherLanguage lang = GlobalizationUtilities.GetLauncherLanguage( culture );

				m_languageComboBox.SelectedIndex = (int)lang;
			}
			else
			{
				CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
				LauncherLanguage lang = GlobalizationUtilities.GetLauncherLanguage( culture );

				m_languageComboBox.SelectedIndex = (int)lang;
			}
		}

		/// <summary>
		/// Loads AutoUpdate values from main config file
		/// </summary>
		public void LoadAutoUpdate()
		{
			// Both flags set selects full auto; download-only selects the middle option; any other
			// mix, including apply without download, selects manual.
			if( m_autoUpdateSettings.AutoApplyUpdates &&
				m_autoUpdateSettings.AutoDownloadUpdates )
			{
				m_autoDownAndApply.Checked = true;
			}
			else if( m_autoUpdateSettings.AutoDownloadUpdates &&
				m_autoUpdateSettings.AutoApplyUpdates == false )
			{
				m_autoDownManualApply.Checked = true;
			}
			else
			{
				m_manualDownAndApply.Checked = true;
			}

			m_showUpdateNotifications.Checked = m_autoUpdateSettings.ShowUpdateNotifications;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Save UI control values to main config file
		/// </summary>
		protected void CommitSettings()
		{
			// All values are copied into the objects first, and both files are saved only at the
			// end.
			CommitAutoUpdateSettings();
			CommitLanguageSettings();
			CommitRegionSettings();

			m_launcherSettings.MinimizeOnClose = m_minimizeOnClose.Checked;
			m_launcherSettings.RunOnStartup = m_runOnStartup.Checked;
			m_launcherSettings.PromptForMultipleInstances = m_promptForMultipleInstances.Checked;
			m_launcherSettings.AllowMetrics = m_allowMetricsCheckbox.Checked;

			m_launcherSettings.AfterLaunchBehavior =
				(AfterLaunchBehavior) m_afterLaunchComboBox.SelectedIndex;

			// While the box is disabled (stored value under 60 seconds, or full auto not chosen)
			// the stored seconds stay unchanged. Example: 5 minutes is stored as 300.
			if ( m_updateAfterIdleTime.Enabled )
			{
				// Store in seconds
				m_launcherSettings.UserInactivitySeconds = (UInt32)m_updateAfterIdleTime.Value * 60;
			}

			// Two saves are needed: the language section was read from MainConfigurationFile, and
			// the other sections from the configuration manager.
			LauncherConfigurationManager.Configuration.Save();
			LauncherConfigurationManager.MainConfigurationFile.Save();
		}

		/// <summary>
		/// Uplink UI control from CommitSettings()
		/// </summary>
		private void CommitRegionSettings()
		{
			// SelectedItem is an object, so == compares references against the same string
			// instances added by InitializeRegionComboBox. The region is written, and a restart
			// flagged, only when it differs from the stored one.
			if( m_regionComboBox.SelectedItem == m_regionComboBox.Items[1] )
			{
				if( m_launcherSettings.Region != LauncherRegion.EU )
				{
					m_launcherSettings.Region = LauncherRegion.EU;
					m_restartRecommended = true;
				}
			}
			else if( m_regionComboBox.SelectedItem == m_regionComboBox.Items[0] )
			{
				if( m_launcherSettings.Region != LauncherRegion.US )
				{
					m_launcherSettings.Region = LauncherRegion.US;
					m_restartRecommended = true;
				}
			}
			else if( m_regionComboBox.Items.Count > 2 && m_regionComboBox.SelectedItem == m_regionComboBox.Items[2] )
			{
				if( m_launcherSettings.Region != LauncherRegion.JA )
				{
					m_launcherSettings.Region = LauncherRegion.JA;
					m_restartRecommended = true;
				}
			}
		}

		/// <summary>
		/// Uplink UI control from CommitSettings()
		/// </summary>
		public void CommitLanguageSettings()
		{
			// The enum member name is passed to CreateSpecificCulture and is also what gets stored
			// as the override, so each member name must be a valid culture name.
			LauncherLanguage currentItem = (LauncherLanguage)m_languageComboBox.SelectedIndex;
			string selectedCulture = CultureInfo.CreateSpecificCulture( currentItem.ToString() ).TwoLetterISOLanguageName;

			//if a language override isn't specified in LauncherConfiguration.xml
			//then m_languageComboBox defaults to SR.resx (en-us); ergo the ELSE statement uses
			//CurrentUICulture to perform the same action.  In either case, the language is
			//initialized in the combo box even if the .config file is empty.
			if( !string.IsNullOrEmpty( m_languageSettings.UICultureOverride ) )
			{
				// Only two-letter language codes are compared, so en-US against en-GB counts as no
				// change and nothing is rewritten.
				string systemCulture = CultureInfo.CreateSpecificCulture( m_languageSettings.UICultureOverride ).TwoLetterISOLanguageName;

				if( !selectedCulture.Equals( systemCulture ) )
				{
					m_languageSettings.UICultureOverride = currentItem.ToString();
					m_restartRecommended = true;
				}
			}
			else
			{
				// With no override stored, the selection is compared with the language mapped from
				// the current UI culture, the same source LoadLanguage used.
				CultureInfo systemCulture = Thread.CurrentThread.CurrentUICulture;
				LauncherLanguage lang = GlobalizationUtilities.GetLauncherLanguage( systemCulture );

				if( currentItem != lang )
				{
					m_languageSettings.UICultureOverride = currentItem.ToString();
					m_restartRecommended = true;
				}
			}
		}

		/// <summary>
		/// Uplink UI control from CommitSettings()
		/// </summary>
		public void CommitAutoUpdateSettings()
		{
			// The inverse of LoadAutoUpdate: each radio button maps to one pair of download and
			// apply flags.
			if( m_autoDownAndApply.Checked )
			{
				m_autoUpdateSettings.AutoApplyUpdates = true;
				m_autoUpdateSettings.AutoDownloadUpdates = true;
			}
			else if( m_autoDownManualApply.Checked )
			{
				m_autoUpdateSettings.AutoApplyUpdates = false;
				m_autoUpdateSettings.AutoDownloadUpdates = true;
			}
			else
			{
				m_autoUpdateSettings.AutoApplyUpdates = false;
				m_autoUpdateSettings.AutoDownloadUpdates = false;
			}

			m_autoUpdateSettings.ShowUpdateNotifications = m_showUpdateNotifications.Checked;

			// Auto-update CPU threshold settings.
			m_autoUpdateSettings.AutoApplyProcessorUsageThreshold = (UInt32)m_autoApplyCPUThreshold.Value;
		}

		/// <summary>
		/// Loads UI controls with values from main config file
		/// </summary>
		protected void RefreshSettings()
		{
			// Repeats the assignments in LoadItems but reads the objects already in memory rather
			// than fetching the sections again. Because m_initialized is now true, a radio button
			// that changes here runs the BITS check.
			m_minimizeOnClose.Checked = m_launcherSettings.MinimizeOnClose;
			m_runOnStartup.Checked = m_launcherSettings.RunOnStartup;
			m_promptForMultipleInstances.Checked = m_launcherSettings.PromptForMultipleInstances;
			m_allowMetricsCheckbox.Checked = m_launcherSettings.AllowMetrics;

			m_afterLaunchComboBox.SelectedIndex = (int)m_launcherSettings.AfterLaunchBehavior;

			// Auto-update settings are kept in seconds in launcherconfiguration.xml, but displayed minutes in ui
			if ( m_launcherSettings.UserInactivitySeconds < 60 )
			{
				m_updateAfterIdleTime.Value = 1;
				m_updateAfterIdleTime.Enabled = false;
			}
			else
			{
				m_updateAfterIdleTime.Value = m_launcherSettings.UserInactivitySeconds / 60;
			}

			// Auto-update CPU threshold settings.
			m_autoApplyCPUThreshold.Value = m_autoUpdateSettings.AutoApplyProcessorUsageThreshold;

			LoadRegion();
			LoadAutoUpdate();
			LoadLanguage();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// FindForm returns the hosting window; DialogResult is set before saving, and the event is
		/// raised only after both files are saved.
		/// </summary>
		private void m_OkButton_Click( object sender, EventArgs e )
		{
			Form container = FindForm();
			container.DialogResult = DialogResult.OK;

			CommitSettings();

			// Raised only when there are subscribers; the args carry whether region or language
			// changed during any commit so far.
			if( LauncherSettingsChanged != null )
			{
				LauncherSettingsChanged( this, new LauncherSettingsChangedEventArgs( m_restartRecommended ) );
			}

			container.Hide();
		}

		/// <summary>
		/// Nothing was written to the settings objects, and the next VisibleChanged refills the
		/// controls from them, discarding the edits.
		/// </summary>
		private void m_CancelButton_Click( object sender, EventArgs e )
		{
			Form container = FindForm();
			container.DialogResult = DialogResult.Cancel;
			container.Hide();
		}

		/// <summary>
		/// Wired to all three radio buttons, so one switch raises it twice, once for the button
		/// being cleared and once for the button being checked.
		/// </summary>
		private void m_autoUpdate_CheckedChanged( object sender, EventArgs e )
		{
			// If the user has selected to auto-update(download or apply), check if BITS/Q is
			// functioning properly.  Warn the user if it is not functioning.
			if ( m_initialized
				 && !m_warnedAboutBITS
				 && (m_autoDownAndApply.Checked || m_autoDownManualApply.Checked ) )
			{
				string warning = null;

				// If BITS version is < 2.5, warn the user
				if ( BITSVersionHelper.HighestSupportedBITSVersion < BITSVersion.Version2_5 )
				{
					if ( BITSVersionHelper.HighestSupportedBITSVersion == BITSVersion.Disabled )
					{
						warning = SR.WarningBITSDisabled;
					}
					else
					{
						warning = SR.WarningOldVersionOfBITS;
					}
				}
				else	// BITS 2.5 or greater is on the system.
				{
					// Check if BITS has been tested on the system, if not then test it (runs only once per launcher
					// session and if "auto" update is selected).
					bool eolTestResult = true;
					// A null IsBITSUsable means the test has not run yet; the wait cursor is
					// restored in finally even if the test throws.
					if ( DownloaderFactory.IsBITSUsable == null )
					{
						Cursor = Cursors.WaitCursor;
						try
						{
							DownloaderFactory.RunBITSTest();
						}
						finally
						{
							Cursor = Cursors.Default;
						}
					}

					// If the result is still null after the test, eolTestResult stays true and no
					// warning is given.
					if ( DownloaderFactory.IsBITSUsable != null )
					{
						eolTestResult = (bool)DownloaderFactory.IsBITSUsable;
					}

					if ( eolTestResult == false )
					{
						warning = SR.WarningBITSNotFunctioning;
					}
				}

				// At this point, warning is either null (no error) or has an error message.  
				if ( warning != null )
				{
					// Set member variable so this error is not repeated
					m_warnedAboutBITS = true;

					// Show warning to user
					DialogResult result = LauncherMessageBox.Show( this.ParentForm, warning, SR.PlainErrorCaption,
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning );

					// Checking the manual button runs this handler again; since m_warnedAboutBITS
					// is now set, that call goes straight to the enable logic below, so this call
					// returns.
					if ( result == DialogResult.No ) // Set auto update to manual downloads/installs
					{
						m_manualDownAndApply.Checked = true;

						// Automatically calls this m_autoUpdate_CheckedChanged() function as it changes the
						// checked radio buttons.
						return;
					}
				}
			}

			// Uses the stored seconds, not the box value, so a stored value under 60 keeps the
			// idle box disabled even in full auto mode.
			if( m_autoDownAndApply.Checked == true &&
				m_launcherSettings.UserInactivitySeconds >= 60 )
			{
				m_updateAfterIdleTime.Enabled = true;
			}
			else
			{
				m_updateAfterIdleTime.Enabled = false;
			}

			m_updateIdleTimerLabel.Enabled = m_autoDownAndApply.Checked;
			m_autoApplyCPUThreshold.Enabled = m_autoDownAndApply.Checked;
			m_autoApplyCPUThresholdLabel.Enabled = m_autoDownAndApply.Checked;
		}

		/// <summary>
		/// Runs on every show, including after the window was closed with [X] without saving.
		/// </summary>
		private void LauncherSettingsView_VisibleChanged( object sender, EventArgs e )
		{
			if( this.Visible == true )
			{
				//Force UI Control from FormWindow Close [X] to redraw from main config file
				RefreshSettings();
			}
		}

		#endregion

		#region ISmartPartInfoProvider Members

		/// <summary>
		/// IsAssignableFrom is true both for WindowExSmartPartInfo and for any of its base types or
		/// interfaces, so requests for those get the window settings. The icon is taken from
		/// LauncherShell's resources, and the OK and Cancel buttons become the accept and cancel
		/// buttons for Enter and Esc.
		/// </summary>
		public ISmartPartInfo GetSmartPartInfo( Type smartPartInfoType )
		{
			if( smartPartInfoType.IsAssignableFrom( typeof( WindowExSmartPartInfo ) ) )
			{
				WindowExSmartPartInfo spInfo = new WindowExSmartPartInfo();

				ComponentResourceManager resources = new ComponentResourceManager( typeof( LauncherShell ) );
				spInfo.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));

				spInfo.MaximizeBox = false;
				spInfo.MinimizeBox = false;
				spInfo.ControlBox = true;
				spInfo.Modal = true;				
				spInfo.Title = SR.LauncherSettingsViewTitle;
				spInfo.BorderStyle = FormBorderStyle.FixedSingle;
				spInfo.StartPosition = FormStartPosition.CenterScreen;
				spInfo.CancelButton = m_CancelButton;
				spInfo.AcceptButton = m_OkButton;

				return spInfo;
			}
			else
			{
				return new SmartPartInfo();
			}
		}

		#endregion

	    #region Component Designer generated code

		/// <summary>
		/// Disposes the designer container, then the base control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the controls, applies localized layout from resources, and wires the click,
		/// CheckedChanged and VisibleChanged handlers; the tab index chosen here is overridden by
		/// the injected constructor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager( typeof( LauncherSettingsView ) );
			this.m_tabControl = new GrayIris.Utilities.UI.Controls.YaTabControl();
			this.generalPage = new GrayIris.Utilities.UI.Controls.YaTabPage();
			this.m_afterLaunchComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_minimizeOnClose = new System.Windows.Forms.CheckBox();
			this.m_runOnStartup = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.autoUpdatePage = new GrayIris.Utilities.UI.Controls.YaTabPage();
			this.panel6 = new System.Windows.Forms.Panel();
			this.m_notificationsPanel = new System.Windows.Forms.Panel();
			this.m_showUpdateNotifications = new System.Windows.Forms.CheckBox();
			this.m_autoUpdatePanel = new System.Windows.Forms.Panel();
			this.m_autoApplyCPUThreshold = new System.Windows.Forms.NumericUpDown();
			this.m_autoApplyCPUThresholdLabel = new System.Windows.Forms.Label();
			this.m_autoUpdateExplanationLabel = new System.Windows.Forms.Label();
			this.m_manualDownAndApply = new System.Windows.Forms.RadioButton();
			this.m_updateAfterIdleTime = new System.Windows.Forms.NumericUpDown();
			this.m_autoDownManualApply = new System.Windows.Forms.RadioButton();
			this.m_autoDownAndApply = new System.Windows.Forms.RadioButton();
			this.m_updateIdleTimerLabel = new System.Windows.Forms.Label();
			this.advancedPage = new GrayIris.Utilities.UI.Controls.YaTabPage();
			this.m_allowMetricsCheckbox = new System.Windows.Forms.CheckBox();
			this.m_promptForMultipleInstances = new System.Windows.Forms.CheckBox();
			this.m_languageLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.m_languageComboBox = new System.Windows.Forms.ComboBox();
			this.m_regionLabel = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.m_regionComboBox = new System.Windows.Forms.ComboBox();
			this.launcherTabDrawer1 = new GrayIris.Utilities.UI.Controls.LauncherTabDrawer();
			this.buttonPanel1 = new ButtonPanel();
			this.m_OkButton = new DotNetSkin.SkinControls.SkinButton();
			this.m_CancelButton = new DotNetSkin.SkinControls.SkinButton();
			this.m_tabControl.SuspendLayout();
			this.generalPage.SuspendLayout();
			this.autoUpdatePage.SuspendLayout();
			this.m_notificationsPanel.SuspendLayout();
			this.m_autoUpdatePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_autoApplyCPUThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_updateAfterIdleTime)).BeginInit();
			this.advancedPage.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel5.SuspendLayout();
			this.buttonPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tabControl
			// 
			this.m_tabControl.ActiveColor = System.Drawing.Color.White;
			this.m_tabControl.BackColor = System.Drawing.Color.Red;
			this.m_tabControl.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
			resources.ApplyResources( this.m_tabControl, "m_tabControl" );
			this.m_tabControl.BoldSelected = false;
			this.m_tabControl.BorderColor = System.Drawing.Color.Transparent;
			this.m_tabControl.Controls.Add( this.generalPage );
			this.m_tabControl.Controls.Add( this.autoUpdatePage );
			this.m_tabControl.Controls.Add( this.advancedPage );
			this.m_tabControl.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))) );
			this.m_tabControl.ImageIndex = -1;
			this.m_tabControl.ImageList = null;
			this.m_tabControl.InactiveColor = System.Drawing.Color.Transparent;
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.ScrollButtonStyle = GrayIris.Utilities.UI.Controls.YaScrollButtonStyle.Never;
			this.m_tabControl.SelectedIndex = 2;
			this.m_tabControl.SelectedTab = this.advancedPage;
			this.m_tabControl.TabAlign = GrayIris.Utilities.UI.Controls.YaTabControl.TabAlignment.Center;
			this.m_tabControl.TabDock = System.Windows.Forms.DockStyle.Top;
			this.m_tabControl.TabDrawer = this.launcherTabDrawer1;
			this.m_tabControl.TabFont = new System.Drawing.Font( "Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)) );
			// 
			// generalPage
			// 
			this.generalPage.BackColor = System.Drawing.Color.White;
			this.generalPage.Controls.Add( this.m_afterLaunchComboBox );
			this.generalPage.Controls.Add( this.label3 );
			this.generalPage.Controls.Add( this.m_minimizeOnClose );
			this.generalPage.Controls.Add( this.m_runOnStartup );
			this.generalPage.Controls.Add( this.label1 );
			resources.ApplyResources( this.generalPage, "generalPage" );
			this.generalPage.ForeColor = System.Drawing.Color.White;
			this.generalPage.ImageIndex = -1;
			this.generalPage.Name = "generalPage";
			// 
			// m_afterLaunchComboBox
			// 
			this.m_afterLaunchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources( this.m_afterLaunchComboBox, "m_afterLaunchComboBox" );
			this.m_afterLaunchComboBox.FormattingEnabled = true;
			this.m_afterLaunchComboBox.Items.AddRange( new object[] {
            resources.GetString( "m_afterLaunchComboBox.Items" ),
            resources.GetString( "m_afterLaunchComboBox.Items1" ),
            resources.GetString( "m_afterLaunchComboBox.Items2" )} );
			this.m_afterLaunchComboBox.Name = "m_afterLaunchComboBox";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.label3, "label3" );
			this.label3.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))) );
			this.label3.Name = "label3";
			// 
			// m_minimizeOnClose
			// 
			resources.ApplyResources( this.m_minimizeOnClose, "m_minimizeOnClose" );
			this.m_minimizeOnClose.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))) );
			this.m_minimizeOnClose.Name = "m_minimizeOnClose";
			this.m_minimizeOnClose.UseVisualStyleBackColor = true;
			// 
			// m_runOnStartup
			// 
			resources.ApplyResources( this.m_runOnStartup, "m_runOnStartup" );
			this.m_runOnStartup.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))) );
			this.m_runOnStartup.Name = "m_runOnStartup";
			this.m_runOnStartup.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// autoUpdatePage
			// 
			this.autoUpdatePage.BackColor = System.Drawing.Color.White;
			this.autoUpdatePage.Controls.Add( this.panel6 );
			this.autoUpdatePage.Controls.Add( this.m_notificationsPanel );
			this.autoUpdatePage.Controls.Add( this.m_autoUpdatePanel );
			resources.ApplyResources( this.autoUpdatePage, "autoUpdatePage" );
			this.autoUpdatePage.ImageIndex = -1;
			this.autoUpdatePage.Name = "autoUpdatePage";
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))) );
			this.panel6.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(194)))), ((int)(((byte)(194)))), ((int)(((byte)(194)))) );
			resources.ApplyResources( this.panel6, "panel6" );
			this.panel6.Name = "panel6";
			// 
			// m_notificationsPanel
			// 
			resources.ApplyResources( this.m_notificationsPanel, "m_notificationsPanel" );
			this.m_notificationsPanel.Controls.Add( this.m_showUpdateNotifications );
			this.m_notificationsPanel.Name = "m_notificationsPanel";
			// 
			// m_showUpdateNotifications
			// 
			resources.ApplyResources( this.m_showUpdateNotifications, "m_showUpdateNotifications" );
			this.m_showUpdateNotifications.Name = "m_showUpdateNotifications";
			this.m_showUpdateNotifications.UseVisualStyleBackColor = true;
			// 
			// m_autoUpdatePanel
			// 
			resources.ApplyResources( this.m_autoUpdatePanel, "m_autoUpdatePanel" );
			this.m_autoUpdatePanel.Controls.Add( this.m_autoApplyCPUThreshold );
			this.m_autoUpdatePanel.Controls.Add( this.m_autoApplyCPUThresholdLabel );
			this.m_autoUpdatePanel.Controls.Add( this.m_autoUpdateExplanationLabel );
			this.m_autoUpdatePanel.Controls.Add( this.m_manualDownAndApply );
			this.m_autoUpdatePanel.Controls.Add( this.m_updateAfterIdleTime );
			this.m_autoUpdatePanel.Controls.Add( this.m_autoDownManualApply );
			this.m_autoUpdatePanel.Controls.Add( this.m_autoDownAndApply );
			this.m_autoUpdatePanel.Controls.Add( this.m_updateIdleTimerLabel );
			this.m_autoUpdatePanel.Name = "m_autoUpdatePanel";
			// 
			// m_autoApplyCPUThreshold
			// 
			resources.ApplyResources( this.m_autoApplyCPUThreshold, "m_autoApplyCPUThreshold" );
			this.m_autoApplyCPUThreshold.BackColor = System.Drawing.SystemColors.Window;
			this.m_autoApplyCPUThreshold.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_autoApplyCPUThreshold.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.m_autoApplyCPUThreshold.Name = "m_autoApplyCPUThreshold";
			this.m_autoApplyCPUThreshold.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			// 
			// m_autoApplyCPUThresholdLabel
			// 
			resources.ApplyResources( this.m_autoApplyCPUThresholdLabel, "m_autoApplyCPUThresholdLabel" );
			this.m_autoApplyCPUThresholdLabel.Name = "m_autoApplyCPUThresholdLabel";
			// 
			// m_autoUpdateExplanationLabel
			// 
			this.m_autoUpdateExplanationLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.m_autoUpdateExplanationLabel, "m_autoUpdateExplanationLabel" );
			this.m_autoUpdateExplanationLabel.Name = "m_autoUpdateExplanationLabel";
			// 
			// m_manualDownAndApply
			// 
			resources.ApplyResources( this.m_manualDownAndApply, "m_manualDownAndApply" );
			this.m_manualDownAndApply.Name = "m_manualDownAndApply";
			this.m_manualDownAndApply.TabStop = true;
			this.m_manualDownAndApply.UseVisualStyleBackColor = true;
			this.m_manualDownAndApply.CheckedChanged += new System.EventHandler( this.m_autoUpdate_CheckedChanged );
			// 
			// m_updateAfterIdleTime
			// 
			resources.ApplyResources( this.m_updateAfterIdleTime, "m_updateAfterIdleTime" );
			this.m_updateAfterIdleTime.BackColor = System.Drawing.SystemColors.Window;
			this.m_updateAfterIdleTime.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_updateAfterIdleTime.Maximum = new decimal( new int[] {
            999,
            0,
            0,
            0} );
			this.m_updateAfterIdleTime.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.m_updateAfterIdleTime.Name = "m_updateAfterIdleTime";
			this.m_updateAfterIdleTime.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			// 
			// m_autoDownManualApply
			// 
			resources.ApplyResources( this.m_autoDownManualApply, "m_autoDownManualApply" );
			this.m_autoDownManualApply.Name = "m_autoDownManualApply";
			this.m_autoDownManualApply.TabStop = true;
			this.m_autoDownManualApply.UseVisualStyleBackColor = true;
			this.m_autoDownManualApply.CheckedChanged += new System.EventHandler( this.m_autoUpdate_CheckedChanged );
			// 
			// m_autoDownAndApply
			// 
			resources.ApplyResources( this.m_autoDownAndApply, "m_autoDownAndApply" );
			this.m_autoDownAndApply.BackColor = System.Drawing.Color.Transparent;
			this.m_autoDownAndApply.Name = "m_autoDownAndApply";
			this.m_autoDownAndApply.TabStop = true;
			this.m_autoDownAndApply.UseVisualStyleBackColor = false;
			this.m_autoDownAndApply.CheckedChanged += new System.EventHandler( this.m_autoUpdate_CheckedChanged );
			// 
			// m_updateIdleTimerLabel
			// 
			resources.ApplyResources( this.m_updateIdleTimerLabel, "m_updateIdleTimerLabel" );
			this.m_updateIdleTimerLabel.Name = "m_updateIdleTimerLabel";
			// 
			// advancedPage
			// 
			this.advancedPage.BackColor = System.Drawing.Color.White;
			this.advancedPage.Controls.Add( this.m_allowMetricsCheckbox );
			this.advancedPage.Controls.Add( this.m_promptForMultipleInstances );
			this.advancedPage.Controls.Add( this.m_languageLabel );
			this.advancedPage.Controls.Add( this.panel1 );
			this.advancedPage.Controls.Add( this.m_regionLabel );
			this.advancedPage.Controls.Add( this.panel5 );
			resources.ApplyResources( this.advancedPage, "advancedPage" );
			this.advancedPage.ImageIndex = -1;
			this.advancedPage.Name = "advancedPage";
			// 
			// m_allowMetricsCheckbox
			// 
			resources.ApplyResources( this.m_allowMetricsCheckbox, "m_allowMetricsCheckbox" );
			this.m_allowMetricsCheckbox.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))) );
			this.m_allowMetricsCheckbox.Name = "m_allowMetricsCheckbox";
			this.m_allowMetricsCheckbox.UseVisualStyleBackColor = true;
			// 
			// m_promptForMultipleInstances
			// 
			resources.ApplyResources( this.m_promptForMultipleInstances, "m_promptForMultipleInstances" );
			this.m_promptForMultipleInstances.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))) );
			this.m_promptForMultipleInstances.Name = "m_promptForMultipleInstances";
			this.m_promptForMultipleInstances.UseVisualStyleBackColor = true;
			// 
			// m_languageLabel
			// 
			resources.ApplyResources( this.m_languageLabel, "m_languageLabel" );
			this.m_languageLabel.Name = "m_languageLabel";
			// 
			// panel1
			// 
			resources.ApplyResources( this.panel1, "panel1" );
			this.panel1.Controls.Add( this.label4 );
			this.panel1.Controls.Add( this.m_languageComboBox );
			this.panel1.Name = "panel1";
			// 
			// label4
			// 
			resources.ApplyResources( this.label4, "label4" );
			this.label4.Name = "label4";
			// 
			// m_languageComboBox
			// 
			this.m_languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources( this.m_languageComboBox, "m_languageComboBox" );
			this.m_languageComboBox.FormattingEnabled = true;
			this.m_languageComboBox.Name = "m_languageComboBox";
			// 
			// m_regionLabel
			// 
			resources.ApplyResources( this.m_regionLabel, "m_regionLabel" );
			this.m_regionLabel.Name = "m_regionLabel";
			// 
			// panel5
			// 
			resources.ApplyResources( this.panel5, "panel5" );
			this.panel5.Controls.Add( this.label2 );
			this.panel5.Controls.Add( this.m_regionComboBox );
			this.panel5.Name = "panel5";
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// m_regionComboBox
			// 
			this.m_regionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources( this.m_regionComboBox, "m_regionComboBox" );
			this.m_regionComboBox.FormattingEnabled = true;
			this.m_regionComboBox.Name = "m_regionComboBox";
			// 
			// buttonPanel1
			// 
			resources.ApplyResources( this.buttonPanel1, "buttonPanel1" );
			this.buttonPanel1.Controls.Add( this.m_OkButton );
			this.buttonPanel1.Controls.Add( this.m_CancelButton );
			this.buttonPanel1.Name = "buttonPanel1";
			this.buttonPanel1.RoundCorner = true;
			this.buttonPanel1.UseBackground = true;
			// 
			// m_OkButton
			// 
			resources.ApplyResources( this.m_OkButton, "m_OkButton" );
			this.m_OkButton.BackColor = System.Drawing.Color.Transparent;
			this.m_OkButton.Name = "m_OkButton";
			this.m_OkButton.UseVisualStyleBackColor = false;
			this.m_OkButton.Click += new System.EventHandler( this.m_OkButton_Click );
			// 
			// m_CancelButton
			// 
			resources.ApplyResources( this.m_CancelButton, "m_CancelButton" );
			this.m_CancelButton.BackColor = System.Drawing.Color.Transparent;
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.UseVisualStyleBackColor = false;
			this.m_CancelButton.Click += new System.EventHandler( this.m_CancelButton_Click );
			// 
			// LauncherSettingsView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources( this, "$this" );
			this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.bg_gradient;
			this.Controls.Add( this.buttonPanel1 );
			this.Controls.Add( this.m_tabControl );
			this.Name = "LauncherSettingsView";
			this.VisibleChanged += new System.EventHandler( this.LauncherSettingsView_VisibleChanged );
			this.m_tabControl.ResumeLayout( false );
			this.generalPage.ResumeLayout( false );
			this.generalPage.PerformLayout();
			this.autoUpdatePage.ResumeLayout( false );
			this.m_notificationsPanel.ResumeLayout( false );
			this.m_autoUpdatePanel.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(this.m_autoApplyCPUThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_updateAfterIdleTime)).EndInit();
			this.advancedPage.ResumeLayout( false );
			this.advancedPage.PerformLayout();
			this.panel1.ResumeLayout( false );
			this.panel5.ResumeLayout( false );
			this.buttonPanel1.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		/// <summary>
		/// Controls created by InitializeComponent; the m_ prefixed ones are read and written by
		/// the load and commit methods above.
		/// </summary>
		private DotNetSkin.SkinControls.SkinButton m_OkButton;
		private DotNetSkin.SkinControls.SkinButton m_CancelButton;
		private Label label1;
		private NumericUpDown m_updateAfterIdleTime;
		private Label m_updateIdleTimerLabel;
		private CheckBox m_minimizeOnClose;
		private Panel m_autoUpdatePanel;
		private CheckBox m_runOnStartup;
		private Panel panel5;
		private Label m_regionLabel;
		private ComboBox m_regionComboBox;
		private Label label2;
		private GrayIris.Utilities.UI.Controls.YaTabControl m_tabControl;
		private GrayIris.Utilities.UI.Controls.YaTabPage generalPage;
		private GrayIris.Utilities.UI.Controls.YaTabPage autoUpdatePage;
		private GrayIris.Utilities.UI.Controls.YaTabPage advancedPage;
		private GrayIris.Utilities.UI.Controls.LauncherTabDrawer launcherTabDrawer1;
		private RadioButton m_autoDownManualApply;
		private RadioButton m_autoDownAndApply;
		private RadioButton m_manualDownAndApply;
		private Label m_autoUpdateExplanationLabel;
		private CheckBox m_showUpdateNotifications;
		private ButtonPanel buttonPanel1;
		private Panel m_notificationsPanel;
		private NumericUpDown m_autoApplyCPUThreshold;
		private Label m_autoApplyCPUThresholdLabel;
		private Label m_languageLabel;
		private Panel panel1;
		private Label label4;
		private ComboBox m_languageComboBox;
		private Panel panel6;
		private Label label3;
		private ComboBox m_afterLaunchComboBox;
		private CheckBox m_promptForMultipleInstances;
		private CheckBox m_allowMetricsCheckbox;
		#endregion
	}
}
