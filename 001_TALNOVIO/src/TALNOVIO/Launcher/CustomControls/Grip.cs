using System.Drawing;
using System.Windows.Forms;

namespace LauncherApp.Controls
{
    /// <summary>
    /// A transparent surface laid over a borderless form; dragging it with the left mouse button
    /// moves the whole form.
    /// </summary>
    public class Grip : Control
    {
        private bool m_dragging;
        private Point m_mouseDownLocation;

        public Grip()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                m_dragging = true;
                m_mouseDownLocation = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Form form = FindForm();
            if (m_dragging && form != null)
            {
                // The form follows the mouse by the distance it moved from where it was pressed.
                form.Location = new Point(form.Left + e.X - m_mouseDownLocation.X, form.Top + e.Y - m_mouseDownLocation.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_dragging = false;
        }
    }
}
