// Stand-in for the Kobush custom-border form library (outside code that no package registry
// serves): only the members the launcher calls, written from its callers. A plain form that keeps
// the border style it is given; the renderer that paints the custom border is not rebuilt, so the
// window has the system's frame.
using System.Drawing;
using System.Windows.Forms;

namespace Kobush.Windows.Forms
{
	public class CustomBorderForm : Form
	{
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_CLOSE = 0xF060;

		private FormStyle formStyle = new FormStyle();
		private bool nonClientAreaDoubleBuffering;

		public FormStyle FormStyle
		{
			get { return formStyle; }
			set { formStyle = value; }
		}

		public bool NonClientAreaDoubleBuffering
		{
			get { return nonClientAreaDoubleBuffering; }
			set { nonClientAreaDoubleBuffering = value; }
		}

		/// <summary>
		/// Called when the frame's close button is pressed; closes the form.
		/// </summary>
		protected virtual void OnCloseButtonPressed()
		{
			Close();
		}

		/// <summary>
		/// The frame's close command goes to OnCloseButtonPressed instead of closing at once.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_SYSCOMMAND && (m.WParam.ToInt32() & 0xFFF0) == SC_CLOSE)
			{
				OnCloseButtonPressed();
				return;
			}
			base.WndProc(ref m);
		}
	}

	/// <summary>
	/// The look of the frame: its image, title, caption buttons and paddings.
	/// </summary>
	public class FormStyle
	{
		private readonly StateStyle normalState = new StateStyle();
		private readonly ButtonStyle closeButton = new ButtonStyle();
		private readonly ButtonStyle minimizeButton = new ButtonStyle();
		private Color titleColor;
		private Font titleFont;
		private Padding titlePadding;
		private Padding clientAreaPadding;
		private Padding iconPadding;

		public StateStyle NormalState
		{
			get { return normalState; }
		}

		public ButtonStyle CloseButton
		{
			get { return closeButton; }
		}

		public ButtonStyle MinimizeButton
		{
			get { return minimizeButton; }
		}

		public Color TitleColor
		{
			get { return titleColor; }
			set { titleColor = value; }
		}

		public Font TitleFont
		{
			get { return titleFont; }
			set { titleFont = value; }
		}

		public Padding TitlePadding
		{
			get { return titlePadding; }
			set { titlePadding = value; }
		}

		public Padding ClientAreaPadding
		{
			get { return clientAreaPadding; }
			set { clientAreaPadding = value; }
		}

		public Padding IconPadding
		{
			get { return iconPadding; }
			set { iconPadding = value; }
		}
	}

	/// <summary>
	/// The image of a frame or button in one state, and how it is fitted.
	/// </summary>
	public class StateStyle
	{
		private Image image;
		private ImageSizeMode sizeMode;
		private Padding stretchMargins;

		public Image Image
		{
			get { return image; }
			set { image = value; }
		}

		public ImageSizeMode SizeMode
		{
			get { return sizeMode; }
			set { sizeMode = value; }
		}

		public Padding StretchMargins
		{
			get { return stretchMargins; }
			set { stretchMargins = value; }
		}
	}

	/// <summary>
	/// A caption button: its size, margin and an image per state.
	/// </summary>
	public class ButtonStyle
	{
		private readonly StateStyle normalState = new StateStyle();
		private readonly StateStyle disabledState = new StateStyle();
		private readonly StateStyle activeState = new StateStyle();
		private readonly StateStyle hoverState = new StateStyle();
		private Size size;
		private Padding margin;

		public Size Size
		{
			get { return size; }
			set { size = value; }
		}

		public Padding Margin
		{
			get { return margin; }
			set { margin = value; }
		}

		public StateStyle NormalState
		{
			get { return normalState; }
		}

		public StateStyle DisabledState
		{
			get { return disabledState; }
		}

		public StateStyle ActiveState
		{
			get { return activeState; }
		}

		public StateStyle HoverState
		{
			get { return hoverState; }
		}
	}

	public enum ImageSizeMode
	{
		Stretched,
	}
}
