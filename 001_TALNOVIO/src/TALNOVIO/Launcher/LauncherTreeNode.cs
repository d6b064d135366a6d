using System.Drawing;
using System.Windows.Forms;

using TALNOVIO.Launcher.SmartParts;

namespace TALNOVIO.Launcher
{
	/// <summary>
	/// Summary description for LauncherTreeNode.
	/// </summary>
	public class LauncherTreeNode : TreeNode
	{
        private Image m_standardImage;
        private Image m_selectedImage;
        private Image m_hotTrackedImage;
        /// <summary>
        /// Extra left offset added before the text when the node draws no icon.
        /// </summary>
        private int m_noIconPadding;
       
		// flag for keeping left mouse click count on the ItemView Node
		private bool m_LeftClickedOnForFirstTime;

        public LauncherTreeNode()
        {
            m_LeftClickedOnForFirstTime = false;
        }

		public Image StandardImage
		{
			get { return m_standardImage; }
			set { m_standardImage = value; }
		}

		public Image SelectedImage
		{
			get { return m_selectedImage; }
			set { m_selectedImage = value; }
		}

		public Image HotTrackedImage
		{
			get { return m_hotTrackedImage; }
			set { m_hotTrackedImage = value; }
		}

		public int NoIconPadding
		{
			get { return m_noIconPadding; }
			set { m_noIconPadding = value; }
		}

		// This flag is used to check for right mouse click on selected node.
		public bool LeftClickedOnForFirstTime
		{
			get { return m_LeftClickedOnForFirstTime; }
			set { m_LeftClickedOnForFirstTime = value; }
		}
    }

}
