/*
 * Shows a small non-modal progress window while a game is prepared for launch, and ends the launch
 * work item when the user cancels or the window goes away. The view gets its game from work-item
 * state in Initialize, creates its presenter there and hands the game to it. The presenter watches
 * the view's Disposed event. The overall and detail progress setters write to the same label and
 * progress bar, because this view has no separate detail display. Cancelling runs from the button
 * to the presenter's Close to the work item's Terminate, and disposal also cancels a pending
 * launch delay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using TALNOVIO.Launcher;
using TALNOVIO.Launcher.CustomControls;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.WorkItems.LaunchingGame
{
    #region Presenter

    #region class PreparingToLaunchGamePresenter

    /// <summary>
    /// Ties the preparing-to-launch view to its work item and stops the launch when the window is
    /// cancelled or disposed.
    /// </summary>
    public class PreparingToLaunchGamePresenter : 
        HumbleGameProgressPresenter<PreparingToLaunchGameView, LaunchingGameWorkItem>
    {
        /// <summary>
        /// Leaves the game unset; the view supplies it afterwards through its LaunchingGame
        /// property.
        /// </summary>
        public PreparingToLaunchGamePresenter(PreparingToLaunchGameView parentView, LaunchingGameWorkItem workItem) : this(parentView, workItem, null) {}

        public PreparingToLaunchGamePresenter(PreparingToLaunchGameView parentView, LaunchingGameWorkItem workItem, GameItem gameItem) 
            : base(parentView, workItem, gameItem)
        {
            // Hooking Disposed lets the presenter clean up however the window goes away, not only
            // through the cancel button.
            parentView.Disposed += new EventHandler(View_Disposed);
        }

        public void Close()
        {
            WorkItem.Terminate();
        }

        private void View_Disposed(object sender, EventArgs e)
        {
            // A game still waiting out its launch delay is asked to cancel, so closing the window
            // also stops a launch that has not started yet.
            if(GameItem.CurrentState is GameItem.LaunchDelayState)
            {
                ((GameItem.LaunchDelayState) GameItem.CurrentState).RequestCancel();
            }
            // Skips Terminate when the work item is already terminated, for example after the
            // cancel button has already gone through Close.
            if(WorkItem.Status != WorkItemStatus.Terminated)
            {
                WorkItem.Terminate();
            }
        }
    }

    #endregion

    #endregion

    #region View

    #region class PreparingToLaunchGameView

    [SmartPart]
    public class PreparingToLaunchGameView : UserControl, IHumbleGameProgressView, ISmartPartInfoProvider
    {
        private PreparingToLaunchGamePresenter m_presenter;
        private GameItem m_launchingGame;
        private LaunchingGameWorkItem m_parentWorkItem;
        /// <summary>
        /// Only stored and returned through WatchedProgressNotifier; nothing in this class reads
        /// it.
        /// </summary>
        private IProgressNotifier m_watchedProgressNotifier;


        #region Properties

        public GameItem LaunchingGame
        {
            get { return m_launchingGame; }
            set 
            {
                // Pushes the game to the presenter only when it actually changes, so assigning the
                // same game again does nothing.
                if(m_launchingGame != value)
                {
                    m_launchingGame = value;
                    
                    // update presenter
                    m_presenter.GameItem = m_launchingGame;
                }
            }
        }

        #endregion Properties


        #region ctors

        public PreparingToLaunchGameView()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(Self_Disposed);

            //设置button image
            buttonCancel.setButtonSkinImage(global::TALNOVIO.Launcher.Properties.Resources.ButtonImage);

			//背景透明时设置button文字颜色为白色
			buttonCancel.ForeColor = Color.White;
        }

        /// <summary>
        /// Destroys the control's window handle as soon as the control is disposed.
        /// </summary>
        private void Self_Disposed(object sender, EventArgs e)
        {
            base.DestroyHandle();
        }

        #endregion ctors
        

        #region Smartpart life cycle methods

        /// <summary>
        /// Called by ObjectBuilder after construction, with the parent work item and the game
        /// stored in its state under LaunchingGame. The presenter must exist before LaunchingGame
        /// is assigned, because the setter writes to m_presenter. Swapping these two steps would
        /// throw a NullReferenceException.
        /// </summary>
        [InjectionMethod]
        public void Initialize
            (LaunchingGameWorkItem parentWorkItem,
             [State("LaunchingGame")] GameItem launchingGame
            )
        {
            m_parentWorkItem = parentWorkItem;
            m_presenter = new PreparingToLaunchGamePresenter(this, parentWorkItem);
            LaunchingGame = launchingGame;
        }
        #endregion Smartpart life cycle methods

        #region IHumbleGameProgressView Members

        /// <summary>
        /// Always reports no date and ignores assignments, so no last-updated time is ever kept.
        /// </summary>
        public System.Nullable<DateTime> LastUpdatedDate
        {
            get { return new System.Nullable<DateTime>(); }
            set {}
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            m_presenter.Close();
        }

        public TALNOVIO.Utilities.IProgressNotifier WatchedProgressNotifier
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

        /// <summary>
        /// Shares labelOperationState with DetailOperationStateText, so whichever is set last is
        /// what the user sees. The setter skips the write when the text is unchanged.
        /// </summary>
        public string OverallOperationStateText
        {
            get { return labelOperationState.Text; }
            set
            {
                if(labelOperationState.Text != value)
                {
                    labelOperationState.Text = value;
                }
            }
        }

        /// <summary>
        /// Shares the progress bar with DetailProgress, so overall and detail values overwrite each
        /// other.
        /// </summary>
        public int OverallProgress
        {
            get { return progressBar1.Value; }
            set { progressBar1.Value = value; }
        }

        public string OverallProgressText
        {
            get { return progressBar1.Text; }
            set { progressBar1.Text = value; }
        }

        public string DetailOperationStateText
        {
            get { return labelOperationState.Text; }
            set 
            {
                if(labelOperationState.Text != value)
                {
                    labelOperationState.Text = value;
                }
            }
        }

        public int DetailProgress
        {
            get { return progressBar1.Value; }
            set { progressBar1.Value = value; }
        }

        public string DetailProgressText
        {
            get { return progressBar1.Text; }
            set {progressBar1.Text = value; }
        }

        /// <summary>
        /// Declares that detail progress has no display of its own here, since the detail members
        /// reuse the overall controls.
        /// </summary>
        public bool SupportsDetailProgressDisplay
        {
            get { return false; }
        }

        #endregion   

        #region ISmartPartInfoProvider Members

        /// <summary>
        /// Window settings are returned only when the requested type is WindowExSmartPartInfo or a
        /// type it derives from or implements. Any other request gets a default SmartPartInfo.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            if (smartPartInfoType.IsAssignableFrom(typeof(CABUtilities.WindowExSmartPartInfo)))
            {
                CABUtilities.WindowExSmartPartInfo si = new CABUtilities.WindowExSmartPartInfo();
                // Reads the window icon from LauncherShell's resources, so it matches the shell
                // window's icon.
                System.ComponentModel.ComponentResourceManager myResources = new System.ComponentModel.ComponentResourceManager(typeof(LauncherShell));
                si.Icon = ((System.Drawing.Icon)(myResources.GetObject("$this.Icon")));
                si.MaximizeBox = false;
                si.MinimizeBox = true;
                si.ControlBox = true;
                si.Modal = false;
				// The caption is picked in order, and installing wins over patchable. For example,
				// a game that is both installing and patchable gets the installing caption.
				if(this.LaunchingGame.IsInstalling) 
				{
                    si.Title = TALNOVIO.Launcher.Resources.SR.InstallingGameCaption(this.LaunchingGame.DisplayName);
				}
				else if(this.LaunchingGame.IsPatchable) 
				{
                    si.Title = TALNOVIO.Launcher.Resources.SR.LaunchingAPatchableGameCaption(this.LaunchingGame.DisplayName);
				}
				else 
				{
                    si.Title = TALNOVIO.Launcher.Resources.SR.LaunchingAGameCaption(this.LaunchingGame.DisplayName);
				}
                si.BorderStyle = FormBorderStyle.FixedSingle;
                si.StartPosition = FormStartPosition.CenterScreen;
                return si;
            }
            return new SmartPartInfo();
        }

        #endregion

        #region Code not entirely pertinent to PREsenter/View logic (boring stuff, like form disposal) 

        /// <summary>
        /// Disposes the designer's component container only on explicit disposal, then lets the
        /// base control release the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DotNetSkin.SkinControls.SkinButton buttonCancel;
        private XpProgressBar progressBar1;
        private System.Windows.Forms.Label labelOperationState;
		private ButtonPanel buttonPanel1;
		private System.Windows.Forms.Panel panel1;
		
		/// <summary>
		/// Designer-generated layout. The cancel button is wired here to buttonCancel_Click and
		/// carries DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreparingToLaunchGameView));
            this.labelOperationState = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.progressBar1 = new TALNOVIO.Launcher.CustomControls.XpProgressBar();
            this.buttonPanel1 = new TALNOVIO.Launcher.CustomControls.ButtonPanel();
            this.buttonCancel = new DotNetSkin.SkinControls.SkinButton();
            this.panel1.SuspendLayout();
            this.buttonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelOperationState
            // 
            resources.ApplyResources(this.labelOperationState, "labelOperationState");
            this.labelOperationState.BackColor = System.Drawing.Color.Transparent;
            this.labelOperationState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.labelOperationState.Name = "labelOperationState";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.labelOperationState);
            this.panel1.Name = "panel1";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Animate = false;
            this.progressBar1.BackColor = System.Drawing.Color.Transparent;
            this.progressBar1.ColorText = System.Drawing.Color.Black;
            this.progressBar1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.progressBar1.GlowColor = System.Drawing.Color.White;
            this.progressBar1.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.progressBar1.HighlightColorTopEnd = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.progressBar1.HighlightColorTopStart = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(255)))), ((int)(((byte)(242)))), ((int)(((byte)(211)))));
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.RoundedCornerRadius = 9;
            this.progressBar1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(195)))), ((int)(((byte)(210)))));
            this.progressBar1.TextShadowAlpha = 0;
            // 
            // buttonPanel1
            // 
            resources.ApplyResources(this.buttonPanel1, "buttonPanel1");
            this.buttonPanel1.Controls.Add(this.buttonCancel);
            this.buttonPanel1.Name = "buttonPanel1";
            this.buttonPanel1.RoundCorner = true;
            this.buttonPanel1.UseBackground = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // PreparingToLaunchGameView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(22)))), ((int)(((byte)(45)))));
            this.BackgroundImage = global::TALNOVIO.Launcher.Properties.Resources.BackgroundGradientDarker;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonPanel1);
            this.Name = "PreparingToLaunchGameView";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.buttonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
		}
        #endregion // Designer-generated code
		#endregion // code not entirely pertinent class definition
    }

    #endregion

    #endregion        
}
