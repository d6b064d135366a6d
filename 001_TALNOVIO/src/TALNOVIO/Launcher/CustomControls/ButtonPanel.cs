using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.CustomControls
{
    /// <summary>
    /// The panel that holds a dialog's buttons. UseBackground paints a vertical gradient that
    /// fades from a light tint down to BackColor; RoundCorner clips the panel to a rounded
    /// rectangle.
    /// </summary>
    public class ButtonPanel : Panel
    {
        private const int CornerRadius = 6;

        private bool m_roundCorner;
        private bool m_useBackground;

        public ButtonPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        [DefaultValue(false)]
        public bool RoundCorner
        {
            get { return m_roundCorner; }
            set
            {
                m_roundCorner = value;
                UpdateRegion();
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool UseBackground
        {
            get { return m_useBackground; }
            set
            {
                m_useBackground = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A background image set on the panel is drawn in place of the gradient.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!m_useBackground || BackgroundImage != null || ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                base.OnPaintBackground(e);
                return;
            }

            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ControlPaint.LightLight(BackColor), BackColor, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateRegion();
        }

        private void UpdateRegion()
        {
            if (!m_roundCorner || Width <= 2 * CornerRadius || Height <= 2 * CornerRadius)
            {
                Region = null;
                return;
            }

            int diameter = 2 * CornerRadius;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(0, 0, diameter, diameter, 180, 90);
            path.AddArc(Width - diameter, 0, diameter, diameter, 270, 90);
            path.AddArc(Width - diameter, Height - diameter, diameter, diameter, 0, 90);
            path.AddArc(0, Height - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            Region = new Region(path);
        }
    }
}
