/*
 * Mirrors the overload set of MessageBox.Show but shows the launcher's own LauncherMessageBoxForm
 * modally. Each overload forwards to the five-argument version that takes an owner. Where an
 * argument is omitted, it fills in a null owner, the generic window caption from SR, the OK button
 * or no icon.
 */
using System.Windows.Forms;
using TALNOVIO.Launcher.Forms;
using TALNOVIO.Launcher.Resources;
using TALNOVIO.Utilities;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher
{
    /// <summary>
    /// Class that encapsulates a custom launcher MessageBox
    /// </summary>
    class LauncherMessageBox
    {
        public static DialogResult Show(string mainText)
        {
            return Show(null, mainText, SR.GenericWindowCaption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string mainText, string titleText)
        {
            return Show(null, mainText, titleText, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string mainText, string titleText, MessageBoxButtons buttons)
        {
            return Show(null, mainText, titleText, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string mainText, string titleText, 
                            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, mainText, titleText, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string mainText)
        {
            return Show(owner, mainText, SR.GenericWindowCaption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string mainText, string titleText)
        {
            return Show(owner, mainText, titleText, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string mainText, string titleText, MessageBoxButtons buttons)
        {
            return Show(owner, mainText, titleText, buttons, MessageBoxIcon.None);
        }

        /// <summary>
        /// Creates a new form on every call and blocks until it closes, returning the DialogResult
        /// it produced; a null owner is passed straight to ShowDialog.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string mainText, string titleText,
                                        MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            LauncherMessageBoxForm messageBox = new LauncherMessageBoxForm(mainText, titleText, buttons, icon);
            return messageBox.ShowDialog(owner);
        }
    }
}
