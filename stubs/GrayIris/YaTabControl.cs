// Stand-in for the GrayIris tab-control library (outside code that no package registry serves):
// only the members the launcher calls, written from its callers. A plain tab control: a strip of
// tabs, one per YaTabPage child, drawn by the TabDrawer; the page of the selected tab fills the
// rest.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GrayIris.Utilities.UI.Controls
{
	public class YaTabControl : Control
	{
		public enum TabAlignment
		{
			Center,
		}

		private int selectedIndex = -1;
		private Color activeColor = SystemColors.Control;
		private Color inactiveColor = SystemColors.Control;
		private Color borderColor = SystemColors.ControlDark;
		private bool boldSelected;
		private int imageIndex = -1;
		private ImageList imageList;
		private YaScrollButtonStyle scrollButtonStyle;
		private TabAlignment tabAlign;
		private DockStyle tabDock = DockStyle.Top;
		private YaTabDrawerBase tabDrawer;
		private Font tabFont;

		public YaTabControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		public Color ActiveColor
		{
			get { return activeColor; }
			set { activeColor = value; Invalidate(); }
		}

		public Color InactiveColor
		{
			get { return inactiveColor; }
			set { inactiveColor = value; Invalidate(); }
		}

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; Invalidate(); }
		}

		public bool BoldSelected
		{
			get { return boldSelected; }
			set { boldSelected = value; Invalidate(); }
		}

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; }
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		public YaScrollButtonStyle ScrollButtonStyle
		{
			get { return scrollButtonStyle; }
			set { scrollButtonStyle = value; }
		}

		/// <summary>
		/// The tabs are centred along the strip.
		/// </summary>
		public TabAlignment TabAlign
		{
			get { return tabAlign; }
			set { tabAlign = value; Invalidate(); }
		}

		/// <summary>
		/// The side the tab strip is on: Bottom puts it below the pages, anything else above.
		/// </summary>
		public DockStyle TabDock
		{
			get { return tabDock; }
			set { tabDock = value; PerformLayout(); Invalidate(); }
		}

		public YaTabDrawerBase TabDrawer
		{
			get { return tabDrawer; }
			set { tabDrawer = value; Invalidate(); }
		}

		public Font TabFont
		{
			get { return tabFont ?? Font; }
			set { tabFont = value; PerformLayout(); Invalidate(); }
		}

		public int SelectedIndex
		{
			get { return selectedIndex < Pages.Count ? selectedIndex : Pages.Count - 1; }
			set { selectedIndex = value; UpdatePages(); }
		}

		public YaTabPage SelectedTab
		{
			get
			{
				int index = SelectedIndex;
				return index >= 0 ? Pages[index] : null;
			}
			set { SelectedIndex = Pages.IndexOf(value); }
		}

		private List<YaTabPage> Pages
		{
			get
			{
				List<YaTabPage> pages = new List<YaTabPage>();
				foreach (Control control in Controls)
				{
					YaTabPage page = control as YaTabPage;
					if (page != null)
					{
						pages.Add(page);
					}
				}
				return pages;
			}
		}

		private int StripHeight
		{
			get { return TabFont.Height + 10; }
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (selectedIndex < 0)
			{
				selectedIndex = 0;
			}
			UpdatePages();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			UpdatePages();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			int strip = StripHeight;
			Rectangle area = tabDock == DockStyle.Bottom
				? new Rectangle(0, 0, Width, Math.Max(0, Height - strip))
				: new Rectangle(0, strip, Width, Math.Max(0, Height - strip));
			foreach (YaTabPage page in Pages)
			{
				page.Bounds = area;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			List<YaTabPage> pages = Pages;
			List<Rectangle> tabs = TabBounds(e.Graphics, pages);
			int selected = SelectedIndex;
			for (int i = 0; i < pages.Count; i++)
			{
				bool active = i == selected;
				Font font = active && boldSelected ? new Font(TabFont, FontStyle.Bold) : TabFont;
				Color back = active ? activeColor : inactiveColor;
				if (tabDrawer != null)
				{
					tabDrawer.DrawTab(e.Graphics, tabs[i], pages[i].Text, font, ForeColor, back, active);
				}
				else
				{
					TextRenderer.DrawText(e.Graphics, pages[i].Text, font, tabs[i], ForeColor, back,
						TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				}
				if (font != TabFont)
				{
					font.Dispose();
				}
			}
			if (borderColor.A > 0)
			{
				int y = tabDock == DockStyle.Bottom ? Height - StripHeight : StripHeight - 1;
				using (Pen pen = new Pen(borderColor))
				{
					e.Graphics.DrawLine(pen, 0, y, Width, y);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			using (Graphics graphics = CreateGraphics())
			{
				List<Rectangle> tabs = TabBounds(graphics, Pages);
				for (int i = 0; i < tabs.Count; i++)
				{
					if (tabs[i].Contains(e.Location))
					{
						SelectedIndex = i;
						return;
					}
				}
			}
		}

		internal void PageTextChanged()
		{
			Invalidate();
		}

		private List<Rectangle> TabBounds(Graphics graphics, List<YaTabPage> pages)
		{
			List<Rectangle> tabs = new List<Rectangle>();
			int strip = StripHeight;
			int top = tabDock == DockStyle.Bottom ? Height - strip : 0;
			int total = 0;
			List<int> widths = new List<int>();
			using (Font bold = new Font(TabFont, FontStyle.Bold))
			{
				foreach (YaTabPage page in pages)
				{
					int width = TextRenderer.MeasureText(graphics, page.Text, boldSelected ? bold : TabFont).Width + 20;
					widths.Add(width);
					total += width;
				}
			}
			int left = Math.Max(0, (Width - total) / 2);
			foreach (int width in widths)
			{
				tabs.Add(new Rectangle(left, top, width, strip));
				left += width;
			}
			return tabs;
		}

		private void UpdatePages()
		{
			List<YaTabPage> pages = Pages;
			int selected = SelectedIndex;
			for (int i = 0; i < pages.Count; i++)
			{
				pages[i].Visible = i == selected;
			}
			PerformLayout();
			Invalidate();
		}
	}

	/// <summary>
	/// A page of a YaTabControl; its Text is the tab's caption.
	/// </summary>
	public class YaTabPage : Panel
	{
		private int imageIndex = -1;

		public int ImageIndex
		{
			get { return imageIndex; }
			set { imageIndex = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			YaTabControl owner = Parent as YaTabControl;
			if (owner != null)
			{
				owner.PageTextChanged();
			}
		}
	}

	public enum YaScrollButtonStyle
	{
		Never,
	}

	/// <summary>
	/// Draws one tab of a YaTabControl.
	/// </summary>
	public abstract class YaTabDrawerBase
	{
		public abstract void DrawTab(Graphics graphics, Rectangle bounds, string text, Font font, Color foreColor, Color backColor, bool active);
	}

	/// <summary>
	/// Flat tabs: the tab's colour, its caption centred, and a line under the active one.
	/// </summary>
	public class LauncherTabDrawer : YaTabDrawerBase
	{
		public override void DrawTab(Graphics graphics, Rectangle bounds, string text, Font font, Color foreColor, Color backColor, bool active)
		{
			if (backColor.A > 0)
			{
				using (Brush brush = new SolidBrush(backColor))
				{
					graphics.FillRectangle(brush, bounds);
				}
			}
			TextRenderer.DrawText(graphics, text, font, bounds, foreColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			if (active)
			{
				using (Pen pen = new Pen(foreColor, 2))
				{
					graphics.DrawLine(pen, bounds.Left + 4, bounds.Bottom - 2, bounds.Right - 4, bounds.Bottom - 2);
				}
			}
		}
	}
}
