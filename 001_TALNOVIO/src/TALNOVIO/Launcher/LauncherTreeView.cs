using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.SmartParts;

using TALNOVIO.Logging;
using TALNOVIO.Launcher.SmartParts;
using static TALNOVIO.Launcher.Constants;
using TALNOVIO.Launcher.Properties;


namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Summary description for LauncherTreeView.
	/// </summary>
	[Description("Launcher specific tree view"), ToolboxBitmap(typeof(System.Windows.Forms.TreeView))]
	[SmartPart]
	public class LauncherTreeView : System.Windows.Forms.TreeView
	{					
		//double buffer
		private Bitmap m_backBuffer;
		/// <summary>
		/// Back buffer sized in InitLayout and reallocated when the control is resized.
		/// </summary>
		private Graphics m_backBufferDC;

        //hightlighted node

        private TreeNode m_hotTrackedNode; 
		/// <summary>
		/// Specify what brush you would like to use when highlighting a tree node
		/// </summary>
		private SolidBrush m_hightlightBrush;
		
		/// <summary>
		/// Specify what brush you would like to use when hot-tracking a tree node
		/// </summary>
		private SolidBrush m_hotTrackBrush;

		/// <summary>
		/// Specify what brush you would like to use when you lowlight a tree node (blur or deactivate)
		/// </summary>
		private SolidBrush m_dimBrush;

        /// <summary>
        /// To hold the width and height of the option menu button image
        /// By default 0
        /// </summary>
        private int m_optionsMenuBtnImageWidth;
        /// <summary>
        /// Set from the down-arrow image each time a selected node is painted, and used by mouse
        /// hit testing; both stay 0 until such a paint happens.
        /// </summary>
        private int m_optionsMenuBtnImageHeight;

        public int OptionsMenuIconHeight
        {
            get { return m_optionsMenuBtnImageHeight; }
            set { m_optionsMenuBtnImageHeight = value; }
        }

        public int OptionsMenuIconWidth
        {
            get { return m_optionsMenuBtnImageWidth; }
            set { m_optionsMenuBtnImageWidth = value; }
        }

        /// <summary>
        /// Specify what custom description this TreeView will show for this
        /// property.  If the user right clicks over a tree node, that node's ID
        /// will be sent to whoever registered for this event.
        /// </summary>
        #region NodeRightClickedEvent
        public class NodeRightClickedEventArgs : System.EventArgs
        {
            private string m_nodeName;
            public string NodeName
            {
                get { return m_nodeName; }
                set { m_nodeName = value; }
            }

            public NodeRightClickedEventArgs(string nodeName)
                : base()
            {
                m_nodeName = nodeName;
            }
        }

        public delegate void NodeRightClickedEventHandler(object sender, NodeRightClickedEventArgs args);
        #endregion
        NodeRightClickedEventHandler onNodeRightClicked;
        public event NodeRightClickedEventHandler NodeRightClicked
        {
            add { onNodeRightClicked += value; }
            remove { onNodeRightClicked -= value; }
        }

        /// <summary>
        /// BackgroundImage this is added to get at the parent images background.  We need this for speed
        /// </summary>
        /// <param name="value"></param>
		[Description("No Comment"),
		Category("LauncherTreeView"),
        RefreshProperties(RefreshProperties.All),
        Browsable(true)]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}		

		public LauncherTreeView() : base()
		{
			this.DrawMode = TreeViewDrawMode.OwnerDrawAll;

			// The whole control is painted by PaintNode through the back buffer, so the native
			// tree drawing is skipped.
			SetStyle(	ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            //Initialize the height and width of the options menu button image
            m_optionsMenuBtnImageWidth = m_optionsMenuBtnImageHeight = 0;
		}

		~LauncherTreeView()
		{
			if (m_backBuffer != null) m_backBuffer.Dispose();
			if (m_backBufferDC != null) m_backBufferDC.Dispose();

			if (m_hightlightBrush != null) m_hightlightBrush.Dispose();
			if (m_hotTrackBrush != null) m_hotTrackBrush.Dispose();
			if (m_dimBrush != null) m_dimBrush.Dispose();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_backBuffer != null && Width > 0 && Height > 0 && (Width != m_backBuffer.Width || Height != m_backBuffer.Height))
			{
				m_backBufferDC.Dispose();
				m_backBuffer.Dispose();
				m_backBuffer = new Bitmap(Width, Height);
				m_backBufferDC = Graphics.FromImage(m_backBuffer);
				Invalidate();
			}
		}

		protected override void InitLayout()
		{
			base.InitLayout();

			m_backBuffer = new Bitmap(Width, Height);
			m_backBufferDC = Graphics.FromImage(m_backBuffer);

			m_hotTrackBrush = new SolidBrush(ColorConstants.ButtonMouseOver);
			m_hightlightBrush = new SolidBrush(Color.Black);
			m_dimBrush = new SolidBrush(ColorConstants.Foreground);

            ShowNodeToolTips = true;

			Invalidate();
		}

		protected void PaintNode(LauncherTreeNode t, Graphics g)
		{
			// get depth of node in tree
			int treeDepth = 0;
			LauncherTreeNode p = t;
			// Assumes every ancestor is a LauncherTreeNode; any other node type throws here.
			while (p.Parent != null)
			{
				p = (LauncherTreeNode)p.Parent;
				treeDepth++;
			}				

			// Always 0, so only the indent strip is painted from the background image.
			int leftBkgNdWidth = 0;				
			  
			// Take indent into account when painting depth
			int indentPadding = Indent*treeDepth;

			// paint the area for the node's icon, if you want to indent it.
			if (treeDepth > 0 && BackgroundImage != null)
			{
                if (leftBkgNdWidth > 0)
                {
					g.DrawImage(BackgroundImage, new Rectangle(0, t.Bounds.Y, leftBkgNdWidth, t.Bounds.Height), new Rectangle(0, t.Bounds.Y, leftBkgNdWidth, t.Bounds.Height), GraphicsUnit.Pixel);
                }

                if (indentPadding > 0)
                {
					g.DrawImage(BackgroundImage, new Rectangle(Width - leftBkgNdWidth - indentPadding, t.Bounds.Y, leftBkgNdWidth + indentPadding, t.Bounds.Height), new Rectangle(0, t.Bounds.Y, leftBkgNdWidth + indentPadding, t.Bounds.Height), GraphicsUnit.Pixel);
                }
			}

			// Precedence: the selected image, then the hot-tracked image, then the standard image.
			// A null StandardImage with neither override makes DrawImage throw.
			Image background = t.StandardImage;
            
			// image to be used in the node background
			if (t.IsSelected && t.SelectedImage != null)
			{
				// selected node image
				background = t.SelectedImage;
			}
				// hot-track node image
            else if(m_hotTrackedNode != null && t == (LauncherTreeNode)m_hotTrackedNode && t.HotTrackedImage != null)
			{
				background = t.HotTrackedImage;
			}

			// do the node painting (background image)
			Rectangle layout = new Rectangle(leftBkgNdWidth, t.Bounds.Y, Width - leftBkgNdWidth - indentPadding, t.Bounds.Height);
			g.DrawImage(background, layout);
			
			// space for the node's icon
			int ph = Indent; 

			// check if there are any images, and if this tree node has an image
			int imageIndex = -1;
			if (t.IsSelected)
			{
				// selected image?
				if (t.SelectedImageIndex >= 0)
				{
					imageIndex = t.SelectedImageIndex;
				}
				else
				{
					imageIndex = t.ImageIndex;
				}
			}
			else
			{
				// standard image
				imageIndex = t.ImageIndex;
			}

			// paint the icon
			if (ImageList != null && imageIndex >= 0)
			{
				Image bmp = ImageList.Images[imageIndex];
				int hx = Indent;
				// When the icon is at least as wide as the indent, the text is pushed past the
				// icon plus the indent. Example: Indent 16 with a 20 px icon draws it at x 8, and
				// the text starts at 36.
				if (Indent <= bmp.Width)
				{
					ph = bmp.Width + Indent;
					hx = Indent / 2;
				}
				else
				{
					hx = (Indent - bmp.Width) / 2;
				}
				// get the correct place to draw it
				int voffset = (t.Bounds.Height - bmp.Height) / 2;
				
				Rectangle iconLayout = new Rectangle(leftBkgNdWidth + hx, t.Bounds.Y + voffset, bmp.Width, bmp.Height);
				g.DrawImage(bmp, iconLayout);

        //Add down arrow button                
                if (t.IsSelected)
                {
                    Image downArrowImage = null;
                    if (TALNOVIO.Launcher.Properties.Resources.down_arrow_copy != null)
                    {
                         downArrowImage = TALNOVIO.Launcher.Properties.Resources.down_arrow_copy; 
                    }
                   
           
                    if( downArrowImage != null)
                    {
                        voffset = (t.Bounds.Height - downArrowImage.Height) / 2;

                        // Places the arrow half its width in from the right edge. Example: width
                        // 200 with a 10 px arrow gives x 185. OnMouseDown uses the same formula
                        // for its hit test.
                        int hImageStart = this.Width - (int)(1.5 * downArrowImage.Width);
                        Rectangle DownArrowVerticalStart = new Rectangle(hImageStart, t.Bounds.Y + voffset, downArrowImage.Width, downArrowImage.Height);

                        //Gather width and height of the down arrow button
                        m_optionsMenuBtnImageWidth = downArrowImage.Width;
                        m_optionsMenuBtnImageHeight = downArrowImage.Height;
                        
                        g.DrawImage(downArrowImage, DownArrowVerticalStart);
                    }
                }

		   }
		   else
		   {
				ph += t.NoIconPadding;
		   }

			// set start position of text
			layout.X += ph;
			
			// get right font
			Font f = null;
            if (t.NodeFont != null)
            {
                f = t.NodeFont;
            }
            else
            {
                // Used as a fallback and created on each paint without being disposed.
                f = new System.Drawing.Font("Verdana", 6, FontStyle.Bold, GraphicsUnit.Pixel);                
            }

            SolidBrush brush = null;
			// get the right brush
			if (t.IsSelected)
			{	
				// selected brush
				brush = m_hightlightBrush;
			}
            else if (m_hotTrackedNode != null && t == (LauncherTreeNode)m_hotTrackedNode)
			{
				// hot-tracking brush
				brush = m_hotTrackBrush;
			}
			else
			{
				// default brush
				brush = m_dimBrush;
			}
			// Root rows always use the dim brush, overriding the selection and hover colours.
			if (treeDepth == 0)
			{
				brush = m_dimBrush;
			}

			// adjust the text to be in the middle of the bar, this is due to the signature text being bigger
            layout.Y = layout.Y + ((int)(t.Bounds.Height - f.GetHeight()) / 2) + 1;			
			// paint tree node text
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.DrawString(t.Text, f, brush, layout);			
		}

		protected void RepaintBackBuffer()
		{					
			if (Nodes.Count > 0)
			{						
				// Walks the visible nodes in order from the first root node, painting each into
				// the back buffer; the last node is painted after the loop.
				LauncherTreeNode t = (LauncherTreeNode)Nodes[0];
				// paint back-bufferw
				while (t.NextVisibleNode != null)
				{
					PaintNode(t, m_backBufferDC);
					t = (LauncherTreeNode)t.NextVisibleNode;
				}
				PaintNode(t, m_backBufferDC);

                // Need to clear anything below last node
                if (BackgroundImage != null)
                {
					// The back buffer is only repainted under the last node when a background
					// image exists.
					Rectangle bounds = new Rectangle(0, t.Bounds.Y + t.Bounds.Height, Width, this.Height - (t.Bounds.Y + t.Bounds.Height));
					m_backBufferDC.DrawImage(BackgroundImage, bounds, bounds, GraphicsUnit.Pixel);
                }
			}
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			// Root nodes act as headers and cannot be selected.
			if(e.Node != null && e.Node.Parent == null)
			{
				e.Cancel = true;
			}
			base.OnBeforeSelect (e);
		}

		// do not allow to collapse root nodes
		protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
		{
			e.Cancel = true;
			base.OnBeforeCollapse (e);
		}

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand (e);
			Form parent = this.FindForm();
			
			// Mouse and expand handling run only while the owning form is active, so an inactive
			// window ignores hover and clicks.
			if(parent != null && Form.ActiveForm == parent)
			{
				this.Invalidate();
			}
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse (e);
			Form parent = this.FindForm();
			
			if(parent != null && Form.ActiveForm == parent)
			{
				this.Invalidate();
			}
		}

        // for handling hot-tracks
        protected override void OnMouseMove(MouseEventArgs e)
        {	
			Form parent = this.FindForm();			
			if(parent != null && Form.ActiveForm == parent)
			{
				base.OnMouseMove (e);

				TreeNode newNode = GetNodeAt(e.X, e.Y);
				if (m_hotTrackedNode != newNode)
				{
					m_hotTrackedNode = newNode;
					Invalidate();
				}
			}

        }

        protected override void OnMouseLeave(EventArgs e)
        {        
			base.OnMouseLeave (e);
			Form parent = this.FindForm();			
			if(parent != null && Form.ActiveForm == parent)
			{
				m_hotTrackedNode = null;
				this.Invalidate();
			}

        }

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			Form parent = this.FindForm();			
			if(parent != null && Form.ActiveForm == parent)
			{
				base.OnNodeMouseClick (e);
			}			
		}

		protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
		{
			Form parent = this.FindForm();
			if(parent != null && Form.ActiveForm == parent)
			{
				base.OnNodeMouseDoubleClick (e);
			}
			
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{						
			// Need these to paint selected node and open its context menu.
			base.OnMouseDown(e);
			Form parent = this.FindForm();
			if(parent != null && Form.ActiveForm == parent)
			{
				TreeNode selectedNode = GetNodeAt(e.X, e.Y);
				// Right click on non-root node only
				if (selectedNode != null && selectedNode.Parent != null)
				{
                    ItemView treeViewItem = selectedNode as ItemView;
					// Right click 
                    if (treeViewItem != null)
                    {
						if (e.Button == MouseButtons.Right && onNodeRightClicked != null)
						{
							onNodeRightClicked(this, new NodeRightClickedEventArgs(treeViewItem.GameItem.ID));
						}

                        if (e.Button == MouseButtons.Left)
                        {
                            // Make sure we've counted one time left-click before context menu operation
                            if (!treeViewItem.LeftClickedOnForFirstTime)
                            {
                                treeViewItem.LeftClickedOnForFirstTime = true;
                            }
                            else
                            {
                                // A second left click resets the flag, then opens the menu only if
                                // the click lands on the arrow area.
                                treeViewItem.LeftClickedOnForFirstTime = false;

                                //Set x & y of Option Menu Button Image
                                int startXCordinate = this.Width - (int)(1.5 * OptionsMenuIconWidth);
                                int endXCordinate = startXCordinate + OptionsMenuIconWidth;
                                int startYCordinate = treeViewItem.Bounds.Y + (int)(0.5 * treeViewItem.Bounds.Height) - (int)(0.5 * OptionsMenuIconHeight);
                                int endYCordinate = startYCordinate + OptionsMenuIconHeight;

                                //Determine whether left click is on the options menu button or not
                                if (e.X >= startXCordinate && e.X <= endXCordinate && e.Y >= startYCordinate && e.Y <= endYCordinate)
                                {
                                    // The menu opens at the centre of the arrow. Example: x range
                                    // 185 to 195 gives 190.
                                    int xPosition = endXCordinate - (int)((endXCordinate - startXCordinate) * 0.5);
                                    int yPosition = endYCordinate - (int)((endYCordinate - startYCordinate) * 0.5);

                                    treeViewItem.ContextMenu.Show(this, new Point(xPosition, yPosition));
                                }
                                
                            }
                        }
                    }
                    
                    Rectangle selectedItemBound = selectedNode.Bounds;
					// Widened so that a click anywhere to the right of the node text on the same
					// row selects it.
					selectedItemBound.Inflate(this.Width - selectedItemBound.X, 0);

					if (selectedItemBound.Contains(e.X, e.Y))
					{
						if(SelectedNode != null && SelectedNode != selectedNode)
						{
							ItemView previousSelectedNode = SelectedNode as ItemView;
							if (previousSelectedNode != null)
							{
								// Changing the selection resets the old node's click count, so its
								// next selection needs two clicks again.
								previousSelectedNode.LeftClickedOnForFirstTime = false;
							}
						}

						SelectedNode = selectedNode;
					}
				}				
				Invalidate();
			}
      }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {		
        base.OnMouseDoubleClick(e);
			Form parent = this.FindForm();			
			if(parent != null && Form.ActiveForm == parent)
			{			
        TreeNode t = GetNodeAt(e.X, e.Y);

        if (t != null)
        {
        Rectangle b = t.Bounds;
        // The height is set to Bounds.Y rather than Bounds.Height, so the hit area depends on the
        // row's vertical position.
        b = new Rectangle(b.X + (t.Bounds.Width), t.Bounds.Y, this.Width - t.Bounds.X, t.Bounds.Y);

        // double clicking on bar makes it collapse
        // double clicking on the line to the right of the item makes it collapse as well
        if (b.Contains(e.X, e.Y))
        {                    
              if (t.IsExpanded)
              {
                  t.Collapse();
              }
              else
              {
                  t.Expand();
              }
        }
        }
        Invalidate();
	}          
    }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Every paint redraws all visible nodes into the back buffer and then copies it to the
            // screen.
            RepaintBackBuffer();

            e.Graphics.DrawImage(m_backBuffer, 0, 0);
        }
	}
}
