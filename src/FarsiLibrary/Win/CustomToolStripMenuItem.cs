/*
 * Paints a menu item for right-to-left menus, replacing the default rendering with a filled
 * background, white right-to-left text and, for nested items that have submenus, a black pointer
 * triangle. OnPaint picks among four cases: selected, a leaf item that is not selected, a parent
 * whose dropdown is open, and a closed parent. The DropDownIsOpened flag carries state from the
 * dropdown open and close overrides into painting. When the dropdown opens, a handler is attached
 * that draws a raised border around the dropdown surface.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace FarsiLibrary.Win {
    public class CustomToolStripMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The container is disposed only on an explicit dispose, but the base class is always
        /// called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        public CustomToolStripMenuItem() {
            this.InitializeComponent();
            this.DropDownIsOpened = false;
            this.AutoSize = true;
        }

        /// <summary>
        /// Sets the same defaults as the parameterless constructor, then replaces the default
        /// colours with the given ones.
        /// </summary>
        public CustomToolStripMenuItem(string text, Color NormalColor, Color MouseMoveColor) {
            this.InitializeComponent();
            this.DropDownIsOpened = false;
            this.AutoSize = true;
            this.Text = text;
            this.NormalColor = NormalColor;
            this.MouseMoveColor = MouseMoveColor;
        }

        public System.Drawing.Color MouseMoveColor {
            get { return this.mMouseMoveColor; }
            set { this.mMouseMoveColor = value; }
        }
        public System.Drawing.Color NormalColor {
            get { return this.mNormalColor; }
            set { this.mNormalColor = value; }
        }

        /// <summary>
        /// Pixel offsets used only when the parent's exact type is MenuStrip. The fill grows 4 px
        /// in height and moves up 2 px, so it reaches 2 px past the clip rectangle at the top and
        /// at the bottom.
        /// </summary>
        private int nMainItemHieghtOffset = 4;
        private int nMainItemYOffset = 2;
        private int nMainItemTextYOffset = 4;
        /// <summary>
        /// Pixel offsets for text inside dropdowns and for top-level leaf items: the text rectangle
        /// moves 25 px left and 2 px down.
        /// </summary>
        private int nItemTextXOffset = 25;
        private int nItemTextYOffset = 2;
        /// <summary>
        /// Hover and open-dropdown fill; the field below is the normal fill. Both can be replaced
        /// through the properties or the three-argument constructor.
        /// </summary>
        private System.Drawing.Color mMouseMoveColor = System.Drawing.Color.FromArgb(139, 77, 3);
        private System.Drawing.Color mNormalColor = System.Drawing.Color.FromArgb(102, 49, 0);

        /// <summary>
        /// Base painting is never called, so every branch draws the whole item itself. Each branch
        /// builds its layout from e.ClipRectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {

            Rectangle bounds = e.ClipRectangle;
            if (this.Selected) {
                // The type check is an exact match, so a class derived from MenuStrip counts as a
                // dropdown parent.
                if (this.HasDropDownItems && this.Parent.GetType() == typeof(MenuStrip)) {
                    bounds.Height += nMainItemHieghtOffset;
                    bounds.Y -= nMainItemYOffset;
                }
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.MouseMoveColor)) {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                if (this.HasDropDownItems && this.Parent.GetType() == typeof(MenuStrip)) {
                    bounds.Y += nMainItemTextYOffset;
                    // Moves X left by half the unused width. For example, with Width 80 and
                    // measured text width 40, X moves left by 20.
                    bounds.X = (bounds.X - (int)((this.Width - e.Graphics.MeasureString(this.Text, this.Font).Width) / 2f));
                } else {
                    bounds.X -= nItemTextXOffset;
                    bounds.Y += nItemTextYOffset;
                }
                // Draws a triangle pointing left, with its tip at x 8 and its base at x 15. For a
                // clip height of 22, the points are (8,11), (15,3) and (15,19).
                if (this.HasDropDownItems && this.Parent.GetType() != typeof(MenuStrip)) {
                    Point[] pnts = new Point[3];
                    pnts[0] = new Point(8, e.ClipRectangle.Height / 2);
                    pnts[1] = new Point(15, 3);
                    pnts[2] = new Point(15, e.ClipRectangle.Height - 3);
                    e.Graphics.FillPolygon(Brushes.Black, pnts);
                }
                using (StringFormat format = new StringFormat(StringFormatFlags.DirectionRightToLeft)) {
                    e.Graphics.DrawString(this.Text, this.Font, Brushes.White, bounds, format);
                }
            }else if (!this.HasDropDownItems) {
                bounds = e.ClipRectangle;
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.NormalColor)) {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                bounds.X -= nItemTextXOffset;
                bounds.Y += nItemTextYOffset;
                using (StringFormat format = new StringFormat(StringFormatFlags.DirectionRightToLeft)) {
                    e.Graphics.DrawString(this.Text, this.Font, Brushes.White, bounds, format);
                }
            }else if (this.DropDownIsOpened) {
                bounds = e.ClipRectangle;
                if (this.Parent.GetType() == typeof(MenuStrip)) {
                    bounds.Height += nMainItemHieghtOffset;
                    bounds.Y -= nMainItemYOffset;
                }
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.MouseMoveColor)) {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                if (this.Parent.GetType() == typeof(MenuStrip)) {
                    bounds.Y += nMainItemTextYOffset;
                    bounds.X = (bounds.X - (int)((this.Width - e.Graphics.MeasureString(this.Text, this.Font).Width) / 2f));
                } else {
                    bounds.X -= nItemTextXOffset;
                    bounds.Y += nItemTextYOffset;
                }
                if (this.HasDropDownItems && this.Parent.GetType() != typeof(MenuStrip)) {
                    Point[] pnts = new Point[3];
                    pnts[0] = new Point(8, e.ClipRectangle.Height / 2);
                    pnts[1] = new Point(15, 3);
                    pnts[2] = new Point(15, e.ClipRectangle.Height - 3);
                    e.Graphics.FillPolygon(Brushes.Black, pnts);
                }
                using (StringFormat format = new StringFormat(StringFormatFlags.DirectionRightToLeft)) {
                    e.Graphics.DrawString(this.Text, this.Font, Brushes.White, bounds, format);
                }
            }else {
                bounds = e.ClipRectangle;
                if (this.Parent.GetType() == typeof(MenuStrip)) {
                    bounds.Height += nMainItemHieghtOffset;
                    bounds.Y -= nMainItemYOffset;
                }
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.NormalColor)) {
                    e.Graphics.FillRectangle(brush, bounds);
                }
                if (this.Parent.GetType() == typeof(MenuStrip)) {
                    bounds.Y += nMainItemTextYOffset;
                    bounds.X = (bounds.X - (int)((this.Width - e.Graphics.MeasureString(this.Text, this.Font).Width) / 2f));
                } else {
                    bounds.X -= nItemTextXOffset;
                    bounds.Y += nItemTextYOffset;
                }
                if (this.HasDropDownItems && this.Parent.GetType() != typeof(MenuStrip)) {
                    Point[] pnts = new Point[3];
                    pnts[0] = new Point(8, e.ClipRectangle.Height / 2);
                    pnts[1] = new Point(15, 3);
                    pnts[2] = new Point(15, e.ClipRectangle.Height - 3);
                    e.Graphics.FillPolygon(Brushes.Black, pnts);
                }
                using (StringFormat format = new StringFormat(StringFormatFlags.DirectionRightToLeft)) {
                    e.Graphics.DrawString(this.Text, this.Font, Brushes.White, bounds, format);
                }
            }
        }

        /// <summary>
        /// Set by OnDropDownOpened and cleared by OnDropDownClosed; read only by OnPaint.
        /// </summary>
        private bool DropDownIsOpened;

        protected override void OnDropDownOpened(EventArgs e) {
            base.OnDropDownOpened(e);
            this.DropDownIsOpened = true;
            // Removing the handler before adding it keeps exactly one subscription, however many
            // times the dropdown opens.
            this.DropDown.Paint -= DropDown_Paint;
            this.DropDown.Paint += DropDown_Paint;
        }

        void DropDown_Paint(object sender, PaintEventArgs e) {
            // Uses a fixed colour equal to the default normal colour, so changing NormalColor does
            // not change it.
            ControlPaint.DrawBorder(e.Graphics, ((Control)sender).ClientRectangle, Color.FromArgb(102, 49, 0),
            ButtonBorderStyle.Outset);
        }

        protected override void OnDropDownClosed(EventArgs e) {
            base.OnDropDownClosed(e);
            // Clearing the flag sends the next repaint to the closed-parent branch, unless the
            // item is selected.
            this.DropDownIsOpened = false;
        }
    }
}
