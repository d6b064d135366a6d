/*
 * Hosts a single-game uninstall as a dialog: a deck workspace above Back, Next and Cancel buttons.
 * The object builder injects the parent work item and the game from State "UninstallingGame"
 * through Initialize. OnLoad then creates the presenter, which shows the confirm panel and, on
 * Next, the progress panel. Each panel is created through the work item's SmartParts so its own
 * injection runs, then shown in the deck workspace. GetSmartPartInfo supplies the window title and
 * default button.
 */
namespace TALNOVIO.Launcher.WorkItems.UninstallingGame {
    using System;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using TALNOVIO.CABUtilities;
    using TALNOVIO.Launcher.GameItems;
    using TALNOVIO.Launcher.SmartParts;

    [SmartPart]
    public class UninstallingGameView : GenericLauncherFormControl {

        UninstallingGameWorkItem m_parentWorkItem;
        UninstallingGamePresenter m_presenter;
        GameItem m_uninstallingGame;

        public GameItem UninstallingGame {
            get { return this.m_uninstallingGame; }
            protected set { this.m_uninstallingGame = value; }
        }

        public UninstallingGameView() {
            InitializeComponent();
            InitButtons();
        }

        /// <summary>
        /// The work item and game set here are used by InitializePresenter, the Show methods and
        /// GetSmartPartInfo, so injection has to have run before any of them.
        /// </summary>
        [InjectionMethod]
        public void Initialize(
            UninstallingGameWorkItem parentWorkItem,
            [State("UninstallingGame")] GameItem uninstallingGame)
        {
            this.m_parentWorkItem = parentWorkItem;
            this.UninstallingGame = uninstallingGame;
        }

        public void ShowConfirmView() {
            // Creating the panel through the work item's SmartParts lets its injection method
            // receive the same work item and game; the deck workspace then brings it to the front.
            ConfirmPanel confirmView = this.m_parentWorkItem.SmartParts.AddNew<ConfirmPanel>();
            this.mainWorkspace.Show(confirmView);
        }

        public void ShowUninstallProgressView() {
            UninstallingProgressPanel uninstallingProgressPanel = this.m_parentWorkItem.SmartParts.AddNew<UninstallingProgressPanel>();
            this.mainWorkspace.Show(uninstallingProgressPanel);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The presenter is built on load rather than in the constructor because the injected
            // fields are only set after construction.
            this.InitializePresenter();
        }

        void InitializePresenter() {
            this.m_presenter = new UninstallingGamePresenter(
                this,
                this.m_parentWorkItem,
                this.m_uninstallingGame);
            this.m_presenter.OnViewReady();
        }

        public override Microsoft.Practices.CompositeUI.SmartParts.ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType) {
            // Title and default button are set only when the base returns a WindowExSmartPartInfo;
            // any other result is passed back unchanged.
            WindowExSmartPartInfo ret = base.GetSmartPartInfo(smartPartInfoType) as WindowExSmartPartInfo;
            if (ret != null) {
                // The caption is built from the injected game's display name, so that game must
                // not be null here.
                ret.Title = TALNOVIO.Launcher.Resources.SR.UninstallWindowCaption(this.m_uninstallingGame.DisplayName);

                // need to set the default button because the view is a dialog-like thing.
                ret.AcceptButton = buttonNext;
            }
            return ret;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UninstallingGameView));
            this.buttonNext = new DotNetSkin.SkinControls.SkinButton();
            this.buttonBack = new DotNetSkin.SkinControls.SkinButton();
            this.mainWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.buttonCancel = new DotNetSkin.SkinControls.SkinButton();
            this.panelMain.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.mainWorkspace);
            resources.ApplyResources(this.panelMain, "panelMain");
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonBack);
            this.panelBottom.Controls.Add(this.buttonNext);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = false;
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.BackColor = System.Drawing.Color.Transparent;
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = false;
            // 
            // mainWorkspace
            // 
            resources.ApplyResources(this.mainWorkspace, "mainWorkspace");
            this.mainWorkspace.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mainWorkspace.Name = "mainWorkspace";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // UninstallingGameView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "UninstallingGameView";
            resources.ApplyResources(this, "$this");
            this.panelMain.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Designer-created UI elements
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The buttons are public so the presenter can attach click handlers and toggle their
        /// visibility and enabled state.
        /// </summary>
        public DotNetSkin.SkinControls.SkinButton buttonNext;
        public DotNetSkin.SkinControls.SkinButton buttonBack;
        public DotNetSkin.SkinControls.SkinButton buttonCancel;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace mainWorkspace;
        #endregion

    }
}
