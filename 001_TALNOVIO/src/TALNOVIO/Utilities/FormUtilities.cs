using System;
using System.Windows.Forms;
using System.Drawing;
using TALNOVIO.Utilities;

namespace TALNOVIO.Utilities
{
	public static class FormUtilities
	{
		public static Point GetCenter(Form form)
		{
			Point location = form.Location;
			// Uses the current location and size. The result is in screen coordinates for a
			// top-level form.
			return new Point(location.X + form.Width / 2, form.Location.Y + form.Height / 2);
		}

		public static void BringToFrontForcefully(Form form)
		{
			// Briefly making the form TopMost raises it over other windows before the foreground
			// request. Resetting it leaves the form in the normal z-order.
			form.TopMost = true;
			Win32.SetForegroundWindow(form.Handle);
			form.TopMost = false;
		}

		/// <summary>
		/// The first "[...]" pair becomes the link. For example "Go [here] now" shows "Go here
		/// now", with a link at offset 3 and length 4. Later brackets stay as literal text.
		/// </summary>
		public static void FormatLinkLabel(LinkLabel linkLabel, string textToAssign)
		{
			if (!string.IsNullOrEmpty(textToAssign))
			{
				// Parse our textToAssign...
				LinkLabel.Link myLink = null;
				// Search for '[' and ']' - do not search for the Link if you cannot find these....
				int lnk1 = textToAssign.IndexOf('[');
				if (lnk1 != -1)
				{
					int lnk2 = textToAssign.IndexOf(']', lnk1);
					if (lnk2 != -1)
					{
						// Remove the '[' and ']' from the text.
						textToAssign = textToAssign.Remove(lnk1, 1);
						// The '[' has already been removed, so the ']' now sits one position
						// earlier.
						textToAssign = textToAssign.Remove(lnk2 - 1, 1);
						// Set the LinkLabel.Link. NOTE. There is no' -1' on the third paramenter since we have removed that '[' character from the text.....
						myLink = new LinkLabel.Link(lnk1, (lnk2 - lnk1 - 1));
					}
				}
				linkLabel.Text = textToAssign;
				// Clearing the links after setting Text drops the default link that covers the
				// whole text, so text without brackets shows no link.
				linkLabel.Links.Clear();
				// If we actually have a link set.
				if (myLink != null)
				{
					linkLabel.Links.Add(myLink);
					return;
				}
			}
			else
			{
				linkLabel.Text = null;
			}
		}
	}
}
