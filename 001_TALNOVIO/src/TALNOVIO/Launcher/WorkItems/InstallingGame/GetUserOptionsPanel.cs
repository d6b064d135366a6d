/*
 * Collects the install folder and the desktop shortcut choice for a game before it installs, and
 * can open a language chooser. The ObjectBuilder injects the work item and game through
 * Initialize, and OnLoad then builds the presenter, which does the validation. The language button
 * is made visible only when the game asks for language selection. The path that the chooser saves
 * is kept in a static field, so it outlives the panel and every instance sees the same value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.SmartParts;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    public class GetUserOptionsPanel : UserControl
    {
        #region Control Variables
        private GetUserOptionsPanelPresenter m_presenter;
        private InstallingGameWorkItem m_parentWorkItem;
        private GameItem m_installingGame;
        /// <summary>
        /// Static, so a language choice made in one panel remains visible through LanguageDoc after
        /// that panel is disposed.
        /// </summary>
        private static String m_LanguageINIDoc = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_InstallLocationTextbox;
        private System.Windows.Forms.CheckBox m_checkboxDesktop;
        private System.Windows.Forms.Button button2;

        #endregion


        /// <summary>
        /// The setter ignores null, so this property cannot clear an earlier choice.
        /// </summary>
        public static String LanguageDoc
        {
            get {
                return m_LanguageINIDoc;
            }
            set {
                if (value != null)
                    m_LanguageINIDoc = value;
            }
        }

        /// <summary>
        /// Starts checked, as set in InitializeComponent.
        /// </summary>
        public bool ShouldCreateDesktopShortcuts
        {
            get { return m_checkboxDesktop.Checked; }
            set { m_checkboxDesktop.Checked = value; }
        }

        public string InstallDirectory
        {
            get { return m_InstallLocationTextbox.Text; }
            set { m_InstallLocationTextbox.Text = value; }
        }

        public GetUserOptionsPanel()
        {
            InitializeComponent();
            // Replaces whatever button text the resources applied with the localized title.
            button2.Text = LocalizedStrings.GetString("LanguageForm_ButtonTitle");
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // When the flag is false, the button keeps whatever visibility its resources gave it.
            if (m_installingGame.UseLanguageSelection)
            {
                button2.Visible = true;
            }            

            m_presenter = new GetUserOptionsPanelPresenter(this, m_parentWorkItem, m_installingGame);

            m_presenter.OnViewReady();
        }

        [InjectionMethod]
        public void Initialize(
            InstallingGameWorkItem parentWorkItem,
            [State("InstallingGame")]GameItem installingGame
            )
        {
            m_parentWorkItem = parentWorkItem;
            m_installingGame = installingGame;

        }

        /// <summary>
        /// Validates the options the user has entered and returns the presenter's result.
        /// </summary>
        public string ValidateUserOptions(out bool shortcuts, out bool menuShortcuts, out string directory)
        {
            // Needs OnLoad to have run, because the presenter only exists from then on.
            return m_presenter.ValidateUserOptions(out shortcuts,out menuShortcuts,out directory);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = SR.ChooseInstallationFolder(m_installingGame.DisplayName);
            fd.ShowNewFolderButton = true;
            // The dialog opens at the current folder; only OK writes a new path, while Cancel and
            // every other result leave the textbox unchanged.
            fd.SelectedPath = m_InstallLocationTextbox.Text;
            switch (fd.ShowDialog())
            {
                case DialogResult.OK:
                    m_InstallLocationTextbox.Text = fd.SelectedPath;
                    break;
                case DialogResult.Cancel:
                    break;
                default:
                    break;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Reads LocalizationComponents.ini from the application's startup folder and shows the
            // form modally, so SavePath is read only after it closes.
            LanguageForm lng = new LanguageForm(Application.StartupPath + "\\LocalizationComponents.ini");
            lng.ManualClose = true;
            lng.ShowDialog();
            // Writes the field directly, so the null filter in LanguageDoc's setter does not apply
            // here.
            m_LanguageINIDoc = lng.SavePath;
            lng.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The folder textbox is read-only, so its text changes only through button1's dialog or
        /// the InstallDirectory setter.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetUserOptionsPanel));
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_InstallLocationTextbox = new System.Windows.Forms.TextBox();
            this.m_checkboxDesktop = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.label1.Name = "label1";
            // 
            // m_InstallLocationTextbox
            // 
            this.m_InstallLocationTextbox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.m_InstallLocationTextbox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.m_InstallLocationTextbox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.m_InstallLocationTextbox, "m_InstallLocationTextbox");
            this.m_InstallLocationTextbox.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.m_InstallLocationTextbox.Name = "m_InstallLocationTextbox";
            this.m_InstallLocationTextbox.ReadOnly = true;
            // 
            // m_checkboxDesktop
            // 
            resources.ApplyResources(this.m_checkboxDesktop, "m_checkboxDesktop");
            this.m_checkboxDesktop.Checked = true;
            this.m_checkboxDesktop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkboxDesktop.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.m_checkboxDesktop.Name = "m_checkboxDesktop";
            this.m_checkboxDesktop.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // GetUserOptionsPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_InstallLocationTextbox);
            this.Controls.Add(this.m_checkboxDesktop);
            this.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Name = "GetUserOptionsPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
