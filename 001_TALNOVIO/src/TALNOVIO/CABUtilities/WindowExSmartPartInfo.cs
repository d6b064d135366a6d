using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace TALNOVIO.CABUtilities
{
    /// <summary>
    /// How WindowWorkspaceEx shows a smart part: the window's caption, icon, caption buttons,
    /// border and position, its default buttons, and whether it is shown modally. The defaults are
    /// those of a new Form.
    /// </summary>
    public class WindowExSmartPartInfo : SmartPartInfo
    {
        private Icon m_icon;
        private bool m_maximizeBox = true;
        private bool m_minimizeBox = true;
        private bool m_controlBox = true;
        private bool m_modal;
        private FormBorderStyle m_borderStyle = FormBorderStyle.Sizable;
        private FormStartPosition m_startPosition = FormStartPosition.WindowsDefaultLocation;
        private IButtonControl m_acceptButton;
        private IButtonControl m_cancelButton;

        public Icon Icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }

        public bool MaximizeBox
        {
            get { return m_maximizeBox; }
            set { m_maximizeBox = value; }
        }

        public bool MinimizeBox
        {
            get { return m_minimizeBox; }
            set { m_minimizeBox = value; }
        }

        public bool ControlBox
        {
            get { return m_controlBox; }
            set { m_controlBox = value; }
        }

        /// <summary>
        /// A modal smart part is shown with ShowDialog over the workspace's owner, and Show
        /// returns when its window closes.
        /// </summary>
        public bool Modal
        {
            get { return m_modal; }
            set { m_modal = value; }
        }

        public FormBorderStyle BorderStyle
        {
            get { return m_borderStyle; }
            set { m_borderStyle = value; }
        }

        public FormStartPosition StartPosition
        {
            get { return m_startPosition; }
            set { m_startPosition = value; }
        }

        public IButtonControl AcceptButton
        {
            get { return m_acceptButton; }
            set { m_acceptButton = value; }
        }

        public IButtonControl CancelButton
        {
            get { return m_cancelButton; }
            set { m_cancelButton = value; }
        }
    }
}
