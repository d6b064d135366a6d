/*
 * Shows one game item as a node in the launcher tree, driven by a HumbleGameProgressPresenter that
 * the node creates and that feeds it state text, progress, state status and the list of valid
 * commands. Changes to the item's dates, to its state status and to its selection all lead to
 * RefreshStatusDot, which picks the node's icon. Changes to state text and progress lead to
 * RefreshToolTipText. Both methods move themselves onto the owning TreeView's thread with
 * BeginInvoke, because the node has no window handle of its own. The first icon refresh after the
 * node joins a tree hooks BeforeSelect, and from then on the node records when it loses selection.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

using TALNOVIO.Logging;

using Microsoft.Practices.CompositeUI.SmartParts;

using TALNOVIO.Launcher.GameItems;
using TALNOVIO.Launcher.Presenters;
using TALNOVIO.Launcher.Resources;

using TALNOVIO.Utilities;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.SmartParts
{
    [SmartPart]
    internal class ItemView : LauncherTreeNode, IHumbleGameProgressView
    {
        #region Private State
        /// <summary>
        /// Holds the GameItem, so the GameItem property reads and writes through the presenter
        /// rather than through a field.
        /// </summary>
        private HumbleGameProgressPresenter<ItemView, LauncherWorkItem> m_presenter;
        private ContextMenu m_popUpMenu;
        private LauncherWorkItem m_parentWorkItem;
        /// <summary>
        /// Shared by the Overall and Detail state-text setters, so the last one set wins; null or
        /// empty makes the tooltip show only the display name.
        /// </summary>
        private string m_operationStateText;
        /// <summary>
        /// Shared by OverallProgress and DetailProgress; any value above zero switches the tooltip
        /// to the form that includes progress.
        /// </summary>
        private int m_progress;
        private string m_progressText;
        /// <summary>
        /// Null until the node first loses selection to another node; after that it joins the dates
        /// that clear the recently-updated icon.
        /// </summary>
        private DateTime? m_dateWhenUnselected = null;

        /// <summary>
        /// Makes sure the BeforeSelect handler is attached to the tree at most once.
        /// </summary>
        private bool m_isAddedToTreeView;

        private IProgressNotifier m_watchedProgressNotifier;

        private Stack<OperationState> m_operationStack = new Stack<OperationState>();

        //UI thread ok
        private GameItemState.Status m_stateStatus = GameItemState.Status.NoStatusSet;

        #endregion

        #region Public Members
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GameItem GameItem
        {
            get
            {
                lock (this)
                {
                    return m_presenter.GameItem;
                }
            }
            set
            {
                lock (this)
                {
                    // Text and tooltip are rebuilt only for a different item; for example, a
                    // display name of "Some Game" gives node text "SOME GAME".
                    if (m_presenter.GameItem != value)
                    {
                        m_presenter.GameItem = value;
                        Text = m_presenter.GameItem.DisplayName.ToUpper(CultureInfo.CreateSpecificCulture("en"));
                        RefreshToolTipText();
                    }
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The context menu starts empty and is filled by SetValidCommands once the presenter knows
        /// which commands apply.
        /// </summary>
        public ItemView(LauncherWorkItem parentWorkItem)
            : base()
        {
            m_parentWorkItem = parentWorkItem;
             
            //Objects we will contextualize later.
            m_popUpMenu = new ContextMenu();
            this.ContextMenu = m_popUpMenu;

            m_presenter = new HumbleGameProgressPresenter<ItemView, LauncherWorkItem>(this, parentWorkItem);
            m_presenter.GameItemPropertyChanged += new PropertyChangedEventHandler(m_presenter_GameItemPropertyChanged);
        }

        /// <summary>
        /// TreeView is null until the node is added to a tree, so hooking is retried on each
        /// RefreshStatusDot until it succeeds.
        /// </summary>
        private void CheckForMemberOfTreeView()
        {
            //UI thread ok
            TreeViewCancelEventHandler treeViewCancelEventHandler;
            if (!m_isAddedToTreeView && TreeView != null)
            {
                m_isAddedToTreeView = true;
                treeViewCancelEventHandler = new TreeViewCancelEventHandler(TreeView_BeforeSelect);
                TreeView.BeforeSelect += treeViewCancelEventHandler;
            }   
        }

        /// <summary>
        /// BeforeSelect fires for every node in the tree; the time is stamped only when this node
        /// is selected and a different node is about to take the selection.
        /// </summary>
        private void TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (IsSelected && !object.ReferenceEquals(e.Node, this))
            {
                m_dateWhenUnselected = DateTime.Now;
                RefreshStatusDot();
            }
        }

        /// <summary>
        /// Only the date properties affect the icon and the tooltip, so other property names are
        /// ignored.
        /// </summary>
        void m_presenter_GameItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "LastSelectedDate":
                case "LastUpdatedDate":           
                case "LastPlayedDate":
                case "LastViewedPatchNotesDate":
                    RefreshStatusDot();
                    RefreshToolTipText();
                    break;
            }
        }
        #endregion

        #region Private Methods

        #region PopUpMenu - Private Methods

        private void HandlePopUpEvents(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // The tag was set to the command's Id in SetValidCommands.
            CommandId command = (CommandId)mi.Tag;
            m_presenter.ExecuteCommand(command);
        }

        #endregion

        #endregion

        #region IProgressView Members
        public IProgressNotifier WatchedProgressNotifier
        {
            get { return m_watchedProgressNotifier; }
            set
            {
                m_watchedProgressNotifier = value;
            }
        }

        /// <summary>
        /// The method runs when the node is detached or its tree is still alive, and it queues
        /// itself to the tree thread when called off it. Unlike the icon, it ignores selection
        /// dates, so "recently updated" can stay in the tooltip after the icon has cleared.
        /// </summary>
        private void RefreshToolTipText()
        {
            //UI thread ok
            if (TreeView == null || (!TreeView.IsDisposed && !TreeView.Disposing))
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(RefreshToolTipText), null);
                    return;
                }

                lock (this)
                {
                    if (String.IsNullOrEmpty(m_operationStateText))
                    {
                        ToolTipText = GameItem.DisplayName;
                        return;
                    }
                    else if (OverallProgress > 0)
                    {
                        ToolTipText = SR.ItemViewToolTipText(
                            GameItem.DisplayName,
                            OverallOperationStateText,
                            OverallProgress);
                        return;
                    }
                    else
                    {
                        string noProgressText = null;
                        GameItem.ReadyToPlayPatchableState state
                            = GameItem.CurrentState as GameItem.ReadyToPlayPatchableState;
                        // The recently-updated text applies only to a ready-to-play patchable
                        // state. For example, if the item was updated at 10:00, its notes were
                        // viewed at 9:00 and it was played at 8:00, the latest is 9:00, which is
                        // earlier than 10:00, so this text is used.
                        if (state != null && GameItem.LastUpdatedDate != null)
                        {
                            DateTime? ignoreUpdatesDate
                                = DateTimeUtilities.GetMostRecentDateTime(new List<DateTime?>(new DateTime?[]
                                    {
                                        GameItem.LastViewedPatchNotesDate,
                                        GameItem.LastPlayedDate
                                    }));
                            if (ignoreUpdatesDate != null && GameItem.LastUpdatedDate > ignoreUpdatesDate)
                            {
                                noProgressText = SR.ItemViewToolTipTextReadyToPlayRecentlyUpdated(
                                    GameItem.DisplayName,
                                    OverallOperationStateText);
                            }
                        }

                        // This is also used when the item was never viewed or played, because then
                        // ignoreUpdatesDate is null.
                        if (noProgressText == null)
                        {
                            noProgressText = SR.ItemViewToolTipTextNoProgress(
                                GameItem.DisplayName,
                                OverallOperationStateText);
                        }

                        ToolTipText = noProgressText;
                    }
                }
            }
        }

        /// <summary>
        /// The menu is rebuilt from scratch each call; null or an empty list leaves it empty.
        /// </summary>
        public void SetValidCommands(IList<Command> validCommands, string fallbackText)
        {
            m_popUpMenu.MenuItems.Clear();

            bool haveAddedSeparator = false;
            if (validCommands != null && validCommands.Count > 0)
            {
                foreach (Command command in validCommands)
                {
                    // One separator goes before the first command that is not a StateCommand, and
                    // only when there is more than one command. For example, [state A, B, C] gives
                    // A, -, B, C, and [B, C] gives -, B, C.
                    if (!haveAddedSeparator
                        && validCommands.Count > 1
                        && !(command is StateCommand))
                    {
                        m_popUpMenu.MenuItems.Add("-");
                        haveAddedSeparator = true;
                    }

                    MenuItem mI = new MenuItem(command.DisplayName);
                    mI.Tag = command.Id;
                    mI.Click += new EventHandler(HandlePopUpEvents);
                    m_popUpMenu.MenuItems.Add(mI);
                }
            }
        }

        /// <summary>
        /// The status is passed as the BeginInvoke argument; before the node is in a tree, it is
        /// applied on the caller's thread.
        /// </summary>
        public void SetStateStatus(GameItemState.Status stateStatus)
        {
            //UI thread ok
            if (TreeView != null && TreeView.InvokeRequired)
            {
                TreeView.BeginInvoke(new SetStateStatusDelegate(SetStateStatus), stateStatus);
                return;
            }

            m_stateStatus = stateStatus;
            RefreshStatusDot();
        }

        private delegate void SetStateStatusDelegate(GameItemState.Status stateStatus);

        /// <summary>
        /// Maps the stored status to normal and selected icon indexes; any exception is logged and
        /// swallowed, so callers such as event handlers never see it.
        /// </summary>
        private void RefreshStatusDot()
        {
            //UI thread ok

            try
            {
                if (TreeView != null && TreeView.InvokeRequired)
                {
                    TreeView.BeginInvoke(new MethodInvoker(RefreshStatusDot));
                    return;
                }

                // This is the first point where the node may be in a tree, so the BeforeSelect
                // hook is attempted here.
                CheckForMemberOfTreeView();

                switch (m_stateStatus)
                {
                    case GameItemState.Status.NoStatusSet:
                        ImageIndex = LauncherItemView.NoStatusSetIndex;
                        SelectedImageIndex = LauncherItemView.NoStatusSetSelectedIndex;
                        break;
                    case GameItemState.Status.InputRequired:
                        ImageIndex = LauncherItemView.InputRequiredIndex;
                        SelectedImageIndex = LauncherItemView.InputRequiredSelectedIndex;
                        break;
                    case GameItemState.Status.Processing:
                        ImageIndex = LauncherItemView.ProcessingIndex;
                        SelectedImageIndex = LauncherItemView.ProcessingSelectedIndex;
                        break;
                    case GameItemState.Status.ReadyToPlay:
                        
                        int? imageIndex = null;
                        int? selectedImageIndex = null;
                                          
                        if (GameItem.LastUpdatedDate != null)
                        {
                            // Selecting or leaving the node counts as acknowledgement here. If the
                            // item was updated at 10:00 and the node was deselected at 10:05, the
                            // latest date is 10:05, so the normal ready icon returns.
                            DateTime? ignoreUpdatesDate
                                = DateTimeUtilities.GetMostRecentDateTime(new List<DateTime?>(new DateTime?[]
                                    {
                                        m_dateWhenUnselected,
                                        GameItem.LastSelectedDate,
                                        GameItem.LastViewedPatchNotesDate,
                                        GameItem.LastPlayedDate
                                    }));
                            if (ignoreUpdatesDate != null)
                            {
                                if (GameItem.LastUpdatedDate > ignoreUpdatesDate)
                                {
                                    imageIndex = LauncherItemView.ReadyToPlayRecentlyUpdatedIndex;
                                    // The same recently-updated image is used whether or not the
                                    // node is selected.
                                    selectedImageIndex = LauncherItemView.ReadyToPlayRecentlyUpdatedIndex;
                                }
                            }
                        }
                        
                        if (imageIndex == null)
                        {
                            imageIndex = LauncherItemView.ReadyToPlayIndex;
                            selectedImageIndex = LauncherItemView.ReadyToPlaySelectedIndex;
                        }
                        
                        ImageIndex = (int)imageIndex;
                        SelectedImageIndex = (int)selectedImageIndex;
                        break;
                    default:
                        // For an unknown status the normal icon is cleared, and SelectedImageIndex
                        // keeps its previous value.
                        ImageIndex = -1;
                        break;
                }
            }
            catch(Exception ex)
            {
                Logger.LogAndSwallowException(ex);
            }
        }
        #endregion

        #region IProgressView Members

        public string OverallOperationStateText
        {
            get { return m_operationStateText; }
            set
            {
                // Unlike the progress setters, this refreshes the tooltip even when the text is
                // unchanged.
                m_operationStateText = value;
                RefreshToolTipText();
            }
        }

        public int OverallProgress
        {
            get { return m_progress; }
            set
            {
                // The tooltip is rebuilt only when the number actually changes.
                if (m_progress != value)
                {
                    m_progress = value;
                    RefreshToolTipText();
                }
            }
        }

        public string OverallProgressText
        {
            get { return m_progressText; }
            set
            {
                if (m_progressText != value)
                {
                    m_progressText = value;
                }
            }
        }

        public string DetailOperationStateText
        {
            get { return m_operationStateText; }
            set
            {
                m_operationStateText = value;
                RefreshToolTipText();
            }
        }

        public int DetailProgress
        {
            get { return m_progress; }
            set
            {
                if (m_progress != value)
                {
                    m_progress = value;
                    RefreshToolTipText();
                }
            }
        }

        public string DetailProgressText
        {
            get { return m_progressText; }
            set
            {
                if (m_progressText != value)
                {
                    m_progressText = value;
                }
            }
        }

        public DateTime? LastUpdatedDate
        {
            get { return null; }
            set { }
        }

        public bool SupportsDetailProgressDisplay
        {
            get { return false; }
        }
        #endregion

        #region ISynchronizeInvoke Members

        /// <summary>
        /// The node has no window handle, so marshalling goes through the tree that contains it.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return TreeView.BeginInvoke(method, args);
        }

        public object EndInvoke(IAsyncResult result)
        {
            return TreeView.EndInvoke(result);
        }

        public object Invoke(Delegate method, object[] args)
        {
            return TreeView.Invoke(method, args);
        }

        /// <summary>
        /// Returns false while the node is detached, so refresh methods do their work inline
        /// instead of calling BeginInvoke on a missing tree.
        /// </summary>
        public bool InvokeRequired
        {
            get 
            {
                if (TreeView == null)
                {
                    return false;
                }
                return TreeView.InvokeRequired;
            }
        }

        #endregion
    }
}
