/*
 * A WinForms user control that shows one game in the launcher: its name, an operation-state line,
 * a "last updated" link line with an optional exclamation icon, and a main button backed by a
 * context menu of commands. Initialize creates a presenter for this view, and the GameItem setter
 * passes the item on to it. Clicks on the button or a menu item send a command id to the
 * presenter, which pushes valid commands and state text back through SetValidCommands and the
 * progress-view properties. SetLastUpdatedLabel rebuilds the last-updated line whenever item
 * state, a date property or the operation text changes, and once a minute on a timer. It reads the
 * two-line flag that SetLabelOperationStateText sets, so the order of those two steps matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DotNetSkin.SkinControls;

using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

using static TALNOVIO.Launcher.Constants;
using TALNOVIO.Launcher.Forms;
using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Properties;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.StateMachine;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;


namespace TALNOVIO.Launcher.SmartParts
{
    /// <summary>
    /// Visual display of a game within in the launcher.
    /// Has the ability to display the overall operation state text - from the application.
    /// Will display the valid commands and can execute a command back on the application - from the application. 
    /// </summary>
    [SmartPart]
    [MethodReflectionStrategy("Initialize")]
    public class GameControlPanel : UserControl, IHumbleGameProgressView, IGameProgressView, ISynchronizeInvoke
    {
        /// <summary>
        /// Assigned as the control's ContextMenu in the constructor and emptied and refilled on
        /// every SetValidCommands call.
        /// </summary>
        private ContextMenu m_popUpMenu;
        private LauncherWorkItem m_parentWorkItem;
        /// <summary>
        /// Null until Initialize runs. The GameItem setter dereferences it, so setting GameItem
        /// before injection throws NullReferenceException.
        /// </summary>
        private GameControlPanelPresenter<GameControlPanel, LauncherWorkItem> m_presenter = null;

        private GameItem m_gameItem = null;

        /// <summary>
        /// Captured after InitializeComponent has applied resources. SetMainButtonText restores it
        /// before shrinking, so each new text starts from full size instead of compounding earlier
        /// reductions.
        /// </summary>
        private Font m_mainButtonDefaultFont;

        /// <summary>
        /// True when the last operation-state text measured wider than one line.
        /// SetLastUpdatedLabel reads it to squeeze the last-updated line lower or hide it.
        /// </summary>
        private bool m_operationStateTextTwoLines = false;

        /// <summary>
        /// Only stored and returned; no other code in this control reads it.
        /// </summary>
        private IProgressNotifier m_watchedProgressNotifier;

        private IContainer components;
        private Label labelOperationState;
        private Label labelGameName;
        internal SkinButton m_mainButton;
        private LinkLabel labelLastUpdated;
        private ToolTip toolTipLastUpdatedDate;
        private PictureBox pictureBoxExclamation;
        /// <summary>
        /// InitializeComponent enables it with a 60000 ms interval, so the relative "N minutes ago"
        /// text is recomputed every minute.
        /// </summary>
        private Timer timerRefreshUpdatedTime;

        /// <summary>
        /// Lets SetValidCommands re-post itself to the UI thread through BeginInvoke.
        /// </summary>
        private delegate void SetValidCommandsDelegate(IList<Command> validCommands, string fallbackText);
 
        /// <summary>
        /// Define whether or not the game control has the ability to display progress within individual
        /// operations (e.g. per file updates to a game as opposed to overall progress).
        /// </summary>
        public bool SupportsDetailProgressDisplay
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets/sets the game item associated with this game control
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GameItem GameItem
        {
            get
            {
                return m_gameItem;
            }
            set
            {
                // Acts only when the reference changes, so assigning the same item again does not
                // subscribe the state-change handler a second time.
                if (m_gameItem != value)
                {
                    // Layout is suspended while labels change; the finally block resumes it even
                    // if the presenter throws.
                    SuspendLayout();
                    try
                    {
                        m_gameItem = value;
                        m_presenter.GameItem = value;
                        if (m_gameItem != null)
                        {
                            labelGameName.Text = m_gameItem.DisplayName;
                            // Each state change of this item can refresh the last-updated line.
                            m_gameItem.StateMachineStateChanged += new StateMachineStateChangedEventHandler(m_gameItem_StateMachineStateChanged);
                        }
                        else // No Game Item was supplied, so clear out the state as if it weren't.
                        {
                            // A null item hides the whole control and blanks the name;
                            // SetLastUpdatedLabel below then takes its clearing branch.
                            Hide();
                            labelGameName.Text = "";
                        }

                        SetLastUpdatedLabel();
                    }
                    finally
                    {
                        ResumeLayout();
                    }
                }
            }
        }

        private void m_gameItem_StateMachineStateChanged(object sender, StateMachineStateChangedEventArgs args)
        {
            // Entering either ready-to-play state does not refresh the line; any other new state
            // does.
            if (!(args.NewState is GameItem.ReadyToPlayState) &&
                    !(args.NewState is GameItem.ReadyToPlayPatchableState))
                SetLastUpdatedLabel();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GameControlPanel()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Build the popup menu
            //
            m_popUpMenu = new ContextMenu();
            // Stays empty until SetValidCommands fills it.
            ContextMenu = m_popUpMenu;

            labelOperationState.Text = "";

            labelGameName.ForeColor = ColorConstants.Foreground;
            labelOperationState.ForeColor = ColorConstants.Foreground;
            labelLastUpdated.ForeColor = ColorConstants.Foreground;
            labelLastUpdated.LinkColor = ColorConstants.Foreground;
            
            m_mainButton.setButtonSkinImage(Properties.Resources.ButtonImage);
            m_mainButton.ForeColor = Color.White;
            m_mainButtonDefaultFont = m_mainButton.Font;
        }

        /// <summary>
        /// Injects the parent work item to the smart part before "Build Up"  
        /// of the smart parts.
        /// </summary>
        /// <param name="parentWorkItem"></param>
        [InjectionMethod]
        public void Initialize(LauncherWorkItem parentWorkItem)
        {
            m_parentWorkItem = parentWorkItem;
            // The presenter gets this view and the work item; its GameItemPropertyChanged event
            // drives label refreshes.
            m_presenter = new GameControlPanelPresenter<GameControlPanel, LauncherWorkItem>(this, m_parentWorkItem);
            m_presenter.GameItemPropertyChanged += 
                new System.ComponentModel.PropertyChangedEventHandler(m_presenter_GameItemPropertyChanged);
        }

        private void m_presenter_GameItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these four date properties affect the last-updated line; any other property
            // name is ignored.
            switch (e.PropertyName)
            {
                case "LastSelectedDate":
                case "LastUpdatedDate":
                case "LastPlayedDate":
                case "LastViewedPatchNotesDate":
                    SetLastUpdatedLabel();
                    break;
                default:
                    break;
            }
        }

        private void HandlePopUpEvents(object sender, EventArgs e)
        {
            // SetValidCommands stores each command's Id in the menu item's Tag, so this cast
            // recovers which command was chosen.
            MenuItem menuItem = (MenuItem)sender;
            CommandId commandId = (CommandId)menuItem.Tag;
            m_presenter.ExecuteCommand(commandId);
        }

        private void SetLastUpdatedLabel()
        {
            // Resets to the one-line layout (y 31, height 24, visible) first, so a hidden or
            // squeezed layout from an earlier call does not persist.
            labelLastUpdated.Visible = true;
            labelLastUpdated.Location = new Point(labelLastUpdated.Location.X, 31);
            labelLastUpdated.Height = 24;

            pictureBoxExclamation.Location = new Point(pictureBoxExclamation.Location.X, 31);
            labelLastUpdated.Width = labelOperationState.Width;

            // Without an item, or when it is not installed, the else branch clears the text and
            // tooltips and hides the icon.
            if (m_gameItem != null && m_gameItem.IsInstalled)
            {
                // Elapsed time is shown only when an update date exists and the local and server
                // versions match. Otherwise the patch-notes text is shown if a URL exists, else
                // nothing.
                if (m_gameItem.LastUpdatedDate != null && 
                    m_gameItem.LocalVersion == m_gameItem.ServerVersion)
                {
                    DateTime lastUpdated = m_gameItem.LastUpdatedDate.Value;
                    DateTime now = DateTime.Now;
                    string time = "";
                    string units;

                    // Picks minutes, hours or days. 30 seconds gives "1" with the singular minute
                    // string, 5 minutes gives "5" minutes, 90 minutes gives TotalHours 1.5, so "1"
                    // with the singular hour string, and 50 hours gives "2" days, plural.
                    TimeSpan span = now - lastUpdated;
                    if (span < TimeSpan.FromMinutes(60))
                    {
                        // time starts as an empty string, so += appends the integer's digits.
                        time += (span.TotalMinutes < 2) ? 1 : (int)span.TotalMinutes;
                        units = (span.TotalMinutes < 2) ? SR.GameControlLastUpdatedMinuteString : SR.GameControlLastUpdatedMinutesString;
                    }
                    else if (span < TimeSpan.FromHours(24))
                    {
                        time += (int)span.TotalHours;
                        units = (span.TotalHours < 2) ? SR.GameControlLastUpdatedHourString : SR.GameControlLastUpdatedHoursString;
                    }
                    else
                    {
                        time += (int)span.TotalDays;
                        units = (span.TotalDays < 2) ? SR.GameControlLastUpdatedDayString : SR.GameControlLastUpdatedDaysString;
                    }

                    // The number and unit are combined into the elapsed phrase first, then wrapped
                    // in the full label sentence.
                    string elapsed = SR.GameControlLastUpdatedElapsedString(time, units);
                    labelLastUpdated.Text = SR.GameControlLastUpdatedString(elapsed);
                }
                else if (m_gameItem.PatchNotesUrl != null)
                {
                    labelLastUpdated.Text = SR.GameControlLastUpdatedPatchNotesString;
                }
                else 
                {
                    labelLastUpdated.Text = string.Empty;
                }

                // The whole text is clickable only when a patch-notes URL exists; a link length of
                // 0 leaves the label with no link.
                LinkArea linkArea = labelLastUpdated.LinkArea;
                if (m_gameItem.PatchNotesUrl != null)
                {
                    linkArea.Length = labelLastUpdated.Text.Length;
                }
                else
                {
                    linkArea.Length = 0;
                }
                labelLastUpdated.LinkArea = linkArea;

                // ToolTip
                SetToolTip();

                // Exclamation Mark
                bool updatedSincePlayedOrViewedPatchNotes = m_gameItem.LocalVersion == m_gameItem.ServerVersion &&
                    IsUpdatedSincePlayedOrViewedPatchNotes();

                // With no text there is nothing to flag, so the icon is suppressed even if the
                // dates say the game was updated since it was last played.
                if (string.IsNullOrEmpty(labelLastUpdated.Text))
                {
                    updatedSincePlayedOrViewedPatchNotes = false;
                }

                if (updatedSincePlayedOrViewedPatchNotes)
                {
                    pictureBoxExclamation.Visible = true;
                    // The hand cursor appears only when clicking leads somewhere;
                    // pictureBoxExclamation_Click also checks the URL.
                    if (GameItem.PatchNotesUrl != null)
                    {
                        pictureBoxExclamation.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        pictureBoxExclamation.Cursor = Cursors.Default;
                    }
                    
                    // With the icon visible the label shifts to x 9 with width 174 to make room;
                    // otherwise it lines up with the game name at the operation label's width.
                    labelLastUpdated.Location = new Point(9, labelLastUpdated.Location.Y);
                    labelLastUpdated.Width = 174;
                }
                else
                {
                    pictureBoxExclamation.Visible = false;
                    labelLastUpdated.Location = new Point(labelGameName.Location.X, labelLastUpdated.Location.Y);
                    labelLastUpdated.Width = labelOperationState.Width;
                }

                // If the OperationState line is 2 lines tall, attempt to fit the label text on 1 line.
                // If that can't be done, hide the "LastUpdated" label.
                if (m_operationStateTextTwoLines)
                {
                    // When the operation text takes two lines, the last-updated text must fit on
                    // one. Too wide hides both label and icon; if it fits, both move to y 39 with
                    // height 16, below the taller operation label.
                    using (Graphics g = this.CreateGraphics())
                    {
                        if (g.MeasureString(labelLastUpdated.Text, labelLastUpdated.Font).Width >
                            labelLastUpdated.Width)
                        {
                            labelLastUpdated.Visible = false;
                            pictureBoxExclamation.Visible = false;
                        }
                        else
                        {
                            labelLastUpdated.Location = new Point(labelLastUpdated.Location.X, 39);
                            labelLastUpdated.Height = 16;

                            pictureBoxExclamation.Location = new Point(pictureBoxExclamation.Location.X, 39);
                        }
                    }
                }
            }
            else
            {
                // Clearing path for a missing or uninstalled item: empty text, no tooltips, no
                // icon.
                labelLastUpdated.Text = "";
                toolTipLastUpdatedDate.RemoveAll();
                pictureBoxExclamation.Visible = false;
            }
        }

        /// <summary>
        /// Returns true when a last-update date exists and either GetMostRecentDateTime returns
        /// null for the played and viewed-notes dates, or the update date is at or after the date
        /// it returns. For example, updated at 10:00 with 9:00 returned gives true, and with 11:00
        /// returned gives false.
        /// </summary>
        private bool IsUpdatedSincePlayedOrViewedPatchNotes()
        {
            bool result;

            // Goes through the LastUpdatedDate property, which is null when no item is set, so
            // GameItem cannot be null inside this branch.
            if (LastUpdatedDate != null)
            {
                DateTime? mostRecentlyPlayedOrViewedPatchNotes = DateTimeUtilities.GetMostRecentDateTime(
                    new List<DateTime?>(new DateTime?[] { GameItem.LastViewedPatchNotesDate, GameItem.LastPlayedDate })
                );

                if (mostRecentlyPlayedOrViewedPatchNotes == null ||
                    LastUpdatedDate >= mostRecentlyPlayedOrViewedPatchNotes)
                    result = true;
                else
                    result = false;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Switching the tooltip off, resetting its text and switching it back on lets the next
        /// hover show text that matches the current dates.
        /// </summary>
        private void labelLastUpdated_MouseLeave(object sender, EventArgs e)
        {
            toolTipLastUpdatedDate.Active = false;
            SetToolTip();
            toolTipLastUpdatedDate.Active = true;
        }

        /// <summary>
        /// Builds one of three texts, or an empty string when the game was not updated since last
        /// played or viewed and has no patch notes. The label and the icon both get the same text.
        /// </summary>
        private void SetToolTip()
        {
            string tooltip = String.Empty;
            if (IsUpdatedSincePlayedOrViewedPatchNotes())
            {
                if (GameItem.PatchNotesUrl == null)
                {
                    tooltip = SR.GameControlLastUpdatedRecentlyNoPatchNotesTooltip;
                }
                else
                {
                    tooltip = SR.GameControlLastUpdatedRecentlyWithPatchNotesTooltip;
                }
            }
            else if (GameItem.PatchNotesUrl != null)
            {
                tooltip = SR.GameControlLastUpdatedClickHereToViewPatchNotesTooltip;
            }

            toolTipLastUpdatedDate.SetToolTip(labelLastUpdated, tooltip);
            toolTipLastUpdatedDate.SetToolTip(pictureBoxExclamation, tooltip);
        }

        #region IHumbleGameProgressView Implementation

        /// <summary>
        /// The progress notifier that we are watching for updates to display.
        /// </summary>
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
        /// Sets the pop up commands to be displayed depending on validity based on the game state
        /// </summary>
        public void SetValidCommands(IList<Command> validCommands, string fallbackText)
        {
            // Calls from another thread are queued asynchronously onto the UI thread and return at
            // once; the real work happens in that later call.
            if (InvokeRequired)
            {
                BeginInvoke(new SetValidCommandsDelegate(SetValidCommands),
                            new object[] { validCommands, fallbackText });
                return;
            }

            // The menu is rebuilt from scratch, so stale commands from an earlier state never
            // remain.
            m_popUpMenu.MenuItems.Clear();

            bool seperatorAdded = false;
            // The menu and button are filled only when the first command is a StateCommand.
            // Otherwise the button is disabled and shows fallbackText, which must then be non-null
            // because ToUpper is called on it.
            if (validCommands != null && validCommands.Count > 0 &&
                validCommands[0] is StateCommand)
            {
                foreach (Command command in validCommands)
                {
                    // At most one separator goes in, just before the first non-StateCommand. For
                    // example, [Play (state), Repair, Uninstall] becomes Play, -, Repair,
                    // Uninstall.
                    if (!seperatorAdded && validCommands.Count > 1 && !(command is StateCommand))
                    {
                        m_popUpMenu.MenuItems.Add("-");
                        seperatorAdded = true;
                    }

                    MenuItem item = new MenuItem(command.DisplayName);
                    item.Tag = command.Id;
                    item.Click += new EventHandler(HandlePopUpEvents);
                    m_popUpMenu.MenuItems.Add(item);
                }

                // The first command becomes the main button's action; its Id in Tag is what
                // m_mainButton_Click sends to the presenter.
                SetMainButtonText(validCommands[0].DisplayName.ToUpper(System.Globalization.CultureInfo.CurrentUICulture));
                m_mainButton.Enabled = true;
                m_mainButton.Tag = validCommands[0].Id;
            }
            else
            {
                // A disabled button raises no Click, so any Tag left from an earlier state is not
                // executed.
                m_mainButton.Enabled = false;
                SetMainButtonText(fallbackText.ToUpper(System.Globalization.CultureInfo.CurrentUICulture));
            }
        }

        private void SetMainButtonText(string desiredText)
        {
            // Starts from the default font, so a shorter text can grow back after a long one
            // shrank it.
            m_mainButton.Font = m_mainButtonDefaultFont;

            using (Graphics g = this.CreateGraphics())
            {
                SizeF stringSize = g.MeasureString(desiredText, m_mainButton.Font);
                float fontPoints = m_mainButton.Font.Size;
                const float minFontPoints = 8.0f;

                // Drops one point at a time until the text fits or the size reaches 8 points; at 8
                // the text may still overflow. A 12-point default whose text first fits at 10
                // points loops twice.
                while(stringSize.Width > m_mainButton.Width && fontPoints > minFontPoints)
                {
                    fontPoints--;
                    m_mainButton.Font = new System.Drawing.Font(m_mainButtonDefaultFont.Name, fontPoints, m_mainButtonDefaultFont.Style, m_mainButtonDefaultFont.Unit);
                    stringSize = g.MeasureString(desiredText, m_mainButton.Font);
                }

                m_mainButton.Text = desiredText;
            }
        }

        /// <summary>
        /// Sets visual indications of a game's state,  e.g. if the game is playable, downloading, updating, etc.
        /// </summary>
        /// <param name="newStatus"></param>
        public void SetStateStatus(GameItemState.Status newStatus)
        {
        }

        private void m_mainButton_Click(object sender, EventArgs e)
        {
            // Tag is null until SetValidCommands has set a command, and a click then does nothing.
            System.Windows.Forms.Button mainButton = sender as System.Windows.Forms.Button;
            if (mainButton.Tag != null)
            {
                // Name of command to execute
                CommandId commandId = (CommandId)mainButton.Tag;

                // Ask presenter to execute the command
                m_presenter.ExecuteCommand(commandId);
            }
        }
        #endregion IHumbleGameProgressView Implementation

        #region IGameProgressView Implementation

        /// <summary>
        /// Sets the overall text to display
        /// </summary>
        public string OverallOperationStateText
        {
            get
            {
                return labelOperationState.Text;
            }
            set
            {
                // Both the overall and detail state text setters write to this same label.
                SetLabelOperationStateText(value);
            }
        }

        private void SetLabelOperationStateText(string text)
        {
            try
            {
                // Starts from the game-name label's one-line size before measuring.
                labelOperationState.Size = labelGameName.Size;

                // If the label would take 2 lines, square the Height of the label
                // to be 2x the 1 line height.
                using (Graphics g = this.CreateGraphics())
                {
                    // Text wider than the label doubles the height to 24 and sets the two-line
                    // flag. SetLastUpdatedLabel runs after the text is set so it sees the new
                    // flag.
                    if (g.MeasureString(text, labelOperationState.Font).Width >
                        labelOperationState.Width)
                    {
                        labelOperationState.Height = 24;
                        m_operationStateTextTwoLines = true;
                    }
                    else
                    {
                        m_operationStateTextTwoLines = false;
                    }

                    labelOperationState.Text = text;

                    SetLastUpdatedLabel();
                }
            }
            catch (Exception e)
            {
                // Any layout or measuring failure is logged and swallowed, so setting the property
                // never throws to the caller.
                Logger.LogAndSwallowException(e);
            }
        }

        /// <summary>
        /// Current overall progress
        /// </summary>
        public int OverallProgress
        {
            get
            {
                // This view has no progress bar: reads return 0 and writes are discarded, as for
                // the other progress members below.
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Text to display for the overall progress line
        /// </summary>
        public string OverallProgressText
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
        /// Sets the detailed text to display
        /// </summary>
        public string DetailOperationStateText
        {
            get
            {
                // Shares the label with OverallOperationStateText, so whichever setter runs last
                // wins.
                return labelOperationState.Text;
            }
            set
            {
                SetLabelOperationStateText(value);
            }
        }

        /// <summary>
        /// Current detailed progress
        /// </summary>
        public int DetailProgress
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Text to display for the detailed progress line
        /// </summary>
        public string DetailProgressText
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #endregion IGameProgressView Implementation

        /// <summary>
        /// The last time the game was updated.
        /// </summary>
        public DateTime? LastUpdatedDate
        {
            get
            {
                if (m_gameItem != null)
                {
                    return m_gameItem.LastUpdatedDate;
                }

                return null;
            }
            set
            {
                // The assigned value is ignored; the label is rebuilt from the game item's own
                // date.
                SetLastUpdatedLabel();
            }
        }

        private void labelLastUpdated_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // labelLastUpdated has a non-zero link area only when a patch-notes URL exists.
            ShowPatchNotes();
        }

        private void pictureBoxExclamation_Click(object sender, System.EventArgs e)
        {
            // The icon can be visible without a URL, so this check keeps a click from opening an
            // empty form.
            if (GameItem.PatchNotesUrl != null)
            {
                ShowPatchNotes();
            }
        }

        private void ShowPatchNotes()
        {
            // The view date is recorded before the form opens;
            // IsUpdatedSincePlayedOrViewedPatchNotes compares the update date against it.
            GameItem.LastViewedPatchNotesDate = DateTime.Now;
            PatchNotesForm patchNotesForm = new PatchNotesForm(GameItem);
            // Shown modelessly, so the launcher stays usable while notes are open.
            patchNotesForm.Show();
        }

        private void timerRefreshUpdatedTime_Tick(object sender, EventArgs e)
        {
            // Recomputes the relative time so the minutes, hours or days text stays current.
            SetLastUpdatedLabel();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and the refresh timer, so disposing it stops the timer
            // ticks.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Resources are applied before the explicit settings, and the constructor later overrides
        /// these ForeColor values with the launcher's foreground color.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameControlPanel));
            labelLastUpdated = new System.Windows.Forms.LinkLabel();
            toolTipLastUpdatedDate = new System.Windows.Forms.ToolTip(components);
            pictureBoxExclamation = new System.Windows.Forms.PictureBox();
            timerRefreshUpdatedTime = new System.Windows.Forms.Timer(components);
            labelGameName = new System.Windows.Forms.Label();
            labelOperationState = new System.Windows.Forms.Label();
            m_mainButton = new DotNetSkin.SkinControls.SkinButton();
            ((System.ComponentModel.ISupportInitialize)pictureBoxExclamation).BeginInit();
            SuspendLayout();
            // 
            // labelLastUpdated
            // 
            resources.ApplyResources(labelLastUpdated, "labelLastUpdated");
            labelLastUpdated.ForeColor = System.Drawing.SystemColors.ControlText;
            labelLastUpdated.Name = "labelLastUpdated";
            labelLastUpdated.TabStop = true;
            labelLastUpdated.MouseLeave += new System.EventHandler(labelLastUpdated_MouseLeave);
            labelLastUpdated.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(labelLastUpdated_LinkClicked);
            // 
            // pictureBoxExclamation
            // 
            resources.ApplyResources(pictureBoxExclamation, "pictureBoxExclamation");
            pictureBoxExclamation.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBoxExclamation.Image = Properties.Resources.GreenExclamation;
            pictureBoxExclamation.Name = "pictureBoxExclamation";
            pictureBoxExclamation.TabStop = false;
            pictureBoxExclamation.Click += new System.EventHandler(pictureBoxExclamation_Click);
            // 
            // timerRefreshUpdatedTime
            // 
            timerRefreshUpdatedTime.Enabled = true;
            timerRefreshUpdatedTime.Interval = 60000;
            timerRefreshUpdatedTime.Tick += new System.EventHandler(timerRefreshUpdatedTime_Tick);
            // 
            // labelGameName
            // 
            resources.ApplyResources(labelGameName, "labelGameName");
            labelGameName.ForeColor = System.Drawing.SystemColors.ControlText;
            labelGameName.Name = "labelGameName";
            // 
            // labelOperationState
            // 
            resources.ApplyResources(labelOperationState, "labelOperationState");
            labelOperationState.ForeColor = System.Drawing.SystemColors.ControlText;
            labelOperationState.Name = "labelOperationState";
            // 
            // m_mainButton
            // 
            resources.ApplyResources(m_mainButton, "m_mainButton");
            m_mainButton.Name = "m_mainButton";
            m_mainButton.UseVisualStyleBackColor = true;
            m_mainButton.Click += new System.EventHandler(m_mainButton_Click);
            // 
            // GameControlPanel
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(labelLastUpdated);
            Controls.Add(pictureBoxExclamation);
            Controls.Add(m_mainButton);
            Controls.Add(labelGameName);
            Controls.Add(labelOperationState);
            DoubleBuffered = true;
            Name = "GameControlPanel";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)pictureBoxExclamation).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
