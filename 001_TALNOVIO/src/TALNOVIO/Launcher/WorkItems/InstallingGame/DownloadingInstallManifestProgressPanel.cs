/*
 * Shows a single progress bar while the install manifest downloads and passes it to a presenter
 * that drives it. The CompositeUI ObjectBuilder calls Initialize, through its InjectionMethod
 * attribute, with the work item and the game taken from the work item's "InstallingGame" state.
 * OnLoad then builds the presenter from those two values, so injection has to happen before the
 * panel loads. The overall and detail progress members both write the same bar, and the
 * state-text, date, command and status members discard what they are given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.WorkItems.InstallingGame
{
    /// <summary>
    /// ISynchronizeInvoke needs no code here because the inherited Control members already
    /// implement it.
    /// </summary>
    public class DownloadingInstallManifestProgressPanel : UserControl, IHumbleGameProgressView, IGameProgressView, ISynchronizeInvoke
    {
        private DownloadingInstallManifestProgressPresenter m_presenter;
        private InstallingGameWorkItem m_parentWorkItem;
        private GameItem m_installingGame;

        /// <summary>
        /// Only stored and handed back by WatchedProgressNotifier; nothing else in this class reads
        /// it.
        /// </summary>
        private IProgressNotifier m_watchedProgressNotifier;

        private System.ComponentModel.IContainer components;
        private TALNOVIO.Launcher.CustomControls.XpProgressBar progressBar1;
        private System.Windows.Forms.Label labelOperationState;

        public DownloadingInstallManifestProgressPanel()
        {
            InitializeComponent();

            System.Drawing.Size size = this.Size;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The presenter is created here and not in the constructor because Initialize runs
            // after construction; if it has not run, both arguments are still null.
            m_presenter = new DownloadingInstallManifestProgressPresenter(this, m_parentWorkItem, m_installingGame);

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



        #region IGameProgressView Members

        /// <summary>
        /// The getter always returns an empty string and the setter drops its value, so
        /// labelOperationState is never written from code here.
        /// </summary>
        public string OverallOperationStateText
        {
            get
            {
                return ""; 
            }
            set
            {
            }
        }

		/// <summary>
		/// Shares progressBar1 with DetailProgress, so the last writer wins: setting this to 40 and
		/// then DetailProgress to 70 shows 70, and both getters return 70.
		/// </summary>
		public int OverallProgress
		{
			get
			{
				return this.progressBar1.Value;
			}
			set
			{
				this.progressBar1.Value = value;
			}
		}

		/// <summary>
		/// Shares the bar's Text with DetailProgressText, so the last value written is the one
		/// shown and read back.
		/// </summary>
		public string OverallProgressText
		{
			get
			{
				return this.progressBar1.Text;
			}
			set
			{
				this.progressBar1.Text = value;
			}
		}

		public string DetailOperationStateText
		{
			get
			{
                return "";
			}
			set
			{
				//Do nothing, we are bypassing the Detail Progress Bar feature
			}
		}

		public int DetailProgress
		{
			get
			{
				return this.progressBar1.Value;
			}
			set
			{
				this.progressBar1.Value = value;
			}
		}

        public string DetailProgressText
        {
            get 
            {
                return this.progressBar1.Text;
            }
            set 
            {
                this.progressBar1.Text = value;
            }
        }
		
		/// <summary>
		/// Always reads as null, whatever was assigned.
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

		/// <summary>
		/// False tells callers that detail progress has no separate display and lands on the same
		/// bar.
		/// </summary>
		public bool SupportsDetailProgressDisplay
        {
            get { return false; }
        }

		public IProgressNotifier WatchedProgressNotifier
		{
			get
			{
				return m_watchedProgressNotifier;
			}
			set
			{
				m_watchedProgressNotifier = value;
			}
		}

        /// <summary>
        /// Commands and fallback text are ignored because this panel shows no command buttons.
        /// </summary>
        public void SetValidCommands(IList<TALNOVIO.Launcher.GameItems.Command> validCommands, string fallbackText)
        {
            // do nothing
        }

        public void SetStateStatus(TALNOVIO.Launcher.GameItems.GameItemState.Status newStatus)
        {
            //do nothing
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The presenter lets go of the game, so the install's later progress events no longer
            // reach this closed panel.
            if (disposing && m_presenter != null)
            {
                m_presenter.GameItem = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadingInstallManifestProgressPanel));
            this.labelOperationState = new System.Windows.Forms.Label();
            this.progressBar1 = new TALNOVIO.Launcher.CustomControls.XpProgressBar();
            this.SuspendLayout();
            // 
            // labelOperationState
            // 
            resources.ApplyResources(this.labelOperationState, "labelOperationState");
            this.labelOperationState.BackColor = System.Drawing.Color.Transparent;
            this.labelOperationState.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.labelOperationState.Name = "labelOperationState";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Animate = false;
            this.progressBar1.BackColor = System.Drawing.Color.Transparent;
            this.progressBar1.ColorText = System.Drawing.Color.Black;
            this.progressBar1.EndColor = System.Drawing.Color.FromArgb(10, 238, 255);
            this.progressBar1.HighlightColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.progressBar1.HighlightColorTopEnd = System.Drawing.Color.FromArgb(0, 192, 192);
            this.progressBar1.HighlightColorTopStart = System.Drawing.Color.FromArgb(90, 255, 242, 211);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.RoundedCornerRadius = 9;
            this.progressBar1.StartColor = System.Drawing.Color.FromArgb(8, 195, 210);
            this.progressBar1.TextShadowAlpha = 0;
            // 
            // DownloadingInstallManifestProgressPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelOperationState);
            this.Controls.Add(this.progressBar1);
            this.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Name = "DownloadingInstallManifestProgressPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
    }
}
