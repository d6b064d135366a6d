using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.Notification
{
    /// <summary>
    /// Tells whether the window in the foreground covers its whole screen, as a game running full
    /// screen does. The desktop and the shell window never count.
    /// </summary>
    public static class FullScreenDetector
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        private static extern IntPtr GetShellWindow();

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        public static bool FullScreenAppDetected()
        {
            try
            {
                IntPtr foregroundWindow = GetForegroundWindow();
                if (foregroundWindow == IntPtr.Zero ||
                    foregroundWindow == GetDesktopWindow() ||
                    foregroundWindow == GetShellWindow())
                {
                    return false;
                }

                RECT rect;
                if (!GetWindowRect(foregroundWindow, out rect))
                {
                    return false;
                }

                System.Drawing.Rectangle screenBounds = Screen.FromHandle(foregroundWindow).Bounds;
                return rect.left <= screenBounds.Left && rect.top <= screenBounds.Top &&
                       rect.right >= screenBounds.Right && rect.bottom >= screenBounds.Bottom;
            }
            catch (DllNotFoundException)
            {
                // No Windows window manager to ask: nothing is taken to be full screen.
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
