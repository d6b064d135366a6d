// Stand-in for the DotNetSkin skinned-controls library (outside code that no package registry
// serves): only the members the launcher calls, written from its callers. A plain button; the
// skin renderer is not rebuilt.
using System.Drawing;
using System.Windows.Forms;

namespace DotNetSkin.SkinControls
{
	public class SkinButton : Button
	{
		private Image skinImage;
		private Rectangle skinMargins;

		/// <summary>
		/// The image the skin renderer draws the button from; kept with the button.
		/// </summary>
		public Image SkinImage
		{
			get { return skinImage; }
		}

		/// <summary>
		/// The margins of the image that the renderer keeps unstretched.
		/// </summary>
		public Rectangle SkinMargins
		{
			get { return skinMargins; }
		}

		public void setButtonSkinImage(Image image)
		{
			skinImage = image;
		}

		public void setButtonSkinImage(Image image, Rectangle margins)
		{
			skinImage = image;
			skinMargins = margins;
		}
	}
}
