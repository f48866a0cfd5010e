/*
 * Applies a dark palette to WinForms menus and controls. Recursive helpers walk tool-strip item
 * trees and set fore and back colors from ThemeColors. ApplyThemeToControl also installs
 * DarkMenuRenderer, whose DarkColorTable feeds the same palette into the professional renderer's
 * painting. All colors come from the mutable static ThemeColors fields, so changing them affects
 * later theme calls and, through the color table's getters, later repaints of menus already using
 * the renderer.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App.Connections
{
    public static class ThemeApplier
    {
        /// <summary>
        /// Colors the item, then recurses: nested drop-down items come back through this method, so
        /// submenus of any depth are covered, while leaf items such as separators only get their
        /// two colors.
        /// </summary>
        public static void ApplyThemeToDropDownItem(ToolStripDropDownItem item)
        {
            item.BackColor = ThemeColors.Background;
            item.ForeColor = ThemeColors.Foreground;
            foreach (ToolStripItem child in item.DropDownItems) {
                if (child is ToolStripDropDownItem dropDownItem) {
                    ApplyThemeToDropDownItem(dropDownItem);
                } else {
                    ApplyThemeToToolStripItem(child);
                }
            }
        }
        /// <summary>
        /// Unlike ApplyThemeToDropDownItem, this colors the drop-down surface rather than the
        /// item's own BackColor, which stays with whatever strip or renderer paints behind it.
        /// </summary>
        public static void ApplyThemeToMenuItem(ToolStripMenuItem item)
        {
            item.ForeColor = ThemeColors.Foreground;
            item.DropDown.BackColor = ThemeColors.Background;
            item.DropDown.ForeColor = ThemeColors.Foreground;
            foreach (ToolStripItem child in item.DropDownItems) {
                if (child is ToolStripDropDownItem dropDownItem) {
                    ApplyThemeToDropDownItem(dropDownItem);
                } else {
                    ApplyThemeToToolStripItem(child);
                }
            }
        }
        public static void ApplyThemeToToolStripItem(ToolStripItem item)
        {
            item.ForeColor = ThemeColors.Foreground;
            item.BackColor = ThemeColors.Background;
        }
        public static void ApplyThemeToMenu(Menu menu)
        {
            foreach (var item in menu.MenuItems) {
                ApplyThemeToMenuItem((ToolStripMenuItem)item);
            }
        }
        /// <summary>
        /// Every top-level item must be a ToolStripMenuItem; any other item type in Items makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public static void ApplyThemeToMenuStrip(MenuStrip menuStrip)
        {
            menuStrip.BackColor = ThemeColors.Background;
            menuStrip.ForeColor = ThemeColors.Foreground;
            foreach (var item in menuStrip.Items) {
                ApplyThemeToMenuItem((ToolStripMenuItem)item);
            }
        }
        public static void ApplyThemeToControl(Control control)
        {

            // Only a MenuStrip gets DarkMenuRenderer; other controls keep their renderer.
            if (control is MenuStrip) {
                var c = (MenuStrip)control;
                c.Renderer = new DarkMenuRenderer();
                c.BackColor = ThemeColors.Background;
                c.ForeColor = ThemeColors.Foreground;
                foreach (var item in c.Items) {
                    ApplyThemeToMenuItem((ToolStripMenuItem)item);
                }
            }


            // Checks only direct children, so a ListBox inside a panel or group box is unchanged
            // unless that container is passed in as well.
            foreach (var item in control.Controls) {
                if (item is ListBox) {
                    var c = (ListBox)item;
                    c.BackColor = ThemeColors.Background;
                    c.ForeColor = ThemeColors.Foreground;
                }
            }
        }



        public static class ThemeColors
        {
            public static Color Background = Color.Black;
            /// <summary>
            /// Each gray is named after its equal RGB channel value, so Gray85 is (85, 85, 85).
            /// </summary>
            public static Color Gray37 = Color.FromArgb(37, 37, 37);
            public static Color Gray54 = Color.FromArgb(54, 54, 54);
            public static Color Gray85 = Color.FromArgb(85, 85, 85);
            public static Color Gray112 = Color.FromArgb(112, 112, 112);
            public static Color Gray149 = Color.FromArgb(149, 149, 149);
            public static Color Gray172 = Color.FromArgb(172, 172, 172);
            public static Color Gray204 = Color.FromArgb(204, 204, 204);
            public static Color Gray225 = Color.FromArgb(225, 225, 225);
            public static Color Foreground = Color.White;
            public static Color Accent = Color.FromArgb(213, 231, 57);
        }

        private class DarkMenuRenderer : ToolStripProfessionalRenderer
        {
            public DarkMenuRenderer()
                : base(new DarkColorTable())
            { }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                // Unselected items are painted by the base renderer from DarkColorTable. A
                // selected item is instead filled with the background color and outlined.
                if (!e.Item.Selected) {
                    base.OnRenderMenuItemBackground(e);
                    return;
                }
                var bounds = new Rectangle(Point.Empty, e.Item.Size);
                using (var brush = new SolidBrush(ThemeColors.Background)) {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                // DrawRectangle covers width + 1 pixels, so the outline is moved in by one pixel
                // on the left and shortened to stay inside the item. For a 100×20 item it spans x
                // 1 to 99 and y 0 to 19.
                e.Graphics.DrawRectangle(Pens.Black, 1, 0, bounds.Width - 2, bounds.Height - 1);
            }

            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                // Forces submenu arrows to the foreground color before the base renderer draws
                // them, so they stay visible on the dark drop-down.
                e.ArrowColor = ThemeColors.Foreground;
                base.OnRenderArrow(e);
            }
        }

        /// <summary>
        /// Supplies ThemeColors to ToolStripProfessionalRenderer. Most gradients use equal begin
        /// and end colors, so those surfaces paint flat. The selection highlight and the start of
        /// the pressed gradient use Accent.
        /// </summary>
        private class DarkColorTable : ProfessionalColorTable
        {
            public override Color MenuBorder { get { return ThemeColors.Background; } }
            public override Color MenuStripGradientBegin { get { return ThemeColors.Gray85; } }
            public override Color MenuStripGradientEnd { get { return ThemeColors.Gray85; } }

            public override Color MenuItemSelected { get { return ThemeColors.Accent; } }
            public override Color MenuItemSelectedGradientBegin { get { return ThemeColors.Gray85; } }
            public override Color MenuItemSelectedGradientEnd { get { return ThemeColors.Gray85; } }
            public override Color MenuItemBorder { get { return ThemeColors.Background; } }

            public override Color MenuItemPressedGradientBegin { get { return ThemeColors.Accent; } }
            public override Color MenuItemPressedGradientMiddle { get { return ThemeColors.Gray85; } }
            public override Color MenuItemPressedGradientEnd { get { return ThemeColors.Gray85; } }

            public override Color ToolStripDropDownBackground { get { return ThemeColors.Background; } }
            public override Color ToolStripBorder { get { return ThemeColors.Background; } }
            public override Color ToolStripPanelGradientBegin { get { return ThemeColors.Background; } }
            public override Color ToolStripPanelGradientEnd { get { return ThemeColors.Background; } }

            public override Color ToolStripContentPanelGradientBegin { get { return ThemeColors.Background; } }
            public override Color ToolStripContentPanelGradientEnd { get { return ThemeColors.Background; } }

            public override Color ToolStripGradientBegin { get { return ThemeColors.Background; } }
            public override Color ToolStripGradientMiddle { get { return ThemeColors.Background; } }
            public override Color ToolStripGradientEnd { get { return ThemeColors.Background; } }
        }
    }
}
