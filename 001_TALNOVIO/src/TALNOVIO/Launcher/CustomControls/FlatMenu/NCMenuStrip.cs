using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALNOVIO.Launcher.CustomControls.FlatMenu
{
    /// <summary>
    /// The launcher's menu bar: a MenuStrip drawn flat in the dark launcher colours, drop-downs
    /// included, so the white item text stays readable.
    /// </summary>
    public class NCMenuStrip : MenuStrip
    {
        public NCMenuStrip()
        {
            RenderMode = ToolStripRenderMode.Professional;
            Renderer = new ToolStripProfessionalRenderer(new FlatColorTable());
        }

        /// <summary>
        /// Mono places a strip's items only when the strip turns visible, which it never does on
        /// a form first shown minimized (the launcher's shell): the items are placed as the strip
        /// gets its window.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PerformLayout();
        }

        /// <summary>
        /// An item's drop-down is drawn by this strip's renderer too (Mono gives it its own white
        /// one, on which the white item text can't be seen).
        /// </summary>
        protected override void OnItemAdded(ToolStripItemEventArgs e)
        {
            base.OnItemAdded(e);
            ToolStripDropDownItem item = e.Item as ToolStripDropDownItem;
            if (item != null)
            {
                item.DropDown.Renderer = Renderer;
            }
        }

        /// <summary>
        /// Flat colours: no gradients, a dark grey body and a lighter grey for the item under the
        /// mouse.
        /// </summary>
        private class FlatColorTable : ProfessionalColorTable
        {
            private static readonly Color Body = Color.FromArgb(64, 64, 64);
            private static readonly Color Selected = Color.FromArgb(100, 100, 100);
            private static readonly Color Border = Color.FromArgb(140, 140, 140);

            public FlatColorTable()
            {
                UseSystemColors = false;
            }

            public override Color MenuStripGradientBegin { get { return Body; } }
            public override Color MenuStripGradientEnd { get { return Body; } }
            public override Color ToolStripDropDownBackground { get { return Body; } }
            public override Color ImageMarginGradientBegin { get { return Body; } }
            public override Color ImageMarginGradientMiddle { get { return Body; } }
            public override Color ImageMarginGradientEnd { get { return Body; } }
            public override Color MenuBorder { get { return Border; } }
            public override Color MenuItemBorder { get { return Border; } }
            public override Color MenuItemSelected { get { return Selected; } }
            public override Color MenuItemSelectedGradientBegin { get { return Selected; } }
            public override Color MenuItemSelectedGradientEnd { get { return Selected; } }
            public override Color MenuItemPressedGradientBegin { get { return Body; } }
            public override Color MenuItemPressedGradientMiddle { get { return Body; } }
            public override Color MenuItemPressedGradientEnd { get { return Body; } }
            public override Color SeparatorDark { get { return Border; } }
            public override Color SeparatorLight { get { return Body; } }
        }
    }
}
