namespace TALNOVIO.Launcher.WorkItems.UninstallingGame {
    using System;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using TALNOVIO.Launcher.GameItems;

    /// <summary>
    /// The confirmation step of the uninstall dialog: which game goes, and which folder will be
    /// deleted.
    /// </summary>
    [SmartPart]
    public class ConfirmPanel : UserControl {
        ConfirmPanelPresenter m_presenter;
        UninstallingGameWorkItem m_parentWorkItem;
        GameItem m_uninstallingGame;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelMainText;
        private System.Windows.Forms.Label labelWarningText;

        public ConfirmPanel() {
            InitializeComponent();
        }

        /// <summary>
        /// Called by ObjectBuilder when the panel is added to the work item's smart parts. The game
        /// comes from the work item state key "UninstallingGame".
        /// </summary>
        [InjectionMethod]
        public void Initialize(
            UninstallingGameWorkItem parentWorkItem,
            [State("UninstallingGame")] GameItem uninstallingGame)
        {
            // Runs during build-up, before OnLoad. If the panel is loaded without being built up
            // through the work item, both fields stay null.
            this.m_parentWorkItem = parentWorkItem;
            this.m_uninstallingGame = uninstallingGame;
        }

        public string MainText {
            get { return this.labelMainText.Text; }
            set { this.labelMainText.Text = value; }
        }

        public string WarningText {
            get { return this.labelWarningText.Text; }
            set { this.labelWarningText.Text = value; }
        }

        /// <summary>
        /// The presenter is created at load time, after injection has run.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            // base.OnLoad raises Load first, so Load handlers run before the presenter exists.
            base.OnLoad(e);

            // Built here rather than in the constructor because the work item and game are only
            // known once Initialize has run.
            this.m_presenter = new ConfirmPanelPresenter(this, this.m_parentWorkItem, this.m_uninstallingGame);
            this.m_presenter.OnViewReady();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.labelMainText = new System.Windows.Forms.Label();
            this.labelWarningText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelMainText
            // 
            this.labelMainText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelMainText.Location = new System.Drawing.Point(12, 12);
            this.labelMainText.Name = "labelMainText";
            this.labelMainText.Size = new System.Drawing.Size(376, 40);
            this.labelMainText.TabIndex = 0;
            // 
            // labelWarningText
            // 
            this.labelWarningText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.labelWarningText.Location = new System.Drawing.Point(12, 60);
            this.labelWarningText.Name = "labelWarningText";
            this.labelWarningText.Size = new System.Drawing.Size(376, 60);
            this.labelWarningText.TabIndex = 1;
            // 
            // ConfirmPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelMainText);
            this.Controls.Add(this.labelWarningText);
            this.Name = "ConfirmPanel";
            this.Size = new System.Drawing.Size(400, 130);
            this.ResumeLayout(false);
        }
    }
}
