/*
 * Shows uninstall progress with one label and one progress bar, implementing
 * IHumbleGameProgressView. Injection stores the work item and creates the presenter with the game
 * from State. The overall and detail members share the same two controls, so whichever was set
 * last is displayed, and each progress value also rewrites the parent form's title. Commands,
 * status changes and the last-updated date are accepted and ignored, and detail display is
 * reported as unsupported.
 */
namespace TALNOVIO.Launcher.WorkItems.UninstallingGame {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Resources;


    using Microsoft.Practices.ObjectBuilder;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using TALNOVIO.CABUtilities;
    using TALNOVIO.Launcher.GameItems;
    using TALNOVIO.Launcher.CustomControls;
    using TALNOVIO.Utilities;

    [SmartPart]
    public class UninstallingProgressPanel : UserControl, IHumbleGameProgressView, ISynchronizeInvoke, ISmartPartInfoProvider {
        UninstallingGameProgressPresenter m_presenter;

        UninstallingGameWorkItem m_parentWorkItem;

        IProgressNotifier m_watchedProgressNotifier;

        private System.ComponentModel.IContainer components;
        private TALNOVIO.Launcher.CustomControls.XpProgressBar progressBar1;
        private System.Windows.Forms.Label labelOperationState;

        /// <summary>
        /// The presenter is created during injection, so the panel has a presenter as soon as the
        /// work item adds it.
        /// </summary>
        [InjectionMethod]
        public void Initialize(
            UninstallingGameWorkItem parentWorkItem,
            [State("UninstallingGame")] GameItem uninstallingGame)
        {
            this.m_parentWorkItem = parentWorkItem;
            this.m_presenter = new UninstallingGameProgressPresenter(this, parentWorkItem, uninstallingGame);
        }

        public GameItem UninstallingGame {
            // Reads State through the injected work item on every access, so it throws a null
            // reference if Initialize has not run.
            get { return this.m_parentWorkItem.State["UninstallingGame"] as GameItem; }
        }

        public UninstallingProgressPanel() {
            InitializeComponent();
        }

        #region IGameProgressView Members

        public IProgressNotifier WatchedProgressNotifier {
            get { return this.m_watchedProgressNotifier; }
            set { this.m_watchedProgressNotifier = value; }
        }

        public void SetValidCommands(IList<Command> validCommands, String fallbackText) {
        }

        #endregion

        public void SetStateStatus(GameItemState.Status newStatus) {
        }

        public String OverallOperationStateText {
            get { return labelOperationState.Text; }
            set {
                // The text is compared first so an unchanged value does not reassign the label.
                if (labelOperationState.Text != value) {
                    labelOperationState.Text = value;
                }
            }
        }

        public int OverallProgress {
            get { return progressBar1.Value; }
            set {
                // ParentForm is null while the panel is not hosted in a form; then only the bar is
                // updated, otherwise the title shows the value together with the game name.
                if (this.ParentForm != null) {
                    this.ParentForm.Text = TALNOVIO.Launcher.Resources.SR.LaunchingGameTitleProgress(value, this.UninstallingGame.DisplayName);
                }
                progressBar1.Value = value;
            }
        }

        public String OverallProgressText {
            get { return progressBar1.Text; }
            set { progressBar1.Text = value; }
        }

        /// <summary>
        /// Shares the label with OverallOperationStateText, so setting either replaces the other.
        /// </summary>
        public String DetailOperationStateText {
            get { return labelOperationState.Text; }
            set {
                if (labelOperationState.Text != value) {
                    labelOperationState.Text = value;
                }
            }
        }

        /// <summary>
        /// Shares the bar and the title update with OverallProgress.
        /// </summary>
        public int DetailProgress {
            get { return progressBar1.Value; }
            set {
                if (this.ParentForm != null) {
                    this.ParentForm.Text = TALNOVIO.Launcher.Resources.SR.LaunchingGameTitleProgress(value, this.UninstallingGame.DisplayName);
                }
                progressBar1.Value = value;
            }
        }

        public String DetailProgressText {
            get { return progressBar1.Text; }
            set { progressBar1.Text = value; }
        }

        public DateTime? LastUpdatedDate {
            // Always reports no date, and the setter discards what it is given.
            get { return default(DateTime?); }
            set { }
        }

        /// <summary>
        /// Tells the presenter that detail progress is not shown separately.
        /// </summary>
        public bool SupportsDetailProgressDisplay {
            get { return false; }
        }

        #region ISmartPartInfoProvider Members

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType) {
            // Returns a plain SmartPartInfo with nothing filled in, unlike the host view, which
            // sets a title.
            ISmartPartInfo ret = new SmartPartInfo();

            return ret;
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        void Self_Disposed(object sender, EventArgs e) {
            this.DestroyHandle();
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UninstallingProgressPanel));
            this.labelOperationState = new System.Windows.Forms.Label();
            this.progressBar1 = new TALNOVIO.Launcher.CustomControls.XpProgressBar();
            this.SuspendLayout();
            // 
            // labelOperationState
            // 
            resources.ApplyResources(this.labelOperationState, "labelOperationState");
            this.labelOperationState.BackColor = System.Drawing.Color.Transparent;
            this.labelOperationState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelOperationState.Name = "labelOperationState";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Animate = false;
            this.progressBar1.BackColor = System.Drawing.Color.Transparent;
            this.progressBar1.ColorText = System.Drawing.Color.Black;
            this.progressBar1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.progressBar1.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.progressBar1.HighlightColorTopEnd = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.progressBar1.HighlightColorTopStart = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(255)))), ((int)(((byte)(242)))), ((int)(((byte)(211)))));
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.RoundedCornerRadius = 9;
            this.progressBar1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(195)))), ((int)(((byte)(210)))));
            this.progressBar1.TextShadowAlpha = 0;
            // 
            // UninstallingProgressPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelOperationState);
            this.Controls.Add(this.progressBar1);
            this.Name = "UninstallingProgressPanel";
            this.ResumeLayout(false);

        }
    }
}
