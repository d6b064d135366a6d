/*
 * Shows a game's install, update and launch progress in a window hosted by the composite UI
 * framework, and forwards button clicks to a LaunchingGamePresenter. The framework builds the
 * view, then calls Initialize with the parent work item and the game from work item state;
 * Initialize creates the presenter before assigning the game. The presenter pushes text and
 * percentages in through the progress properties. The game's state-change event drives
 * RefreshButtonStates, which switches button labels, enablement and checkbox visibility. An
 * expandable detail panel shows the game's patch notes in an embedded browser and resizes the host
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using TALNOVIO.CABUtilities;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.WorkItems.LaunchingGame
{
	/// <summary>
	/// Summary description for LaunchingGameView.
	/// </summary>
	[SmartPart]
	public class LaunchingGameView : UserControl, IHumbleGameProgressView, ISmartPartInfoProvider, ICloneable
	{
        private LaunchingGamePresenter m_presenter;
        private GameItem m_launchingGame;
        private WorkItems.LaunchingGame.LaunchingGameWorkItem m_parentWorkItem;
        /// <summary>
        /// Tracks whether the patch-notes panel is open; ToggleExpansion reads it to pick a
        /// direction, so it must stay in step with panelDetail.Visible and the form size.
        /// </summary>
        private bool m_detailsVisible = false;
        /// <summary>
        /// Once true, the launch-when-complete checkbox stays hidden, because RefreshButtonStates
        /// checks this flag before showing it again.
        /// </summary>
        private bool m_forceLaunchWhenReady = false;
        private IProgressNotifier m_watchedProgressNotifier;
        /// <summary>
        /// Backing copies of the detail texts; the getters return these rather than reading the
        /// controls.
        /// </summary>
        private string m_detailOperationStateText;
        private string m_detailProgressText;

        private System.ComponentModel.IContainer components;
		private DotNetSkin.SkinControls.SkinButton buttonClose;
		private XpProgressBar progressBar1;
		private System.Windows.Forms.Label labelOperationState;
		private System.Windows.Forms.CheckBox m_launchWhenCompleteCheckbox;
		private DotNetSkin.SkinControls.SkinButton m_expandButton;
		private DotNetSkin.SkinControls.SkinButton m_playButton;
		private System.Windows.Forms.LinkLabel m_expandLabel;
        public ButtonPanel panelBottom;
        private Panel panel1;
        private XpProgressBar detailProgressBar;
        private ExtendedWebBrowser extendedWebBrowser1;
        private ButtonPanel panelDetail;
        private Label labelDetailOperationState;
        private Panel panel3;
        private Panel panel2;
        private Panel panel4;

        public bool ShouldLaunchWhenUpdateComplete
        {
            get
            {
                return m_launchWhenCompleteCheckbox.Checked;
            }
            set
            {
                m_launchWhenCompleteCheckbox.Checked = value;
            }
        }

        public bool ForceLaunchWhenReady
        {
            get
            {
                return m_forceLaunchWhenReady;
            }
            set
            {
                // Only a real change does anything. Setting true ticks the checkbox, which raises
                // CheckedChanged and so runs m_launchWhenCompleteCheckbox_CheckedChanged, then
                // hides it; setting false later leaves the checkbox ticked and hidden.
                if (m_forceLaunchWhenReady != value)
                {
                   m_forceLaunchWhenReady = value;

                    if (m_forceLaunchWhenReady)
                    {
                        m_launchWhenCompleteCheckbox.Checked = true;
                        m_launchWhenCompleteCheckbox.Visible = false;
                    }
                }
            }
        }

        public GameItem LaunchingGame
        {
            get
            {
                return m_launchingGame;
            }
            set
            {
                // Reference comparison, so reassigning the same game neither pushes it to the
                // presenter again nor reloads the browser. m_presenter must already exist here,
                // which is why Initialize builds it first.
                if (m_launchingGame != value)
                {
                    m_launchingGame = value;
                    m_presenter.GameItem = m_launchingGame;

                    // A game with a patch notes address loads it into the browser; a null game or
                    // one without notes resets the browser to the same relative Uri the designer
                    // code uses.
                    if (m_launchingGame != null && m_launchingGame.PatchNotesUrl != null)
                    {
                        extendedWebBrowser1.Url = new Uri(m_launchingGame.PatchNotesUrl);
                    }
                    else
                    {
                        extendedWebBrowser1.Url = new Uri("", UriKind.Relative);
                    }
                }
            }
        }


		public LaunchingGameView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Must follow InitializeComponent, because the designer code sets ErrorURL to null.
            extendedWebBrowser1.ErrorURL = Constants.LauncherErrorURL;


			// Hooks the view's own Disposed event so the native window handle is released when the
			// control is disposed.
			this.Disposed += new EventHandler(Self_Disposed);            

            this.BackColor = TALNOVIO.Launcher.Constants.ColorConstants.Background;
            this.BackColor = Color.FromArgb(26, 22, 45);

            buttonClose.setButtonSkinImage(Launcher.Properties.Resources.ButtonImage);
            buttonClose.ForeColor = System.Drawing.Color.White;

            m_playButton.setButtonSkinImage(Launcher.Properties.Resources.ButtonImage);
            m_playButton.ForeColor = System.Drawing.Color.White;

            // The view starts collapsed, so the expand button starts with the down image;
            // ToggleExpansion swaps it for the up image and back.
            m_expandButton.setButtonSkinImage(Launcher.Properties.Resources.DownButton, System.Drawing.Rectangle.FromLTRB(0,0,0,0));
		}

		private void Self_Disposed(object sender, EventArgs e)
		{
			//destroy unmanaged code window
			DestroyHandle();
		}


        /// <summary>
        /// Called by ObjectBuilder after construction, with the game taken from the work item state
        /// entry named LaunchingGame. launchingGame must not be null, since its state and
        /// PatchNotesUrl are read directly below.
        /// </summary>
        [InjectionMethod]
        public void Initialize(LaunchingGameWorkItem parentWorkItem, [State("LaunchingGame")]GameItem launchingGame)
        {
            m_parentWorkItem = parentWorkItem;
            m_presenter = new LaunchingGamePresenter(this, parentWorkItem);

            this.LaunchingGame = launchingGame;

            // Sets an initial button state from CurrentGameState; the RefreshButtonStates call at
            // the end recomputes it from CurrentState and the game state, so that result is what
            // stands.
            if (m_launchingGame.CurrentGameState is GameItem.ICanRunState)
            {
                EnablePlayButton();
                m_launchWhenCompleteCheckbox.Visible = false;
            }
            else
            {
                DisablePlayButton();
                m_launchWhenCompleteCheckbox.Visible = true;
            }

            // The detail panel starts hidden and without the background the designer gave it,
            // matching m_detailsVisible's initial false.
            m_expandLabel.Text = SR.LaunchingGameViewDetails;
            panelDetail.Visible = false;
            panelDetail.UseBackground = false;
            
            // Without patch notes there is nothing to expand, so both expansion controls are
            // hidden and the user cannot reach ToggleExpansion.
            if (m_launchingGame.PatchNotesUrl == null)
            {
                m_expandLabel.Visible = false;
                m_expandButton.Visible = false;
            }

            // Subscribed here and removed in Dispose; each state change reruns
            // RefreshButtonStates.
            LaunchingGame.StateMachineStateChanged += new TALNOVIO.Launcher.StateMachine.StateMachineStateChangedEventHandler(LaunchingGame_StateMachineStateChanged);

            RefreshButtonStates();
        }

        private void LaunchingGame_StateMachineStateChanged(object sender, TALNOVIO.Launcher.StateMachine.StateMachineStateChangedEventArgs args)
        {
            RefreshButtonStates();
        }

        /// <summary>
        /// Branches are checked in order and the first match wins. Runnable states enable Play and
        /// hide the checkbox. A launch delay disables Play and hides the checkbox. Updating or
        /// repairing makes the close button read Cancel, while installing or downloading keep it as
        /// Close. Those states and any unmatched one disable Play and show the detail bar and,
        /// unless ForceLaunchWhenReady is set, the checkbox.
        /// </summary>
        public void RefreshButtonStates()
        {
            // exited the game?
            if(m_launchingGame.CurrentState is GameItem.ICanRunState)
            {
                buttonClose.Text = SR.LaunchingGameButtonClose;

                EnablePlayButton();
                m_launchWhenCompleteCheckbox.Visible = false;

                if (m_launchingGame.CurrentGameState is GameItem.ReadyToPlayPatchableState ||
                    m_launchingGame.CurrentGameState is GameItem.ReadyToPlayState)
                {
                    // Goes through the OverallProgress setter, so the host form title also shows
                    // 100; the detail bar is filled and then hidden.
                    OverallProgress = 100;
                    OverallProgressText = "100%";
                    DetailProgress = 100;
                    detailProgressBar.Visible = false;
                }
            }
            else if (m_launchingGame.CurrentState is GameItem.LaunchDelayState)
            {
                DisablePlayButton();
                m_launchWhenCompleteCheckbox.Visible = false;
                detailProgressBar.Visible = true;
            }
            else if (m_launchingGame.CurrentGameState is GameItem.ApplyingUpdatesState ||
                  m_launchingGame.CurrentGameState is GameItem.RepairingState)
            {
                buttonClose.Text = SR.LaunchingGameButtonCancel;

                DisablePlayButton();
                if (!m_forceLaunchWhenReady)
                {
                    m_launchWhenCompleteCheckbox.Visible = true;
                }
                detailProgressBar.Visible = true;
            }
            else if (m_launchingGame.CurrentGameState is GameItem.InstallingState ||
                     m_launchingGame.CurrentGameState is GameItem.DownloadingUpdatesState)
            {
                buttonClose.Text = SR.LaunchingGameButtonClose;

                DisablePlayButton();
                if (!m_forceLaunchWhenReady)
                {
                    m_launchWhenCompleteCheckbox.Visible = true;
                }
                detailProgressBar.Visible = true;
            }
            // should never get here.  something's broken or we're not paying attention
            else
            {
                buttonClose.Text = SR.LaunchingGameButtonCancel;

                DisablePlayButton();
                if (!m_forceLaunchWhenReady)
                {
                    m_launchWhenCompleteCheckbox.Visible = true;
                }
                detailProgressBar.Visible = true;
            }
        }

        #region Method through which the LaunchingGamePresenter can set the state of the view

        public void SetPlayButtonText(string sPlayText)
        {
            m_playButton.Text = sPlayText;
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal by target and method,
        /// so the default handler that calls the presenter is detached before newHandler is added.
        /// After the first swap the default is already gone, and earlier replacement handlers stay
        /// attached alongside the new one.
        /// </summary>
        public void ChangePlayButtonClickHandler(EventHandler newHandler)
        {
            m_playButton.Click -= new EventHandler(m_playButton_Click);
            m_playButton.Click += newHandler;
        }

        /// <summary>
        /// Same swap as for the Play button, detaching the default handler that calls
        /// m_presenter.Close.
        /// </summary>
        public void ChangeButtonCloseHandler(EventHandler newHandler)
        {
            buttonClose.Click -= new EventHandler(buttonClose_Click);
            buttonClose.Click += newHandler;
        }

        public void EnablePlayButton()
        {
            m_playButton.Enabled = true;
            m_playButton.ForeColor = Color.White;
        }

        /// <summary>
        /// Dims the text as well as disabling, since the skinned button is drawn with its
        /// ForeColor; EnablePlayButton reverses both changes.
        /// </summary>
        public void DisablePlayButton()
        {
            m_playButton.Enabled = false;
            m_playButton.ForeColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Nothing in this view re-enables the close button once this has run.
        /// </summary>
        public void DisableCancelButton()
        {
            buttonClose.Enabled = false;
            buttonClose.ForeColor = Color.WhiteSmoke;
        }
        #endregion

        #region IHumbleGameProgressView Members

        public IProgressNotifier WatchedProgressNotifier
        {
            get
            {
                return this.m_watchedProgressNotifier;
            }
            set
            {
                this.m_watchedProgressNotifier = value;
            }
        }

        public void SetValidCommands(IList<Command> validCommands, string fallbackText)
        {
            // We'll just ignore the commands that are presented.  We're not going to implment the 
            // command pattern to provide additional commands to the launching game window.
        }

        /// <summary>
        /// A no-op; the view follows the game's state through the state-change event and
        /// RefreshButtonStates instead.
        /// </summary>
        public void SetStateStatus(GameItemState.Status newStatus)
        {
            return;
        }
        #endregion

        #region Callback methods for LaunchingGameView Controls

        private void buttonClose_Click(object sender, EventArgs e)
        {
            m_presenter.Close();
        }
        #endregion

        #region IProgressView Members

        public string OverallOperationStateText
        {
            get
            {
                return labelOperationState.Text;
            }
            set
            {
                if (labelOperationState.Text != value)
                {
                    labelOperationState.Text = value;
                }
            }
        }

        public int OverallProgress
        {
            get
            {
                return progressBar1.Value;
            }
            set
            {
                // Change the window text
                if (this.ParentForm != null)
                {
                    ParentForm.Text = SR.LaunchingGameTitleProgress(value, this.LaunchingGame.DisplayName);
                }

                progressBar1.Value = value;
            }
        }

        public string OverallProgressText
        {
            get
            {
                return progressBar1.Text;
            }
            set
            {
                progressBar1.Text = value;
            }
        }

        public string DetailOperationStateText
        {
            get
            {
                return m_detailOperationStateText;
            }
            set
            {
                // The field is stored even when the label already matches, so the getter returns
                // the last value given.
                m_detailOperationStateText = value;

                if (labelDetailOperationState.Text != value)
                {
                    labelDetailOperationState.Text = value;
                }
            }
        }

        public int DetailProgress
        {
            get
            {
                return detailProgressBar.Value;
            }
            set
            {
                detailProgressBar.Value = value;
            }
        }

        public string DetailProgressText
        {
            get
            {
                return m_detailProgressText;
            }
            set
            {
                m_detailProgressText = value;
                detailProgressBar.Text = value;
            }
        }

        public DateTime? LastUpdatedDate
        {
            get
            {
                // we don't track this yet.  Could be a launcher feature if it turns out that's 
                // what players want.  It would show when a game was last run
                return default(DateTime?);
            }
            set
            {
                // Ignore
            }
        }

        public bool SupportsDetailProgressDisplay
        {
            get
            {
                // we always supprt this. This is a launcher specific, non-"patchable" game feature
                return true;
            }
        }
		#endregion

		#region ISmartPartInfoProvider Members

		/// <summary>
		/// The framework passes the info type it wants. When that type is WindowExSmartPartInfo or
		/// one of its base types, this describes a fixed-size, centred, non-modal window with the
		/// shell's icon and a caption that differs for patchable games; any other request gets a
		/// default SmartPartInfo.
		/// </summary>
		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			if (smartPartInfoType.IsAssignableFrom(typeof(TALNOVIO.CABUtilities.WindowExSmartPartInfo)))
			{
				TALNOVIO.CABUtilities.WindowExSmartPartInfo info = new TALNOVIO.CABUtilities.WindowExSmartPartInfo();
				
                // The icon is read from LauncherShell's resources, so this window shows the same
                // icon as the shell.
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LauncherShell));                
                info.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

				info.MaximizeBox = false;
                info.MinimizeBox = true;
				info.ControlBox = false;
                info.Modal = false;
                if (LaunchingGame.IsPatchable)
				    info.Title = SR.LaunchingAPatchableGameCaption(this.LaunchingGame.DisplayName);
                else
                    info.Title = SR.LaunchingAGameCaption(this.LaunchingGame.DisplayName);                
				info.BorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				info.StartPosition = FormStartPosition.CenterScreen;
				return info;
			}

			return new SmartPartInfo();
		}
		#endregion

        private void m_expandButton_Click(object sender, EventArgs e)
        {
            ToggleExpansion();
        }

        /// <summary>
        /// Flips between collapsed and expanded. The two form heights differ by 575 - 281 = 294,
        /// the same amount taken from or added to the view's height, so the view keeps filling the
        /// form. Minimum and maximum are set equal to lock the form at each size, and ParentForm
        /// must be set when this runs.
        /// </summary>
        private void ToggleExpansion()
        {
            if (m_detailsVisible)
            {
                m_detailsVisible = false;

                panelDetail.Visible = false;

                m_expandButton.setButtonSkinImage(Launcher.Properties.Resources.DownButton, System.Drawing.Rectangle.FromLTRB(0, 0, 0, 0));
                m_expandButton.Invalidate();

                m_expandLabel.Text = SR.LaunchingGameViewDetails;
                panelBottom.RoundCorner = true;


                this.ParentForm.MaximumSize = new Size(588, 281);
                this.ParentForm.MinimumSize = new Size(588, 281);
                this.ParentForm.Size = new Size(588, 281);
                this.Size = new Size(this.Size.Width, this.Size.Height - 294);

                
            }
            else
            {
                // we're opening the change log if its not open...  do some logging.
                LauncherWorkItem launcherWorkItem = m_parentWorkItem.RootWorkItem as LauncherWorkItem;
                // Opening is logged only when the root work item is a LauncherWorkItem; closing is
                // not logged.
                if (launcherWorkItem != null)
                {
                    launcherWorkItem.MetricsLogger.PatchNotesExpanded(m_launchingGame.ID);
                }

                // Reloads the patch notes each time the panel opens, rather than showing only what
                // loaded when the game was assigned.
                extendedWebBrowser1.Refresh(WebBrowserRefreshOption.Completely);

                m_detailsVisible = true;
                panelDetail.Visible = true;

                m_expandButton.setButtonSkinImage(Launcher.Properties.Resources.UpButton, System.Drawing.Rectangle.FromLTRB(0,0,0,0));
                m_expandButton.Invalidate();

                m_expandLabel.Text = SR.LaunchingGameHideDetails;
                // The bottom panel uses square corners while the details are open and round ones
                // when they are closed.
                panelBottom.RoundCorner = false;

                this.ParentForm.MaximumSize = new Size(588, 575);
                this.ParentForm.MinimumSize = new Size(588, 575);
                this.ParentForm.Size = new Size(588, 575);
                this.Size = new Size(this.Size.Width, this.Size.Height + 294);
            }
        }

		private void m_playButton_Click(object sender, EventArgs e)
		{
			m_presenter.PlayButtonPushed();
		}

		private void m_detailsLabel_Click(object sender, EventArgs e)
		{
			ToggleExpansion();
		}

		/// <summary>
		/// Extra handlers run after the view's own CheckedChanged handler, which
		/// InitializeComponent attached first.
		/// </summary>
		public void AddCheckBoxCallback(EventHandler newEventhandler)
		{
			m_launchWhenCompleteCheckbox.CheckedChanged += newEventhandler;
		}

		private void m_launchWhenCompleteCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
            // Only ticking acts: it stops other games from launching and logs the click, while
            // unticking does nothing here. Ticking from code, as ForceLaunchWhenReady does, has
            // the same effect.
            if (m_launchWhenCompleteCheckbox.Checked)
            {
                m_launchingGame.WorkItem.DisableOtherGamesLaunching(m_launchingGame);

                if (m_parentWorkItem != null)
                {
                    LauncherWorkItem launcherWorkItem = m_parentWorkItem.RootWorkItem as LauncherWorkItem;
                    if (launcherWorkItem != null)
                    {
                        launcherWorkItem.MetricsLogger.ButtonClicked(m_launchingGame.ID, "LaunchingGameView", "LaunchWhenCompleteChecked");
                    }
                }
            }
		}

		#region ICloneable Members

		/// <summary>
		/// MemberwiseClone makes a shallow copy, so the clone shares this view's controls,
		/// presenter and game.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

            // Unsubscribing stops the game's event from calling RefreshButtonStates on a disposed
            // view and from keeping the view reachable through the game.
            if (disposing && LaunchingGame != null)
            {
                LaunchingGame.StateMachineStateChanged -= new TALNOVIO.Launcher.StateMachine.StateMachineStateChangedEventHandler(LaunchingGame_StateMachineStateChanged);
            }

            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchingGameView));
            this.labelOperationState = new System.Windows.Forms.Label();
            this.m_launchWhenCompleteCheckbox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelDetailOperationState = new System.Windows.Forms.Label();
            this.detailProgressBar = new TALNOVIO.Launcher.CustomControls.XpProgressBar();
            this.progressBar1 = new TALNOVIO.Launcher.CustomControls.XpProgressBar();
            this.panelDetail = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.extendedWebBrowser1 = new TALNOVIO.Launcher.CustomControls.ExtendedWebBrowser2.ExtendedWebBrowser();
            this.panelBottom = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_expandLabel = new System.Windows.Forms.LinkLabel();
            this.m_playButton = new DotNetSkin.SkinControls.SkinButton();
            this.m_expandButton = new DotNetSkin.SkinControls.SkinButton();
            this.buttonClose = new DotNetSkin.SkinControls.SkinButton();
            this.panel1.SuspendLayout();
            this.panelDetail.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelOperationState
            // 
            resources.ApplyResources(this.labelOperationState, "labelOperationState");
            this.labelOperationState.AutoEllipsis = true;
            this.labelOperationState.BackColor = System.Drawing.Color.Transparent;
            this.labelOperationState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelOperationState.Name = "labelOperationState";
            // 
            // m_launchWhenCompleteCheckbox
            // 
            resources.ApplyResources(this.m_launchWhenCompleteCheckbox, "m_launchWhenCompleteCheckbox");
            this.m_launchWhenCompleteCheckbox.BackColor = System.Drawing.Color.Transparent;
            this.m_launchWhenCompleteCheckbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_launchWhenCompleteCheckbox.Name = "m_launchWhenCompleteCheckbox";
            this.m_launchWhenCompleteCheckbox.UseVisualStyleBackColor = false;
            this.m_launchWhenCompleteCheckbox.CheckedChanged += new System.EventHandler(this.m_launchWhenCompleteCheckbox_CheckedChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.labelDetailOperationState);
            this.panel1.Controls.Add(this.detailProgressBar);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.labelOperationState);
            this.panel1.Controls.Add(this.m_launchWhenCompleteCheckbox);
            this.panel1.Name = "panel1";
            // 
            // labelDetailOperationState
            // 
            resources.ApplyResources(this.labelDetailOperationState, "labelDetailOperationState");
            this.labelDetailOperationState.AutoEllipsis = true;
            this.labelDetailOperationState.BackColor = System.Drawing.Color.Transparent;
            this.labelDetailOperationState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(125)))), ((int)(((byte)(125)))));
            this.labelDetailOperationState.Name = "labelDetailOperationState";
            // 
            // detailProgressBar
            // 
            this.detailProgressBar.Animate = false;
            resources.ApplyResources(this.detailProgressBar, "detailProgressBar");
            this.detailProgressBar.BackColor = System.Drawing.Color.Transparent;
            this.detailProgressBar.ColorText = System.Drawing.Color.Black;
            this.detailProgressBar.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.detailProgressBar.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.detailProgressBar.HighlightColorTopEnd = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.detailProgressBar.HighlightColorTopStart = System.Drawing.Color.FromArgb(90, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(242)))), ((int)(((byte)(211))))));
            this.detailProgressBar.Name = "detailProgressBar";
            this.detailProgressBar.RoundedCornerRadius = 6;
            this.detailProgressBar.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(195)))), ((int)(((byte)(210)))));
            this.detailProgressBar.TextShadowAlpha = 0;
            this.detailProgressBar.Value = 60;
            // 
            // progressBar1
            // 
            this.progressBar1.Animate = false;
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.BackColor = System.Drawing.Color.Transparent;
            this.progressBar1.ColorText = System.Drawing.Color.Black;
            this.progressBar1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.progressBar1.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.progressBar1.HighlightColorTopEnd = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.progressBar1.HighlightColorTopStart = System.Drawing.Color.FromArgb(90, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(242)))), ((int)(((byte)(211))))));
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.RoundedCornerRadius = 9;
            this.progressBar1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(195)))), ((int)(((byte)(210)))));
            this.progressBar1.TextShadowAlpha = 0;
            this.progressBar1.Value = 2;
            // 
            // panelDetail
            // 
            resources.ApplyResources(this.panelDetail, "panelDetail");
            this.panelDetail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(195)))), ((int)(((byte)(195)))));
            this.panelDetail.Controls.Add(this.panel4);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.RoundCorner = true;
            this.panelDetail.UseBackground = true;
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.extendedWebBrowser1);
            this.panel4.Name = "panel4";
            // 
            // extendedWebBrowser1
            // 
            resources.ApplyResources(this.extendedWebBrowser1, "extendedWebBrowser1");
            this.extendedWebBrowser1.ErrorURL = null;
            this.extendedWebBrowser1.Name = "extendedWebBrowser1";
            this.extendedWebBrowser1.OpenWindowsInDefaultBrowser = true;
            this.extendedWebBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.panel3);
            this.panelBottom.Controls.Add(this.panel2);
            this.panelBottom.Controls.Add(this.m_expandLabel);
            this.panelBottom.Controls.Add(this.m_playButton);
            this.panelBottom.Controls.Add(this.m_expandButton);
            this.panelBottom.Controls.Add(this.buttonClose);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.RoundCorner = true;
            this.panelBottom.UseBackground = true;
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Name = "panel3";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.panel2.Name = "panel2";
            // 
            // m_expandLabel
            // 
            resources.ApplyResources(this.m_expandLabel, "m_expandLabel");
            this.m_expandLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_expandLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_expandLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_expandLabel.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_expandLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_expandLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_expandLabel.Name = "m_expandLabel";
            this.m_expandLabel.TabStop = true;
            this.m_expandLabel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.m_expandLabel.Click += new System.EventHandler(this.m_detailsLabel_Click);
            // 
            // m_playButton
            // 
            resources.ApplyResources(this.m_playButton, "m_playButton");
            this.m_playButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_playButton.Name = "m_playButton";
            this.m_playButton.UseVisualStyleBackColor = true;
            this.m_playButton.Click += new System.EventHandler(this.m_playButton_Click);
            // 
            // m_expandButton
            // 
            resources.ApplyResources(this.m_expandButton, "m_expandButton");
            this.m_expandButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_expandButton.Name = "m_expandButton";
            this.m_expandButton.UseVisualStyleBackColor = true;
            this.m_expandButton.Click += new System.EventHandler(this.m_expandButton_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // LaunchingGameView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.BackgroundGradientDarker;
            this.Controls.Add(this.panelDetail);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panel1);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.Name = "LaunchingGameView";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDetail.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion


	}
}
