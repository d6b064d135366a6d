/*
 * Gives launcher windows a custom-drawn border. The constructor builds a FormStyle with a
 * stretched border image, image-based close and minimize buttons and matching padding, then
 * assigns it to the form. The icon and border image depend on the configured launcher region.
 */
using System.Windows.Forms;
using Kobush.Windows.Forms;
using TALNOVIO.Launcher.Properties;
using TALNOVIO.Launcher.Settings;

namespace TALNOVIO.Launcher
{
	public class LauncherBorderForm : CustomBorderForm
	{
		public LauncherBorderForm()
		{
			this.FormStyle = this.CreateFormStyle();
		}

		private FormStyle CreateFormStyle()
		{
			FormStyle fs = new FormStyle();
			// Region settings and resource images are read only outside design mode. In the
			// designer, the style gets layout values but no images or icon.
			if (!base.DesignMode)
			{
				LauncherRegion region = LauncherConfigurationManager.LauncherSettings.Region;
				// Only the Japanese region differs. Every other region gets the default icon and
				// border, and ShowIcon is set only in that branch.
				if (region == LauncherRegion.JA)
				{
					base.Icon = Properties.Resources.LauncherIconJapan;
					fs.NormalState.Image = Properties.Resources.MainWindowBorderJapan;
				}
				else
				{
					base.ShowIcon = true;
					base.Icon = Properties.Resources.LauncherIcon;
					fs.NormalState.Image = Properties.Resources.MainWindowBorder;
				}
			}
			fs.NormalState.SizeMode = ImageSizeMode.Stretched;
			// The same 4/25/4/4 values are used below as ClientAreaPadding, so the client area
			// starts inside the border's stretch margins.
			fs.NormalState.StretchMargins = new System.Windows.Forms.Padding(4, 25, 4, 4);
			// Each button's size is taken from its normal-state image, so replacing that image
			// also resizes the button.
			fs.CloseButton.Size = Properties.Resources.NormalClose.Size;
			fs.CloseButton.Margin = new System.Windows.Forms.Padding(1, 5, 1, 0);
			fs.CloseButton.NormalState.Image = Properties.Resources.NormalClose;
			fs.CloseButton.DisabledState.Image = Properties.Resources.NormalClose;
			fs.CloseButton.ActiveState.Image = Properties.Resources.PushClose;
			fs.CloseButton.HoverState.Image = Properties.Resources.MouseClose;
			fs.MinimizeButton.Size = Properties.Resources.NormalMin.Size;
			fs.MinimizeButton.Margin = new System.Windows.Forms.Padding(1, 5, 1, 0);
			fs.MinimizeButton.NormalState.Image = Properties.Resources.NormalMin;
			fs.MinimizeButton.DisabledState.Image = Properties.Resources.NormalMin;
			fs.MinimizeButton.ActiveState.Image = Properties.Resources.PushMin;
			fs.MinimizeButton.HoverState.Image = Properties.Resources.MouseMin;
			fs.ClientAreaPadding = new System.Windows.Forms.Padding(4, 25, 4, 4);
			fs.IconPadding = new System.Windows.Forms.Padding(5, 5, 0, 0);
			base.NonClientAreaDoubleBuffering = true;
			base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			base.BackColor = System.Drawing.Color.Transparent;
			return fs;
		}
	}
}
