/*
 * A WinForms control that hosts a game install wizard. A DeckWorkspace inside panelMain shows one
 * step panel at a time: manifest download progress, confirm, user options, install progress or
 * finalize. Next, Customize and Cancel buttons sit in the bottom panel. The object builder first
 * calls Initialize with the parent work item and the game. OnLoad then builds the presenter and
 * hands it this view. ValidateUserOptions reads the options panel if it was ever shown and falls
 * back to defaults otherwise.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TALNOVIO.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.GameItems;
using DotNetSkin.SkinControls;
using System;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    using Properties = TALNOVIO.Launcher.Properties;

    [SmartPart]
    public class InstallingGameView : UserControl, ISmartPartInfoProvider
    {
        private InstallingGameWorkItem m_parentWorkItem;
        private InstallingGamePresenter m_presenter;
        private GameItem m_installingGame = null;
        /// <summary>
        /// Created on first use and then kept. Reopening the options step shows the same panel
        /// instance, and null means the step was never shown.
        /// </summary>
        private GetUserOptionsPanel m_getUserOptionsView = null;

        private IContainer components = null;
        public Panel panelMain;
        public ButtonPanel panelBottom;
        private DeckWorkspace mainWorkspace;
        public SkinButton buttonNext;
        public SkinButton buttonCustomize;
        public SkinButton buttonCancel;

        public GameItem InstallingGame
        {
            get { return m_installingGame; }
            protected set { m_installingGame = value; }
        }

        public InstallingGameView()
        {
            InitializeComponent();
            BackColor = Constants.ColorConstants.Background;
            BackColor = Color.FromArgb(26, 22, 45);

            buttonCustomize.setButtonSkinImage(Properties.Resources.ButtonImage);
            buttonCustomize.ForeColor = Color.White;

            buttonNext.setButtonSkinImage(Properties.Resources.ButtonImage);
            buttonNext.ForeColor = Color.White;

            buttonCancel.setButtonSkinImage(Properties.Resources.ButtonImage);
            buttonCancel.ForeColor = Color.White;
        }

        /// <summary>
        /// The object builder calls this after construction. The game comes from the work item's
        /// "InstallingGame" state entry. It has to run before OnLoad, because the presenter and the
        /// panels read these fields.
        /// </summary>
        [InjectionMethod]
        public void Initialize(InstallingGameWorkItem parentWorkItem, [State("InstallingGame")]GameItem installingGame)
        {
            m_parentWorkItem = parentWorkItem;
            InstallingGame = installingGame;
        }

        public void ShowDownloadingInstallManifestProgressView()
        {
            // AddNew registers the panel in the work item's SmartParts, so the builder injects its
            // dependencies. Each call creates a fresh panel.
            DownloadingInstallManifestProgressPanel dlgView = m_parentWorkItem.SmartParts.AddNew<DownloadingInstallManifestProgressPanel>();
            mainWorkspace.Show(dlgView);
        }

        public void ShowConfirmView()
        {
            // Unlike the progress panels, this panel is created directly and initialized by hand
            // with the work item and the game.
            ConfirmPanel confirmView = new ConfirmPanel();
            confirmView.Initialize(m_parentWorkItem, m_installingGame);
            mainWorkspace.Show(confirmView);
        }

        public void ShowInstallProgressView()
        {
            InstallingGameProgressPanel progressView = m_parentWorkItem.SmartParts.AddNew<InstallingGameProgressPanel>();
            mainWorkspace.Show(progressView);
        }

        public void ShowFinalizeView(string text, bool showAcctManagementLink)
        {            
            FinalizePanel finalView = new FinalizePanel();
            finalView.Initialize(m_parentWorkItem, m_installingGame, text, showAcctManagementLink);

            mainWorkspace.Show(finalView);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializePresenter();
        }

        private void InitializePresenter()
        {
            // Built on load rather than in the constructor, since the injected fields are null
            // until Initialize has run.
            m_presenter = new InstallingGamePresenter(this, m_parentWorkItem, m_installingGame);
            m_presenter.OnViewReady();
        }

        public void ShowGetUserOptionsView()
        {
            if (m_getUserOptionsView == null)
            {
                m_getUserOptionsView = new GetUserOptionsPanel();
                m_getUserOptionsView.Initialize(m_parentWorkItem, m_installingGame);                
            }

            mainWorkspace.Show(m_getUserOptionsView);
        }

        public string ValidateUserOptions(out bool shouldInstallDesktopShortcuts,
            out bool shouldInstallStartMenuShortcuts, out string directory)
        {
            // With no options panel, the method returns null and uses defaults: both shortcut
            // flags true and the ready-to-install state's default directory. It throws if the
            // game's current state is any other type.
            if (m_getUserOptionsView == null)
            {
                shouldInstallDesktopShortcuts = true;
                shouldInstallStartMenuShortcuts = true;
                GameItem.ReadyToInstallState readyToInstallState = InstallingGame.CurrentGameState as GameItem.ReadyToInstallState;
                if (readyToInstallState == null)
                {
                    throw new InvalidOperationException("Not in readyToInstallState.");
                }
                directory = readyToInstallState.DefaultInstallDirectory;
                return null;
            }

            // Outputs and the return value come straight from the options panel.
            return m_getUserOptionsView.ValidateUserOptions(out shouldInstallDesktopShortcuts, 
                out shouldInstallStartMenuShortcuts, out directory);
        }

        #region ISmartPartInfoProvider Members
        public ISmartPartInfo GetSmartPartInfo(System.Type smartPartInfoType)
        {
            // Matches WindowExSmartPartInfo itself and any base type or interface it has, so a
            // request for a more general info type also gets the window settings.
            if (smartPartInfoType.IsAssignableFrom(typeof(CABUtilities.WindowExSmartPartInfo)))
            {
                CABUtilities.WindowExSmartPartInfo info = new CABUtilities.WindowExSmartPartInfo();
                // The icon is read from LauncherShell's resources, so this window uses the shell's
                // icon.
                ComponentResourceManager resources = new ComponentResourceManager(typeof(LauncherShell));

                info.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
                info.MaximizeBox = false;
                info.MinimizeBox = false;
                info.ControlBox = true;
                info.Modal = false;
                // Uses m_installingGame, so Initialize must have run before the workspace asks for
                // this info.
                info.Title = Resources.SR.InstallWindowCaption(m_installingGame.DisplayName);
                info.BorderStyle = FormBorderStyle.FixedSingle;
                info.StartPosition = FormStartPosition.CenterScreen;
                // Pressing Enter in the window clicks Next.
                info.AcceptButton = buttonNext;
                
                return info;
            }

            // Any other requested info type gets a plain SmartPartInfo with default settings.
            return new SmartPartInfo();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// panelMain is anchored on all four sides, so it grows with the control. Each
        /// ApplyResources call runs after the explicit values and can replace them with values from
        /// the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InstallingGameView));
            this.buttonNext = new SkinButton();
            this.buttonCustomize = new SkinButton();
            this.mainWorkspace = new DeckWorkspace();
            this.buttonCancel = new SkinButton();
            this.panelMain = new Panel();
            this.panelBottom = new ButtonPanel();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.panelMain.BackColor = Color.White;
            this.panelMain.Location = new Point(24, 24);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(463, 187);
            this.panelMain.TabIndex = 4;
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Controls.Add(this.mainWorkspace);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = Color.FromArgb(219, 219, 219);
            this.panelBottom.BackgroundImage = ((Image)(resources.GetObject("panelBottom.BackgroundImage")));
            this.panelBottom.BackgroundImageLayout = ImageLayout.Stretch;
            this.panelBottom.Location = new Point(24, 211);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.RoundCorner = true;
            this.panelBottom.Size = new Size(463, 60);
            this.panelBottom.TabIndex = 16;
            this.panelBottom.UseBackground = true;
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonCustomize);
            this.panelBottom.Controls.Add(this.buttonNext);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.BackColor = Color.Transparent;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = false;
            // 
            // buttonCustomize
            // 
            resources.ApplyResources(this.buttonCustomize, "buttonCustomize");
            this.buttonCustomize.BackColor = Color.Transparent;
            this.buttonCustomize.Name = "buttonCustomize";
            this.buttonCustomize.UseVisualStyleBackColor = false;
            // 
            // mainWorkspace
            // 
            resources.ApplyResources(this.mainWorkspace, "mainWorkspace");
            this.mainWorkspace.ForeColor = SystemColors.ControlText;
            this.mainWorkspace.Name = "mainWorkspace";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = Color.Transparent;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // InstallingGameView
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.bg_gradient;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelMain);
            this.Name = "InstallingGameView";
            this.Size = new Size(511, 295);
            resources.ApplyResources(this, "$this");
            this.panelMain.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
