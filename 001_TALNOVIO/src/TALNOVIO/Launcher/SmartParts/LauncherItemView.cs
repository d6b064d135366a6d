/*
 * Shows the launcher's items and games in an owner-drawn tree under three header nodes (play
 * items, installed, not installed), with a game control panel that is shown only while a game is
 * set. The constructor subscribes to tree events, to the shell's skin-loaded event and to each
 * known game's PropertyChanged. LoadItems rebuilds the tree and the ID-to-node map from the work
 * item's collections, and an IsInstalled change rebuilds it again while keeping the selection.
 * Skinning loads a SkinConfig into static state, rebuilds the image list and records icon indices
 * in static fields. Entry points reached from other threads re-post themselves to the UI thread
 * with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

using TALNOVIO.Launcher.LauncherItems;
using TALNOVIO.Launcher.Presenters;
using TALNOVIO.Launcher.GameItems;
using System.Drawing;
using System.IO;
using TALNOVIO.Launcher.Data;
using Microsoft.Xml.Serialization.GeneratedAssembly;
using System.Xml.Serialization;
using System.Globalization;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Launcher.Settings;
using TALNOVIO.Logging;
using TALNOVIO.Utilities;

namespace TALNOVIO.Launcher.SmartParts
{
    [SmartPart]
    public partial class LauncherItemView : UserControl
    {
        /// <summary>
        /// Receives every selection change through AfterSelect, including a null item when a header
        /// node or nothing is selected.
        /// </summary>
        ListViewPresenter m_presenter = null;
        LauncherWorkItem m_parentWorkItem = null;
        /// <summary>
        /// Maps item IDs to their current tree nodes, plus a "DefaultItem" key for the first item
        /// node; LoadItems clears and refills it, so a node fetched before a rebuild is stale
        /// afterwards. Games are written after launcher items, so a game overwrites a launcher item
        /// with the same ID.
        /// </summary>
        IDictionary<string, TreeNode> m_itemIDToTreeNodeMap = null;
        /// <summary>
        /// The three header references are kept because an empty header is removed from the tree,
        /// while its object is still needed for visibility checks and reskinning.
        /// </summary>
        LauncherTreeNode m_notInstalledNode = null;
        LauncherTreeNode m_installedNode = null;
        LauncherTreeNode m_playNCNode = null;
        /// <summary>
        /// These delegates let BeginInvoke call SelectItem and UpdateInstallStatus again on the UI
        /// thread with the same argument.
        /// </summary>
        delegate LauncherItemBase SelectItemDelegate( string itemID );
        delegate void UpdateInstallStatusDelegate( GameItem gameItem );

        /// <summary>
        /// Static, so one loaded skin applies to every instance; a view built after a skin is
        /// loaded picks it up in its constructor.
        /// </summary>
        public static SkinConfig CustomSkin
        {
            get { return m_skinConfig; }
            set { m_skinConfig = value; }
        }
        private static SkinConfig m_skinConfig = null;

        public static int NoStatusSetIndex
        {
            get { return m_noStatusSetIndex; }
        }
        /// <summary>
        /// Each icon index stays -1 until SkinControl adds that icon to the image list; a value of
        /// -1 means no icon exists for that state.
        /// </summary>
        private static int m_noStatusSetIndex = -1;

        public static int NoStatusSetSelectedIndex
        {
            get { return m_noStatusSetSelectedIndex; }
        }
        private static int m_noStatusSetSelectedIndex = -1;

        public static int ReadyToPlayIndex
        {
            get { return m_readyToPlayIndex; }
        }
        private static int m_readyToPlayIndex = -1;

        public static int ReadyToPlaySelectedIndex
        {
            get { return m_readyToPlaySelectedIndex; }
        }
        private static int m_readyToPlaySelectedIndex = -1;

        public static int ReadyToPlayRecentlyUpdatedIndex
        {
            get { return m_readyToPlayRecentlyUpdatedIndex; }
        }
        private static int m_readyToPlayRecentlyUpdatedIndex = -1;

        public static int ProcessingIndex
        {
            get { return m_processingIndex; }
        }
        private static int m_processingIndex = -1;

        public static int ProcessingSelectedIndex
        {
            get { return m_processingSelectedIndex; }
        }
        private static int m_processingSelectedIndex = -1;

        public static int InputRequiredIndex
        {
            get { return m_inputRequiredIndex; }
        }
        private static int m_inputRequiredIndex = -1;

        public static int InputRequiredSelectedIndex
        {
            get { return m_inputRequiredSelectedIndex; }
        }
        private static int m_inputRequiredSelectedIndex = -1;

        
        /// <summary>
        /// Setting null hides the game panel and setting a game shows it; the panel receives the
        /// value in both cases.
        /// </summary>
        public GameItem GameItem
        {
            get
            {
                return gameControlPanel1.GameItem;
            }
            set
            {
                if (value == null)
                {
                    gameControlPanel1.Hide();
                }
                else
                {
                    gameControlPanel1.Show();
                }

                gameControlPanel1.GameItem = value;
            }
        }
        

        //These two constructors are needed because VS 2005's designer doesn't understand Smart Parts and needs a default ctor
        public LauncherItemView()
        {
            InitializeComponent();
            if (!DesignMode)
            {
                // Outside design mode this constructor refuses to build the view, so runtime code
                // must use the constructor that takes a work item.
                throw new System.InvalidOperationException(
                    "This constructor is for design-time only.  Use the constructor that takes a WorkItem instead.");
            }
        }

        public LauncherItemView( LauncherWorkItem parentWorkItem )
        {
            InitializeComponent();
            gameControlPanel1.Initialize(parentWorkItem);
            // The tree starts hidden; the 1 ms timer ticks on the UI thread only once messages are
            // pumped, so the tree is shown after construction has returned.
            m_treeView.Hide();
            System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();
            myTimer.Tick += new EventHandler(myTimer_Tick);
            myTimer.Interval = 1;
            myTimer.Start();

            m_parentWorkItem = parentWorkItem;
            // The presenter gets this view so that selection changes made here can reach it.
            m_presenter = new ListViewPresenter( this, parentWorkItem );
            m_itemIDToTreeNodeMap = new Dictionary<string, TreeNode>( );

            m_treeView.AfterSelect += new TreeViewEventHandler( m_treeView_AfterSelect );
            m_treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(m_treeView_NodeMouseDoubleClick);
            m_treeView.NodeRightClicked += new LauncherTreeView.NodeRightClickedEventHandler(m_treeView_NodeRightClicked);
            // A later skin change triggers OnSkinLoaded, which rebuilds icons and reskins the
            // existing nodes.
            parentWorkItem.MainForm.SkinLoaded += new LauncherShell.SkinLoadedHandler(OnSkinLoaded);

            //Not sure why we need this... Without it we get some horrible hang in in InitLayout...
            m_treeView.Scrollable = false;

            // Only games already in AllGames at this point are subscribed; their IsInstalled
            // changes drive UpdateInstallStatus.
            foreach ( GameItem gameItem in parentWorkItem.LauncherItems.AllGames )
            {
                gameItem.PropertyChanged += new PropertyChangedEventHandler( game_PropertyChanged );
            }

            // A skin loaded before this view existed is already held in the static CustomSkin, so
            // it is applied at once.
            if (null != CustomSkin)
            {
                SkinControl();
            }
        }

        void m_treeView_NodeRightClicked(object sender, LauncherTreeView.NodeRightClickedEventArgs args)
        {
            // A right-click only records a metric; it does not change the selection.
            m_parentWorkItem.MetricsLogger.ButtonClicked(args.NodeName, "TreeNode", "RightClicked");
        }

        void m_treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The double-click acts only on the node that is already selected, so the first click
            // of a double-click on another node just selects it.
            if (e.Node == m_treeView.SelectedNode)
            {
                GameItem gameItem = GetSelectedItem() as GameItem;
                if (gameItem != null)
                {
                    // The valid commands are copied into a list so the first one can be indexed;
                    // when the current state has no valid commands, nothing runs.
                    List<Command> commands = new List<Command>(gameItem.CurrentGameState.GetValidCommands());
                    if (commands.Count > 0)
                    {
                        // the first command should be the primary command that we would normally execute when double-clicking
                        // the node in the Launcher tab
                        commands[0].Execute();
                    }
                }
            }
        }

        private void myTimer_Tick( object sender, EventArgs e )
        {
            ((System.Windows.Forms.Timer)sender).Stop();
            // The timer is stopped first, so this runs a single time.
            m_treeView.Show();
            // Under Mono the shell, first shown minimized, is not marked created again after
            // ShowInTaskbar remakes its window, so Show gives the tree no window of its own: its
            // handle is asked for here (where Show made one already, this does nothing).
            IntPtr treeHandle = m_treeView.Handle;
        }

        public void OnSkinLoaded(object sender, LauncherShell.SkinArgs args)
        {
            // The skin file name is mapped to its config file: a leading slash is cut, the name is
            // joined to the skins directory, it is cut at its fourth-from-last character and
            // "_config.xml" is appended, so a skin "Blue.xml" expects "Blue_config.xml" beside it.
            string configFile = PathUtilities.NormalizePath(args.SkinFileName);
            
            if(configFile.StartsWith("\\") || configFile.StartsWith("/"))
                configFile = StringUtilities.StripAtAndBefore(configFile, 0);

            configFile = Path.Combine(Constants.SkinsDirectory, configFile);
            configFile = StringUtilities.StripAtAndAfter(configFile, configFile.Length - 4);
            configFile += "_config.xml";

            if(File.Exists(configFile))
            {
                // The serializer comes from the pre-generated serializer contract instead of being
                // built at run time.
                XmlSerializerContract contract = new XmlSerializerContract();
                XmlSerializer serializer = contract.GetSerializer(typeof(SkinConfig));
                using(FileStream fs = new FileStream(configFile, FileMode.Open, FileAccess.Read))
                {
                    // CustomSkin must be set before SkinControl, which reads every part of the
                    // skin from it.
                    CustomSkin = (SkinConfig)serializer.Deserialize(fs);
                }
                SkinControl();
            }
            else
                throw new FileNotFoundException("Could not find specified games file: " + configFile, configFile);
        }

        /// <summary>
        /// Applies CustomSkin: background images, an icon list rebuilt from scratch, indent and row
        /// height, then a recursive reskin of every node currently in the tree.
        /// </summary>
        private void SkinControl()
        {
            BackgroundImage = CustomSkin.ItemViewSkin.CreateBackgroundImage();

            m_treeView.BackgroundImage = CustomSkin.TreeViewSkin.CreateBackgroundImage();

            // Clearing first makes the recorded indices start from 0 for each skin.
            imageList1.Images.Clear();

            // no status set icon
            Image noStatusSetIcon = CustomSkin.TreeViewSkin.CreateNoStatusSetIcon();
            if (noStatusSetIcon != null)
            {
                // The image size follows each of the first five icons in turn; the processing and
                // input-required icons below leave it unchanged.
                imageList1.ImageSize = new Size(noStatusSetIcon.Width, noStatusSetIcon.Height);
                // Each index is the image count just before the icon is added, so it is the icon's
                // position in the list; if the no-status icon is missing, the no-status-selected
                // icon gets index 0.
                m_noStatusSetIndex = imageList1.Images.Count;
                imageList1.Images.Add(noStatusSetIcon);
            }

            // no status set selected icon
            Image noStatusSetIconSelected = CustomSkin.TreeViewSkin.CreateNoStatusSetIconSelected();
            if (noStatusSetIconSelected != null)
            {
                imageList1.ImageSize = new Size(noStatusSetIconSelected.Width, noStatusSetIconSelected.Height);
                m_noStatusSetSelectedIndex = imageList1.Images.Count;
                imageList1.Images.Add(noStatusSetIconSelected);
            }

            // ready to play icon
            Image readyToPlayIcon = CustomSkin.TreeViewSkin.CreateReadyToPlayIcon();
            if (readyToPlayIcon != null)
            {
                imageList1.ImageSize = new Size(readyToPlayIcon.Width, readyToPlayIcon.Height);
                m_readyToPlayIndex = imageList1.Images.Count;
                imageList1.Images.Add(readyToPlayIcon);
            }

            // ready to play selected icon icon
            Image readyToPlayIconSelected = CustomSkin.TreeViewSkin.CreateReadyToPlayIconSelected();
            if (readyToPlayIconSelected != null)
            {
                imageList1.ImageSize = new Size(readyToPlayIconSelected.Width, readyToPlayIconSelected.Height);
                m_readyToPlaySelectedIndex = imageList1.Images.Count;
                imageList1.Images.Add(readyToPlayIconSelected);
            }

            // ready to play recently updated icon
            Image readyToPlayRecentlyUpdatedIcon = CustomSkin.TreeViewSkin.CreateReadyToPlayRecentlyUpdatedIcon();
            if (readyToPlayRecentlyUpdatedIcon != null)
            {
                imageList1.ImageSize = new Size(readyToPlayRecentlyUpdatedIcon.Width, readyToPlayRecentlyUpdatedIcon.Height);
                m_readyToPlayRecentlyUpdatedIndex = imageList1.Images.Count;
                imageList1.Images.Add(readyToPlayRecentlyUpdatedIcon);
            }

            // processing icon
            Image processingIcon = CustomSkin.TreeViewSkin.CreateProcessingIcon();
            if (processingIcon != null)
            {
                m_processingIndex = imageList1.Images.Count;
                imageList1.Images.Add(processingIcon);
            }

            // processing selected icon
            Image processingIconSelected = CustomSkin.TreeViewSkin.CreateProcessingIconSelected();
            if (processingIconSelected != null)
            {
                m_processingSelectedIndex = imageList1.Images.Count;
                imageList1.Images.Add(processingIconSelected);
            }

            // input required icon
            Image inputRequiredIcon = CustomSkin.TreeViewSkin.CreateInputRequiredIcon();
            if (inputRequiredIcon != null)
            {
                m_inputRequiredIndex = imageList1.Images.Count;
                imageList1.Images.Add(inputRequiredIcon);
            }

            // input required selected icon
            Image inputRequiredIconSelected = CustomSkin.TreeViewSkin.CreateInputRequiredIconSelected();
            if (inputRequiredIconSelected != null)
            {
                m_inputRequiredSelectedIndex = imageList1.Images.Count;
                imageList1.Images.Add(inputRequiredIconSelected);
            }

            m_treeView.ImageList = imageList1;
            m_treeView.Indent = (int)CustomSkin.ItemViewSkin.Indent;
            // Rows are one and a half times the top-level font size with integer division, e.g. a
            // font size of 12 gives 12 + 6 = 18 pixels, and 13 gives 13 + 6 = 19.
            m_treeView.ItemHeight = CustomSkin.TreeViewSkin.TopLevel.FontSize + (CustomSkin.TreeViewSkin.TopLevel.FontSize / 2);

            // Reskin
            foreach (LauncherTreeNode node in m_treeView.Nodes)
                ReskinNode(node);
        }

        /// <summary>
        /// Nodes without a parent get the header images and font, and all others get the child
        /// images and font; the method then recurses into every child, so one call covers a whole
        /// subtree.
        /// </summary>
        private void ReskinNode(LauncherTreeNode node)
        {
            if (node.Parent == null)
            {
                node.StandardImage = CustomSkin.TreeViewSkin.CreateTopLevelHeaderImage();
                node.HotTrackedImage = CustomSkin.TreeViewSkin.CreateTopLevelHotTrackImage();
                node.HotTrackedImage = CustomSkin.TreeViewSkin.CreateTopLevelHotTrackImage();
                node.NodeFont = CustomSkin.TreeViewSkin.CreateTopLevelFont();
                node.NoIconPadding = CustomSkin.TreeViewSkin.TopLevel.NoIconPadding;
            }
            else
            {
                node.StandardImage = CustomSkin.TreeViewSkin.CreateChildNotSelectedImage();
                node.SelectedImage = CustomSkin.TreeViewSkin.CreateChildSelectedImage();
                node.HotTrackedImage = CustomSkin.TreeViewSkin.CreateChildHotTrackedImage();
                node.NodeFont = CustomSkin.TreeViewSkin.CreateChildFont();
                node.NoIconPadding = CustomSkin.TreeViewSkin.ChildNode.NoIconPadding;
                // StateStatus seems to reset with a re-skin so we need to set it again
                if (node is ItemView)
                {
                    ItemView itemView = (ItemView)node;
                    itemView.SetStateStatus(itemView.GameItem.CurrentGameState.StateStatus);
                }
            }

            foreach (LauncherTreeNode childNode in node.Nodes)
            {
                ReskinNode(childNode);
            }
        }


        /// <summary>
        /// Rebuilds the whole tree; any node, selection or map entry from before the call is
        /// replaced.
        /// </summary>
        public void LoadItems()
        {
            if ( m_treeView.InvokeRequired )
            {
                // Called from another thread, the rebuild is queued on the UI thread and this call
                // returns without waiting for it.
                m_treeView.BeginInvoke( new MethodInvoker( LoadItems ) );
                return;
            }

            // BeginUpdate and EndUpdate bracket the rebuild so the tree is not redrawn for each
            // added node.
            m_treeView.BeginUpdate();
            m_treeView.Nodes.Clear();
            m_itemIDToTreeNodeMap.Clear();

            // The tree was just cleared, so this index is 0 and the play header becomes the first
            // top-level node.
            int playNCIndex = m_treeView.Nodes.Count;
            int pnc = playNCIndex;

            // play TALNOVIO node header
            m_playNCNode = new LauncherTreeNode();
            m_playNCNode.Text = SR.TreeViewPlayNC;
            m_treeView.Nodes.Add(m_playNCNode);
            
            // populate play TALNOVIO items.
            ICollection<LauncherItem> allLauncherItems = m_parentWorkItem.LauncherItems.AllLauncherItems;
            // In the JA region no launcher items are added, so the play header stays empty and is
            // removed by RefreshHeaderNodeVisibility.
            if (LauncherConfigurationManager.LauncherSettings.Region != LauncherRegion.JA)
            {
                foreach( LauncherItem item in allLauncherItems )
                {
                    LauncherTreeNode node = new LauncherTreeNode();
                    // Display names are upper-cased with English casing rules instead of the
                    // current culture's.
                    node.Text = item.DisplayName.ToUpper(CultureInfo.CreateSpecificCulture("en"));
                    m_itemIDToTreeNodeMap[item.ID] = node;
                    node.Tag = item;
                    m_treeView.Nodes[pnc].Nodes.Add(node);
                }
            }

            // installed header node
            m_installedNode = new LauncherTreeNode();
            m_installedNode.Text = SR.TreeViewInstalled;
            m_treeView.Nodes.Add(m_installedNode);

            // not installed header node
            m_notInstalledNode = new LauncherTreeNode();
            m_notInstalledNode.Text = SR.TreeViewNotInstalled;
            m_treeView.Nodes.Add(m_notInstalledNode);

            // game items (installed and not installed)
            ICollection<GameItem> games = m_parentWorkItem.LauncherItems.AllGames;
            foreach (GameItem item in games)
            {
                // A game gets a node only if it is installed or marked to be shown while not
                // installed; other games have no map entry.
                if (item.IsInstalled || item.DisplayIfNotInstalled)
                {
                    ItemView node = new ItemView(m_parentWorkItem);
                    node.GameItem = item;
                    m_itemIDToTreeNodeMap[item.ID] = node;
                    node.Tag = item;

                    if (item.IsInstalled)
                    {
                        m_installedNode.Nodes.Add(node);
                    }
                    else
                    {
                        m_notInstalledNode.Nodes.Add(node);
                    }
                }
            }

            // "DefaultItem" points at the first play item, else the first installed game, else the
            // first not-installed game; with no items at all the key is absent and selecting it
            // logs an error.
            if (m_treeView.Nodes[pnc].Nodes.Count > 0)
            {
                m_itemIDToTreeNodeMap["DefaultItem"] = m_treeView.Nodes[pnc].Nodes[0];
            }
            else if (m_installedNode.Nodes.Count > 0)
            {
                m_itemIDToTreeNodeMap["DefaultItem"] = m_installedNode.Nodes[0];
            }
            else if (m_notInstalledNode.Nodes.Count > 0)
            {
                m_itemIDToTreeNodeMap["DefaultItem"] = m_notInstalledNode.Nodes[0];
            }
            // The tree is expanded before the empty headers are removed.
            m_treeView.ExpandAll();

            // remove header nodes that contain no children... replaces remove/insert of nodes that was
            // occurring due to drag resizing...
            RefreshHeaderNodeVisibility();

            if (CustomSkin != null)
            {
                // Reskin
                foreach (LauncherTreeNode node in m_treeView.Nodes)
                    ReskinNode(node);
            }

            m_treeView.EndUpdate();
        }

        void game_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            // Only IsInstalled changes rebuild the tree; other property changes are ignored here.
            if ( e.PropertyName == "IsInstalled" )
            {
                UpdateInstallStatus( ( GameItem )sender );
            }
        }

        /// <summary>
        /// Runs on the UI thread, so the LoadItems call below rebuilds at once instead of being
        /// queued.
        /// </summary>
        void UpdateInstallStatus( GameItem gameItem )
        {
            if ( m_treeView.InvokeRequired )
            {
                m_treeView.BeginInvoke( new UpdateInstallStatusDelegate( UpdateInstallStatus ), new object[] { gameItem } );
                return;
            }

            TreeNode selectedNode = null;
            if ( m_itemIDToTreeNodeMap.TryGetValue( gameItem.ID, out selectedNode ) )
            {
                // Whether the old node was selected is read before the rebuild, and the game's new
                // node is then looked up again in the refilled map, since the rebuild replaces
                // every node.
                bool selectNode = selectedNode.IsSelected;
                LoadItems();
                if ( selectNode && m_itemIDToTreeNodeMap.TryGetValue( gameItem.ID, out selectedNode ) )
                {
                    m_treeView.SelectedNode = selectedNode;
                }
            }
            else
            {
                // A game without a node (for example one hidden while not installed) still
                // triggers a rebuild, because becoming installed may give it a node.
                LoadItems();
            }
        }


        private void RefreshHeaderNodeVisibility()
        {
            // Header nodes with no children are removed; a header with children that is not in the
            // tree is reskinned and inserted at the given index, keeping the order play,
            // installed, not installed.
            SetAppropriateNodeVisiblity( m_treeView.Nodes, m_playNCNode, 0 );
            SetAppropriateNodeVisiblity( m_treeView.Nodes, m_installedNode, 1 );
            SetAppropriateNodeVisiblity( m_treeView.Nodes, m_notInstalledNode, 2 );
        }

        private void SetAppropriateNodeVisiblity( TreeNodeCollection treeNodes, LauncherTreeNode node, int insertIndex )
        {
            if ( node.Nodes.Count == 0 )
            {
                if ( treeNodes.Contains( node ) )
                {
                    treeNodes.Remove( node );
                }
            }
            else
            {
                if ( !treeNodes.Contains( node ) )
                {
                    ReskinNode(node);
                    treeNodes.Insert( insertIndex, node );
                }
            }
        }


        /// <summary>
        /// Selects the node mapped to the ID and returns its item; setting SelectedNode raises
        /// AfterSelect, which informs the presenter.
        /// </summary>
        public LauncherItemBase SelectItem( string itemID )
        {
            if ( InvokeRequired )
            {
                // Called off the UI thread, the selection is queued and null is returned at once,
                // even when the ID exists.
                BeginInvoke( new SelectItemDelegate( SelectItem ), new object[] { itemID } );
                return null;
            }

            LauncherItemBase retVal = null;
            TreeNode itemNode = null;
            m_itemIDToTreeNodeMap.TryGetValue( itemID, out itemNode );
            // An unknown ID is logged and leaves the current selection unchanged.
            if ( itemNode == null )
            {
                Logger.LogError( "gameID not found : " + itemID );
            }
            else
            {
                m_treeView.SelectedNode = itemNode;
                retVal = itemNode.Tag as LauncherItemBase;
            }

            return retVal;
        }

        /// <summary>
        /// Returns null when nothing is selected or when the selected node is a header, since
        /// headers carry no tag.
        /// </summary>
        private LauncherItemBase GetSelectedItem()
        {
            if ( m_treeView.SelectedNode == null )
            {
                return null;
            }
            else
            {
                return m_treeView.SelectedNode.Tag as LauncherItemBase;
            }
        }

        void m_treeView_AfterSelect( object sender, TreeViewEventArgs e )
        {
            // Metrics are logged only for real items, but the presenter is told of every
            // selection, including null for headers.
            LauncherItemBase item = GetSelectedItem();

            if ( item != null )
            {
                item.WorkItem.MetricsLogger.SelectedInTreeView( item.ID );
            }

            // This is inefficient.  If this presenter is only used by the ItemView,
            // we can make this code more efficient for all launcher items.
            m_presenter.ItemSelected( item );
        }
        
        public void ExpandGameList()
        {
            // Expands every header and node in the tree.
            m_treeView.ExpandAll();
        }
    }
}
