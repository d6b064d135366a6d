/*
 * A ToolTip subclass whose only member is a constructor that passes straight to the base.
 */
using System.Windows.Forms;

namespace TALNOVIO.Launcher.CustomControls
{
    public class LauncherToolTip : ToolTip
    {
        public LauncherToolTip()
            : base()
        {
        }
    }
}
