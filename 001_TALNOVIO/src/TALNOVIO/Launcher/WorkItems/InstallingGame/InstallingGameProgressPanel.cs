/*
 * Hosts a label and a custom progress bar that show install progress for one game inside a CAB
 * work item. The object builder constructs the panel, then calls its injection method with the
 * parent installing work item and the game stored in that item's state, which creates the
 * presenter. Progress setters push values into the bar and, when the panel sits on a form, rewrite
 * the form's title with the percentage and game name. Members that the progress view interface
 * requires but this panel does not display are kept inert.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Utilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    [SmartPart]
    public class InstallingGameProgressPanel : UserControl, IHumbleGameProgressView, ISmartPartInfoProvider
    {
        /// <summary>
        /// Read from the parent work item's state on each access rather than cached, so it reflects
        /// whatever that item stores under the shared key; it needs Initialize to have run first,
        /// since the parent reference is null until then.
        /// </summary>
        public GameItem InstallingGame
        {
            get { return m_parentWorkItem.State[InstallingGameWorkItem.StateConstants.InstallingGame] as GameItem; }
        }

        private InstallingGameProgressPresenter m_presenter;
        private InstallingGameWorkItem m_parentWorkItem;
        private IProgressNotifier m_watchedProgressNotifier;

        public InstallingGameProgressPanel()
        {
            InitializeComponent();
        }

        private void Self_Disposed(object sender, EventArgs e)
        {
            DestroyHandle();
        }

        /// <summary>
        /// Called by ObjectBuilder after construction when the panel is added to a work item; the
        /// State attribute pulls the game from the work item's state under the same key the work
        /// item writes.
        /// </summary>
        [Microsoft.Practices.ObjectBuilder.InjectionMethod]
        public void Initialize(InstallingGameWorkItem parentWorkItem, [State(InstallingGameWorkItem.StateConstants.InstallingGame)] GameItem installingGame)
        {
            m_parentWorkItem = parentWorkItem;
            m_presenter = new InstallingGameProgressPresenter(this, parentWorkItem, installingGame);
        }

        #region IGameProgressView Members

        /// <summary>
        /// Only stored for whoever sets it; nothing in this panel reads it back.
        /// </summary>
        public IProgressNotifier WatchedProgressNotifier
        {
            get { return m_watchedProgressNotifier; }
            set { m_watchedProgressNotifier = value; }
        }
        public void SetValidCommands(IList<Command> validCommands, string fallbackText)
        {
        }
        public void SetStateStatus(GameItemState.Status newStatus)
        {
        }

        #endregion

        #region IHumbleGameProgressView Members

        public string OverallOperationStateText
        {
            get { return labelOperationState.Text; }
            set
            {
                if (labelOperationState.Text != value)
                {
                    labelOperationState.Text = value;
                }
            }
        }
        /// <summary>
        /// The title update runs before the bar value is set and is skipped while the panel has no
        /// parent form, for example before it is shown. It reads InstallingGame, so it also relies
        /// on Initialize having run.
        /// </summary>
        public int OverallProgress
        {
            get { return progressBar1.Value; }
            set
            {
                if (ParentForm != null)
                {
                    ParentForm.Text = TALNOVIO.Launcher.Resources.SR.LaunchingGameTitleProgress(value, InstallingGame.DisplayName);
                }
                progressBar1.Value = value;
            }
        }
        public string OverallProgressText
        {
            get { return progressBar1.Text; }
            set { progressBar1.Text = value; }
        }

        /// <summary>
        /// The detail text and progress members write to the same label and bar as the overall
        /// ones, so whichever is set last is what the user sees.
        /// </summary>
        public string DetailOperationStateText
        {
            get { return labelOperationState.Text; }
            set
            {
                if (labelOperationState.Text != value)
                {
                    labelOperationState.Text = value;
                }
            }
        }
        public int DetailProgress
        {
            get { return progressBar1.Value; }
            set
            {
                if (ParentForm != null)
                {
                    ParentForm.Text = TALNOVIO.Launcher.Resources.SR.LaunchingGameTitleProgress(value, InstallingGame.DisplayName);
                }
                progressBar1.Value = value;
            }
        }
        public string DetailProgressText
        {
            get { return progressBar1.Text; }
            set { progressBar1.Text = value; }
        }

        /// <summary>
        /// Always reports no date and discards assigned values.
        /// </summary>
        public DateTime? LastUpdatedDate
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public bool SupportsDetailProgressDisplay
        {
            get { return false; }
        }

        #endregion

        #region ISmartPartInfoProvider Members

        /// <summary>
        /// Ignores the requested info type and returns a new default SmartPartInfo on each call.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return new SmartPartInfo();
        }

        #endregion

        #region Dispose

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer-created components only on explicit disposal, not from a finalizer,
        /// before the base control releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallingGameProgressPanel));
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
            // InstallingGameProgressPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelOperationState);
            this.Controls.Add(this.progressBar1);
            this.Name = "InstallingGameProgressPanel";
            this.ResumeLayout(false);

        }

        #endregion

        private TALNOVIO.Launcher.CustomControls.XpProgressBar progressBar1;
        private System.Windows.Forms.Label labelOperationState;
    }
}
