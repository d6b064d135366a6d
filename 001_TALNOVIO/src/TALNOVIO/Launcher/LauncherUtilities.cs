/*
 * Clips a control to a rectangle whose bottom-right corner is rounded, tracing the outline
 * clockwise from the top-left corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TALNOVIO.Launcher
{
    class LauncherUtilities
    {
        public static void RoundBottomRightRegion(Control control, int diam)
        {
            GraphicsPath graph = new GraphicsPath();

            graph.AddLine(new Point(0, 0), new Point(control.Width, 0));
            graph.AddLine(new Point(control.Width, 0), new Point(control.Width, control.Height - diam));
            // The arc's box is diam square, so its radius is diam/2; with a 100x40 control and
            // diam 10 it runs from (100,35) to (95,40).
            graph.AddArc(control.Width - diam, control.Height - diam, diam, diam, 0, 90);
            graph.AddLine(new Point(control.Width - diam, control.Height), new Point(0, control.Height));
            graph.AddLine(new Point(0, control.Height), new Point(0, 0));
            graph.CloseFigure();

            control.Region = new Region(graph);
        }
    }
}
