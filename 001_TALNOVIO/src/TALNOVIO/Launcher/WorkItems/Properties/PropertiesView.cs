/*
 * Shows and edits the settings of one game item inside a modal launcher dialog. The dialog covers
 * the install folder, the user's command-line arguments, version details and, for some games, the
 * language. Setting PropertiesGame builds the version panel and fills the controls, and the view
 * then follows the game's PropertyChanged event. The Find button only puts a new folder in the
 * read-only textbox. OK applies the folder change, saves the arguments, turns the temporary
 * language file from the language button into the live one and applies any pending registry edit.
 * Cancel deletes that temporary file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.IO;
using System.ComponentModel;
using System.Text;
using Microsoft.Win32;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.Forms;
using System.Drawing.Printing;
using TALNOVIO.Launcher.Properties;
using static TALNOVIO.Utilities.RegistryUtilties;
using static TALNOVIO.Utilities.SystemUtilities;

namespace TALNOVIO.Launcher.WorkItems.Properties
{
    [SmartPart]
    public partial class PropertiesView : UserControl, ISmartPartInfoProvider
    {
        #region Members

        /// <summary>
        /// Created in Initialize. The OK handler reaches the root work item through it, so
        /// injection must run before OK is clicked.
        /// </summary>
        private PropertiesPresenter m_presenter;
        /// <summary>
        /// Null until PropertiesGame is set. Most members dereference it without a check, including
        /// GetSmartPartInfo for the window title, so the game must be assigned before the dialog is
        /// shown.
        /// </summary>
        private GameItem m_propertiesGame;
        /// <summary>
        /// Created by AdjustView only for patchable games. The version-text properties treat null
        /// as "no version display".
        /// </summary>
        private VersionsDisplay m_versionsDisplay;
        /// <summary>
        /// Created by AdjustView instead of m_versionsDisplay when the game is not patchable.
        /// </summary>
        private VersionsNotPatchable m_versionsNotPatchable;

        #endregion // Members

        #region Properties

        /// <summary>
        /// The setter unhooks the old game, stores the new one, builds the version panel, fills the
        /// controls and then subscribes. The value must not be null, because AdjustView reads it
        /// before any null check.
        /// </summary>
        public GameItem PropertiesGame
        {
            set
            {
                if (m_propertiesGame != null)
                {
                    // Detaches the handler so changes to the previously shown game no longer
                    // refresh this view.
                    m_propertiesGame.PropertyChanged -= new PropertyChangedEventHandler(m_propertiesGame_PropertyChanged);
                }

                m_propertiesGame = value;
                // AdjustView adds a new version control to the details panel every time it runs.
                AdjustView();
                RefreshControlState();

                // The language button keeps its designer visibility unless the game both supports
                // language selection and is installed.
                if (m_propertiesGame.UseLanguageSelection && m_propertiesGame.IsInstalled)
                {
                    m_languageButton.Visible = true;
                }

                if (m_propertiesGame != null)
                {
                    m_propertiesGame.PropertyChanged += new PropertyChangedEventHandler(m_propertiesGame_PropertyChanged);
                }
            }
            get
            {
                return m_propertiesGame;
            }
        }

        /// <summary>
        /// Wraps the read-only location textbox. FindButton_Click writes a chosen folder here and
        /// the OK handler reads it back.
        /// </summary>
        public string InstallPathText
        {
            get
            {
                return m_InstallLocationTextbox.Text;
            }
            set
            {
                m_InstallLocationTextbox.Text = value;
            }
        }

        /// <summary>
        /// Returns null and ignores writes when the game is not patchable, since no VersionsDisplay
        /// exists then.
        /// </summary>
        public string LocalVersionText
        {
            get
            {
                if (m_versionsDisplay == null)
                {
                    return null;
                }

                return m_versionsDisplay.LocalVersionText;
            }
            set
            {
                if (m_versionsDisplay != null)
                {
                    m_versionsDisplay.LocalVersionText = value;
                }
            }
        }

        /// <summary>
        /// Same null handling as LocalVersionText, for the server's version.
        /// </summary>
        public string ServerVersionText
        {
            get
            {
                if (m_versionsDisplay == null)
                {
                    return null;
                }

                return m_versionsDisplay.ServerVersionText;
            }
            set
            {
                if (m_versionsDisplay != null)
                {
                    m_versionsDisplay.ServerVersionText = value;
                }

            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Localizes the language button and gives OK and Cancel the launcher's skinned button
        /// image with white text.
        /// </summary>
        public PropertiesView()
        {
            this.InitializeComponent();

            m_languageButton.Text = LocalizedStrings.GetString("LanguageForm_ButtonTitle");

            m_OkButton.setButtonSkinImage(global::TALNOVIO.Launcher.Properties.Resources.ButtonImage);
            m_OkButton.ForeColor = Color.White;

            m_cancelButton.setButtonSkinImage(global::TALNOVIO.Launcher.Properties.Resources.ButtonImage);
            m_cancelButton.ForeColor = Color.White;
        }

        /// <summary>
        /// Called with the work item through the ObjectBuilder injection attribute. It creates the
        /// presenter, which keeps the work item the OK handler uses.
        /// </summary>
        [InjectionMethod]
        public void Initialize(WorkItem workItem)
        {
            m_presenter = new PropertiesPresenter(this, workItem);
        }

        #region ISmartPartInfoProvider Members
#pragma warning disable CS0618 // Type or member is obsolete
        /// <summary>
        /// For a requested type that WindowExSmartPartInfo can be assigned to, it returns a modal,
        /// fixed-border, centered window. That window uses the shell's icon, has a title built from
        /// the game's display name and sets OK and Cancel as the accept and cancel buttons. Any
        /// other request gets a plain SmartPartInfo.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            if (smartPartInfoType.IsAssignableFrom(typeof(WindowExSmartPartInfo)))
            {
                WindowExSmartPartInfo wmspi = new WindowExSmartPartInfo();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LauncherShell));
                wmspi.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

                wmspi.MaximizeBox = false;
                wmspi.MinimizeBox = false;
                wmspi.ControlBox = true;
                wmspi.Modal = true;
                wmspi.Title = SR.PropertiesWindowTitle(this.m_propertiesGame.DisplayName);
                wmspi.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                wmspi.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

                wmspi.AcceptButton = m_OkButton;
                wmspi.CancelButton = m_cancelButton;

                return wmspi;
            }

            return new SmartPartInfo();
        }
#pragma warning restore CS0618 // Type or member is obsolete

        #endregion // ISmartPartInfoProvider Members



        #region Helper Methods

        /// <summary>
        /// Refreshes on any property change of the game, whatever the property name.
        /// </summary>
        private void m_propertiesGame_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshControlState();
        }

        /// <summary>
        /// The arguments box is filled in both branches. Version texts are written only when the
        /// game's version is non-null, so a version that becomes null keeps its old text.
        /// </summary>
        private void RefreshControlState()
        {
            // Refresh the install location area

            if (!this.m_propertiesGame.IsInstalled)
            {
                // The OK handler compares against this placeholder to tell that no real location
                // is present.
                this.m_InstallLocationTextbox.Text = SR.NotInstalledStateText;
                this.m_commandLineParamsTextBox.Text = m_propertiesGame.UserGameArguments;
            }
            else
            {
                this.InstallPathText = this.m_propertiesGame.CurrentInstallDirectory;
                this.m_commandLineParamsTextBox.Text = m_propertiesGame.UserGameArguments;
            }

            if (this.m_propertiesGame.LocalVersion != null)
            {
                this.LocalVersionText = this.m_propertiesGame.LocalVersion.ToString();
            }

            if (this.m_propertiesGame.ServerVersion != null)
            {
                this.ServerVersionText = this.m_propertiesGame.ServerVersion.ToString();
            }
        }

        /// <summary>
        /// Picks the details control once per assignment: a static not-patchable control, or a
        /// VersionsDisplay whose patch-notes link shows only when a URL exists.
        /// </summary>
        private void AdjustView()
        {
            // Add the patching display, if appropriate

            if (!this.m_propertiesGame.IsPatchable)
            {
                // A non-patchable game returns early, so m_versionsDisplay stays null and version
                // texts are ignored.
                m_versionsNotPatchable = new VersionsNotPatchable();
                m_PatchingDetailsPanel.Controls.Add(m_versionsNotPatchable);

                return;
            }

            // Game can update/repair so use versionsdisplay for it.
            m_versionsDisplay = new VersionsDisplay();
            m_PatchingDetailsPanel.Controls.Add(m_versionsDisplay);

            // Both branches attach the same click handler; only the link's visibility differs.
            if (m_propertiesGame.PatchNotesUrl != null)
            {
                m_versionsDisplay.PatchNotesLinkVisible = true;
                m_versionsDisplay.ViewPatchNotesClicked += new EventHandler(m_versionsDisplay_ViewPatchNotesClicked);
            }
            else
            {
                m_versionsDisplay.PatchNotesLinkVisible = false;
                m_versionsDisplay.ViewPatchNotesClicked += new EventHandler(m_versionsDisplay_ViewPatchNotesClicked);
            }
        }

        /// <summary>
        /// Opens the patch notes non-modally, so the properties dialog stays open behind it.
        /// </summary>
        private void m_versionsDisplay_ViewPatchNotesClicked(object sender, EventArgs e)
        {
            PatchNotesForm pnf = new PatchNotesForm(m_propertiesGame);
            pnf.Show();
        }

        /// <summary>
        /// Applies the dialog's changes in order: install folder, arguments, closing, language
        /// file, registry edit.
        /// </summary>
        private void m_OkButton_Click(object sender, EventArgs e)
        {
            string location = this.m_InstallLocationTextbox.Text;

            // An empty box or the not-installed placeholder means no folder was chosen, so the
            // directory step is skipped.
            if (location != SR.NotInstalledStateText && !string.IsNullOrEmpty(location))
            {
                // The root work item is asked to move the game only when it was not installed or
                // the chosen path is not equivalent to the current one.
                if (!m_propertiesGame.IsInstalled ||
                    !PathUtilities.PathsAreEquivalent(m_propertiesGame.CurrentInstallDirectory, location))
                {
                    // install directory was changed
                    LauncherWorkItem rootWorkItem = m_presenter.WorkItem.RootWorkItem as LauncherWorkItem;
                    // A false result returns with the dialog still open. The arguments are then
                    // not saved and the temporary language file is left in place.
                    if (!rootWorkItem.ChangeGameInstallDirectory(m_propertiesGame, location, false))
                    {
                        // don't close if the ChangeGameInstallDirectory call canceled because the game was running
                        return;
                    }
                }
            }
            // Arguments are saved whether or not the install folder changed.
            PropertiesGame.UserGameArguments = m_commandLineParamsTextBox.Text;
            Form parentForm = this.FindForm();
            // Close does not end this handler, so the file and registry steps below still run
            // after the dialog closes.
            parentForm.DialogResult = DialogResult.OK;
            parentForm.Close();

            // A temporary language file means a language was picked in this dialog. It overwrites
            // the live LocalizationComponents.ini and the game is reset.
            if (File.Exists(PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini"))
            {
                File.Copy(PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini", PropertiesGame.LastStartLocation + "/L10N/components/LocalizationComponents.ini", true);
                PropertiesGame.Reset();
            }

            // Checked again because the copy above leaves the temporary file in place. It is
            // deleted so a later dialog starts from the live file.
            if (File.Exists(PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini"))
            {
                File.Delete(PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini");
            }

			//Editing the registry
			if (GameItem.EditRegBootStack != "")
			{
				//Notify the user if the launcher is not already ran as admin.
				if (!SingleInstanceLauncherApp.IsAppAdmin())
				{
					//If the game requires admin and the user has no control over the UAC
					//Technically the uac is always on prior to windows vista
					if((IsOSVista() && !SingleInstanceLauncherApp.IsUserAdmin() && GetElevationType() == TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault))
					{
						// Shown when the launcher is not elevated, the OS is Vista, the user is
						// not an admin and the elevation type is the default one.
						LauncherMessageBoxForm form = new LauncherMessageBoxForm(LocalizedStrings.GetString("NCAccess_VistaNoUACDesc"), LocalizedStrings.GetString("NCAccess_VistaNoUACTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						form.TopMost = true;
						form.ShowDialog();
						// Disposed here because a form shown with ShowDialog is not disposed when
						// it closes.
						form.Dispose();
					}
					//if the settings are needed for the game to run and the UAC is on
					//but the user isn't an admin
					//or they are an admin but the elevation has been assigned to them based on a policy and on the revertORdefault setting
					else if(!IsVistaOrBetter() || !SingleInstanceLauncherApp.IsUserAdmin() || GetElevationType() != TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault)
					{
						// Shown for the other non-elevated cases: pre-Vista systems, non-admin
						// users, or a non-default elevation type. The registry edit below runs
						// after either message.
						LauncherMessageBoxForm form = new LauncherMessageBoxForm(LocalizedStrings.GetString("NCAccessPopup_RegDesc"), LocalizedStrings.GetString("NCAccessPopup_Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						form.TopMost = true;
						form.ShowDialog();
						form.Dispose();
					}
				}
				//Edit the registry
				NCAccessEditReg(GameItem.EditRegBootStack);
				// Cleared after NCAccessEditReg so the next OK click skips this block until the
				// static value is set again.
				GameItem.EditRegBootStack = "";
			}
		}

        /// <summary>
        /// Lets the user locate the game's executable. The install folder is taken by removing as
        /// many trailing folders as ExecutableFilename has relative directory parts.
        /// </summary>
        private void FindButton_Click(object sender, EventArgs e)
        {
            // Open a Find file dialog

            OpenFileDialog ofd = new OpenFileDialog();

            ofd.CheckFileExists = true;
            // The filter allows only the exact executable name, shown under the game's display
            // name.
            string filename = Path.GetFileName(PropertiesGame.ExecutableFilename);
            ofd.Title = SR.FindTheFileDialogTitle(filename);
            ofd.Filter = string.Format("{0} ({1})|{1}", PropertiesGame.DisplayName, filename);

			// init the open folder
			if (PropertiesGame.IsInstalled)
            {
                // Starts in the folder that holds the executable under the current install.
                // Uninstalled games start in Program Files.
                ofd.InitialDirectory = Path.GetDirectoryName(
                    Path.Combine(PropertiesGame.CurrentInstallDirectory, PropertiesGame.ExecutableFilename));
            }
            else
            {
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            }

            ofd.RestoreDirectory = true;
            ofd.SupportMultiDottedExtensions = true;
            ofd.DereferenceLinks = true;

            // Shows the dialog again after each error until a usable file is picked or Cancel is
            // pressed. Any other dialog result also shows it again.
            bool done = false;
            while (!done)
            {
                switch (ofd.ShowDialog(this.ParentForm))
                {
                    case DialogResult.OK:
                        // Picking the file the game already uses ends the loop without changing
                        // the textbox.
                        if (!PropertiesGame.IsInstalled ||
                            !PathUtilities.PathsAreEquivalent(ofd.FileName, Path.Combine(PropertiesGame.CurrentInstallDirectory, PropertiesGame.ExecutableFilename)))
                        {
                            // Counts the folder levels in the relative executable path. For
                            // "bin\game.exe" the first step gives "bin" (numDirs 1) and the next
                            // gives an empty string, which ends the loop. "game.exe" gives 0.
                            int numDirs = 0;
                            string difPath = PropertiesGame.ExecutableFilename;
                            while (difPath.Length > 0)
                            {
                                difPath = Path.GetDirectoryName(difPath);
                                if (difPath.Length > 0)
                                {
                                    numDirs++;
                                }
                            }

                            // make sure the game directory in the registry matches the one selected.
                            bool badPath = false;
                            // When the executable sits in subfolders, the chosen path must end
                            // with the same normalized relative path.
                            if (numDirs > 0)
                            {
                                string normOrigPath = PathUtilities.NormalizePath(PropertiesGame.ExecutableFilename);
                                string normNewPath = PathUtilities.NormalizePath(ofd.FileName);
                                if (!normNewPath.EndsWith(normOrigPath))
                                {
                                    badPath = true;
                                }
                            }

                            // Walks up numDirs levels from the file's folder. For
                            // C:\Games\X\bin\game.exe and numDirs 1 this gives C:\Games\X.
                            string newDir = Path.GetDirectoryName(ofd.FileName);
                            for (int i = 0; i < numDirs; i++)
                            {
                                newDir = Path.GetDirectoryName(newDir);
                                // Walking past the root gives an empty result, so the file was not
                                // deep enough.
                                if (string.IsNullOrEmpty(newDir))
                                {
                                    badPath = true;
                                }
                            }

                            // The second error rejects a result that is a drive root such as C:\,
                            // because its parent directory is empty.
                            if (badPath)
                            {
                                // error
                                LauncherMessageBox.Show(this.ParentForm, SR.ErrorSelectedExeMustBeInFolder(filename, Path.GetDirectoryName(PropertiesGame.ExecutableFilename)),
                                                        SR.GenericWindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (string.IsNullOrEmpty(Path.GetDirectoryName(newDir)))
                            {
                                // error
                                LauncherMessageBox.Show(this.ParentForm, SR.ErrorSelectedExeMustNotBeInRoot(filename),
                                                        SR.GenericWindowCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                // Only fills the textbox; nothing is saved until OK.
                                this.m_InstallLocationTextbox.Text = newDir;
                                done = true;
                            }
                        }
                        else
                        {
                            done = true;
                        }
                        break;

                    case DialogResult.Cancel:
                        done = true;
                        break;
                }
            }

        }

        #endregion // Helper Methods

        #endregion // Methods

        /// <summary>
        /// Closes with Cancel and deletes any temporary language file, so a language picked in this
        /// session is never applied.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            Form parentForm = this.FindForm();
            parentForm.DialogResult = DialogResult.Cancel;
            parentForm.Close();

            if (File.Exists(PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini"))
            {
                File.Delete(PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini");
            }
        }

        /// <summary>
        /// Seeds the language form from a temporary file left by an earlier pick in this dialog,
        /// otherwise from the live file.
        /// </summary>
        private void m_languageButton_Click(object sender, EventArgs e)
        {
            string localizationPath = PropertiesGame.LastStartLocation + "/L10N/components/LocalizationComponents.ini";

            if (File.Exists(PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini"))
            {
                localizationPath = PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini";
            }

            var langForm = new LanguageForm(localizationPath);
            // Points saving at the temporary file, which OK promotes to the live file and Cancel
            // deletes.
            langForm.SavePath = PropertiesGame.LastStartLocation + "/L10N/components/TEMPLocalizationComponents.ini";
            langForm.ShowDialog();
        }
    }
}
