using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using TALNOVIO.CABUtilities;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.WorkItems.ErrorInfo
{
	using Properties = TALNOVIO.Launcher.Properties;

	/// <summary>
	/// Provides the view for presenting the exception generated when patching a game, 
	/// along with the option to repair or play depending on the problem
	/// </summary>
    [SmartPart()]
	public partial class GameErrorView : UserControl, ISmartPartInfoProvider
	{
		#region GameErrorView variables

		#region Private variables

        /// <summary>
        /// Selects what the single commandButton does when clicked. None means it is hidden or has
        /// no action.
        /// </summary>
        private enum ButtonType { None = 0, Repair, ForceLaunch }

		private GameErrorPresenter m_presenter = null;
        /// <summary>
        /// Written only by ErrorGameSet. commandButton_Click dispatches on it, so it must always be
        /// set together with the button's text or visibility.
        /// </summary>
        private ButtonType m_commandType = ButtonType.None;
    
		#endregion

		#endregion

        #region Properties

		#region Public properties

        /// <summary>
        /// Get the game that is being reported as having the error
        /// </summary>
        /// <remarks>
        /// If the property is set, the panel will update
        /// </remarks>
        public GameItems.GameItem ErrorGame
        {
            get
            {
                // m_presenter is assigned only by the WorkItem constructor, so this getter needs a
                // runtime instance.
                return m_presenter.ErrorGame;
            }

            set
            {
                m_presenter.ErrorGame = value;
                // Runs after the presenter holds the new game, because ErrorGameSet reads it back
                // through ErrorGame.
                ErrorGameSet();
            }
        }

        /// <summary>
        /// This method is called when the error game is set and determines what error
        /// handling actions need to be performed
        /// </summary>
        public void ErrorGameSet()
        {
            // Stays null unless the game is in ErrorState and the triggering exception is a
            // UserFriendlyException. Any other exception falls through to the IsRepairable check
            // alone.
            Patcher.UserFriendlyException friendlyException = null;

            if (ErrorGame.CurrentState is GameItems.GameItem.ErrorState)
            {
                friendlyException = ((GameItems.GameItem.ErrorState)ErrorGame.CurrentState).TriggeringException as Patcher.UserFriendlyException;
            }

            // If we are currently installing or applying updates then don't display the repair/force launch buttons 
            // since we don't know what action should be taken with main the gam yet
            if (ErrorGame.IsInstalling)
            {
                // An install or update in progress overrides every other rule, including patch
                // server errors.
                m_commandType = ButtonType.None;
                commandButton.Hide();
                return;
            }

            // If the main game isn't repairable or there is a patch server issue we need to allow the user to 
            // exit the launcher.  Otherwise allow them to repair again
            if ((!ErrorGame.IsRepairable) || ((friendlyException != null) && (friendlyException.ErrorId == Patcher.ErrorTypeId.PatchServerCommunicationError)))
            {
                // This order of checking is important.  Initially we check for null because we would like to show the 
                // ForceLaunch for patch server errors before setting that the patch server errors are not repairable.  This 
                // may change in the future, but as of now we still call it not repairable.  The button text is displayed
                // based on the one set here
                if ((friendlyException != null) && (friendlyException.ErrorId == Patcher.ErrorTypeId.PatchServerCommunicationError))
                {
                    // Patch server communication errors get ForceLaunch even when IsRepairable is
                    // false, because this test comes first inside the non-repairable branch.
                    m_commandType = ButtonType.ForceLaunch;
                    // The button is left visible here. Only the text and m_commandType change.
                    commandButton.Text = Resources.SR.CommandStringForceLaunch;
                    return;
                }
                else
                {
                    m_commandType = ButtonType.None;
                    commandButton.Hide();
                    return;
                }
            }

            // Reached only when the game is not installing, is repairable, and the error is not a
            // patch server communication error.
            m_commandType = ButtonType.Repair;
            commandButton.Text = Resources.SR.CommandStringRepair;
        }

        /// <summary>
        /// Gets or sets the text displayed in the main message box
        /// </summary>
        public string ErrorExplanation
        {
            get
            {
                return labelErrorExplanation.Text;
            }
            set
            {
                SetErrorExplanationText(value);
            }
        }

		/// <summary>
		/// Gets or sets the exception text in the exception text box.
		/// </summary>
        public string ExceptionText
        {
            get
            {
                return textBoxExceptionText.Text;
            }
            set
            {
                SetExceptionText(value);
            }
        }

		#endregion

		#endregion

        #region Methods

		#region Private methods

        /// <summary>
        /// One signature shared by both setters, so each can re-invoke itself on the UI thread.
        /// </summary>
        private delegate void SetTextDelegate(string text);

        /// <summary>
        /// Sets the error explanation text in a thread safe manner
        /// </summary>
        private void SetErrorExplanationText(string text)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the caller until the UI thread has run the setter. The re-entry
                // then sees InvokeRequired as false.
                this.Invoke(new SetTextDelegate(SetErrorExplanationText), new object[] { text });
            }
            else
            {
                // A null value is passed to the Label unchanged.
                if (text != null)
                {
                    // Replace all \n chars with \r\n for the Label control
                    text = text.Replace("\n", "\r\n");
                }
                
                // Every "\n" gains a "\r", so "a\nb" becomes "a\r\nb" and "a\r\nb" becomes
                // "a\r\r\nb".
                labelErrorExplanation.Text = text;
            }
        }

        /// <summary>
        /// Sets the exception text in a thread safe manner
        /// </summary>
        private void SetExceptionText(string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetTextDelegate(SetExceptionText), new object[] { text });
            }
            else
            {
                if (text != null)
                {
                    // Replace all \n chars with \r\n for the TextBox control
                    text = text.Replace("\n", "\r\n");
                }

                textBoxExceptionText.Text = text;
            }
        }

		#endregion

		#endregion

		#region Constructors

		#region Public constructors

		/// <summary>
		/// Use the empty constructor for design-time only.
		/// </summary>
		/// <remarks>
		/// You must use the constructor that takes a <see cref="WorkItem"/> for newly created <see cref="GameErrorView"/> items.  This
		/// constructor is required for the designer.
		/// </remarks>
		/// <exception cref="InvalidOperationException">
		/// If you use this constructor in runtime, it will throw an 
		/// <see cref="InvalidOperationException"/>.
		/// </exception>
		public GameErrorView()
		{
			InitializeComponent();

			// DesignMode is false at runtime, so this constructor always throws outside the
			// designer.
			if (!this.DesignMode)
			{
				throw new InvalidOperationException ("This constructor is for design-time only.  Use the constructor that takes a WorkItem instead.");
			}
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GameErrorView"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        public GameErrorView(WorkItem workItem)
        {
            InitializeComponent();

            // Must precede any use of ErrorGame, ErrorGameSet or the button handlers, all of which
            // go through m_presenter.
            m_presenter = new GameErrorPresenter(this, workItem);

            // The CAB command runs on View Log clicks alongside buttonViewLog_Click, which only
            // logs metrics.
            workItem.Commands[Constants.CommandConstants.ClosePathExceptionDialog].AddInvoker(buttonViewLog, "Click");
        
            // Set fonts and colors
            ForeColor = Launcher.Constants.ColorConstants.Foreground;
            
            this.buttonClose.setButtonSkinImage(Properties.Resources.ButtonImage);
            this.buttonViewLog.setButtonSkinImage(Properties.Resources.ButtonImage);
            this.commandButton.setButtonSkinImage(Properties.Resources.ButtonImage);

            this.Disposed += new EventHandler(Self_Disposed);
        }

        /// <summary>
        /// Make sure that the handle gets destroyed when the control is disposed.  If it is not destroyed then the
        /// program can hang when trying to release a lock
        /// </summary>
        private void Self_Disposed(object sender, EventArgs e)
        {
            this.DestroyHandle();
        }
		#endregion

		#endregion

        #region Event handlers

        #region Private event handlers

        private void buttonClose_Click(object sender, EventArgs e)
        {
            m_presenter.Close();
        }

		#region Implementation of ISmartPartInfoProvider

		/// <summary>
		/// Extended implementation of the <see cref="ISmartPartInfoProvider"/>
		/// interface.
		/// </summary>
		/// <param name="smartPartInfoType">Type of smart part info required.</param>
		/// <returns>An instance of the requested type if possible, a default <see cref="SmartPartInfo"/> otherwise.</returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Also matches any base type or interface of WindowExSmartPartInfo that is requested,
            // such as ISmartPartInfo.
            if (smartPartInfoType.IsAssignableFrom(typeof(WindowExSmartPartInfo)))
            {
                WindowExSmartPartInfo info = new WindowExSmartPartInfo();
                // The icon is read from LauncherShell's resources so the dialog shows the shell's
                // icon.
                System.ComponentModel.ComponentResourceManager resource = new System.ComponentModel.ComponentResourceManager(typeof(LauncherShell));
                info.Icon = (System.Drawing.Icon)(resource.GetObject("$this.Icon"));

                // Set the display characteristics
                info.MaximizeBox = false;
                info.MinimizeBox = true;
                info.ControlBox = true;
                info.Modal = false;

                // ErrorGame must be set before the workspace asks for this info, since the title
                // reads its DisplayName.
                info.Title = Resources.SR.GameErrorInfoDialogTitle(ErrorGame.DisplayName);
                
                info.BorderStyle = FormBorderStyle.FixedSingle;
                info.StartPosition = FormStartPosition.CenterScreen;
                // Escape and Enter both trigger Close.
                info.CancelButton = buttonClose;
                info.AcceptButton = buttonClose;
                
                return info;
            }

            // Not a required type
            return new SmartPartInfo();
        }

		#endregion

        /// <summary>
        /// When the View Log button is clicked the click is logged to metrics; the command itself
        /// is invoked through the command invoker
        /// </summary>
        private void buttonViewLog_Click(object sender, EventArgs e)
        {
            // Firstly, log metrics for this button click (if we are running with metrics)
            LauncherWorkItem rootWorkItem = m_presenter.WorkItem.RootWorkItem as LauncherWorkItem;
            // Metrics are skipped when the root work item is not a LauncherWorkItem.
            if (rootWorkItem != null)
            {
                rootWorkItem.MetricsLogger.ButtonClicked(m_presenter.ErrorGame.ID, "GameErrorView", "ViewLog");
            }
        }

        /// <summary>
        /// When the command button is clicked the request is forwarded to the presenter class
        /// </summary>
        private void commandButton_Click(object sender, EventArgs e)
        {
            LauncherWorkItem rootWorkItem = m_presenter.WorkItem.RootWorkItem as LauncherWorkItem;
            switch (m_commandType)
            {
                // None means the button was hidden, so a click has no action.
                case ButtonType.None:
                    // Do nothing
                    break;

                case ButtonType.Repair:
                    // Firstly, log metrics for this button click (if we are running with metrics)
                    if (rootWorkItem != null)
                    {
                        rootWorkItem.MetricsLogger.ButtonClicked(m_presenter.ErrorGame.ID, "GameErrorView", "Repair");
                    }

                    // On failure the dialog stays open and a message is shown instead.
                    if (m_presenter.RequestRepair())
                    {
                        m_presenter.Close();
                    }
                    else
                    {
                        LauncherMessageBox.Show(Resources.SR.GameErrorUnableToRepairText(ErrorGame.DisplayName), Resources.SR.GameErrorUnableToRepairTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;

                case ButtonType.ForceLaunch:
                    // Firstly, log metrics for this button click (if we are running with metrics)
                    if (rootWorkItem != null)
                    {
                        rootWorkItem.MetricsLogger.ButtonClicked(m_presenter.ErrorGame.ID, "GameErrorView", "ForceLaunch");
                    }

                    // The dialog closes after ForceLaunch is requested, whatever that call does.
                    m_presenter.ForceLaunch();
                    m_presenter.Close();
                    break;
            }
        }

		#endregion

		#endregion

    }
}
