using System;
using System.Drawing;
using System.Windows.Forms;
using FarsiLibrary.Win;
using Xunit;

namespace FarsiLibrary.Tests
{
    /// <summary>
    /// Puts the items in a right-to-left MenuStrip on a shown Form, as a program does, and reads
    /// back pixels from DrawToBitmap. Under Mono an item's e.ClipRectangle is its owner's whole
    /// area, so every sample is taken in an item's own top-left part, which later items leave alone.
    /// </summary>
    public class CustomToolStripMenuItemTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly MenuStrip strip = new MenuStrip { RightToLeft = RightToLeft.Yes };

        private void Show(params ToolStripItem[] items)
        {
            this.strip.Items.AddRange(items);
            this.form.Controls.Add(this.strip);
            this.form.MainMenuStrip = this.strip;
            this.form.Show();
            Application.DoEvents();
        }

        private static Color PixelAt(Control control, int x, int y)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                return bitmap.GetPixel(x, y);
            }
        }

        private Color FillOf(ToolStripItem item)
        {
            Application.DoEvents();
            return PixelAt(item.Owner, item.Bounds.X + 3, item.Bounds.Y + item.Height / 2);
        }

        private static void AssertColor(Color expected, Color actual)
        {
            Assert.Equal(expected.ToArgb(), actual.ToArgb());
        }

        public void Dispose()
        {
            // A dropdown left open by a failed test would change how the next test's opens.
            foreach (ToolStripMenuItem item in this.strip.Items)
            {
                item.HideDropDown();
            }
            this.form.Dispose();
        }

        [Fact]
        public void FillsWithNormalColorWhenIdleAndMouseMoveColorWhenSelected()
        {
            CustomToolStripMenuItem plain = new CustomToolStripMenuItem { Text = "File" };
            CustomToolStripMenuItem coloured = new CustomToolStripMenuItem("Help", Color.Navy, Color.Teal);
            this.Show(plain, coloured);

            Assert.Equal("Help", coloured.Text);
            AssertColor(Color.FromArgb(102, 49, 0), this.FillOf(plain));
            AssertColor(Color.Navy, this.FillOf(coloured));
            plain.Select();
            AssertColor(Color.FromArgb(139, 77, 3), this.FillOf(plain));
            coloured.Select();
            AssertColor(Color.Teal, this.FillOf(coloured));
        }

        [Fact]
        public void OpenDropDownGetsRaisedBorderAndParentPaintsOpenColour()
        {
            CustomToolStripMenuItem parent = new CustomToolStripMenuItem("File", Color.Navy, Color.Teal);
            parent.DropDownItems.Add(new CustomToolStripMenuItem("Open", Color.Navy, Color.Teal));
            this.Show(parent);

            parent.ShowDropDown();
            AssertColor(Color.Teal, this.FillOf(parent));
            // The top edge's second row is the only part of the border that neither the
            // renderer's own border nor the items cover.
            ToolStripDropDown dropDown = parent.DropDown;
            using (Bitmap expected = new Bitmap(dropDown.Width, dropDown.Height))
            {
                using (Graphics graphics = Graphics.FromImage(expected))
                {
                    ControlPaint.DrawBorder(graphics, new Rectangle(Point.Empty, dropDown.Size),
                        Color.FromArgb(102, 49, 0), ButtonBorderStyle.Outset);
                }
                AssertColor(expected.GetPixel(dropDown.Width / 2, 1), PixelAt(dropDown, dropDown.Width / 2, 1));

                // A partial repaint, as hovering over an item gives, keeps the border on the
                // dropdown's edge, so the repainted area's top edge shows none of it.
                Rectangle part = new Rectangle(10, dropDown.Height / 2 - 4, 20, 8);
                dropDown.Invalidate(part);
                dropDown.Update();
                using (Bitmap screen = new Bitmap(1, 1))
                {
                    using (Graphics graphics = Graphics.FromImage(screen))
                    {
                        graphics.CopyFromScreen(dropDown.PointToScreen(new Point(part.X + 10, part.Y + 1)), Point.Empty, screen.Size);
                    }
                    Assert.NotEqual(expected.GetPixel(dropDown.Width / 2, 1).ToArgb(), screen.GetPixel(0, 0).ToArgb());
                }
            }

            parent.HideDropDown();
            AssertColor(Color.Navy, this.FillOf(parent));
        }

        [Fact]
        public void NestedParentInDropDownDrawsPointerAndLeafDrawsNone()
        {
            CustomToolStripMenuItem top = new CustomToolStripMenuItem { Text = "File" };
            CustomToolStripMenuItem nested = new CustomToolStripMenuItem { Text = "Recent" };
            nested.DropDownItems.Add(new CustomToolStripMenuItem { Text = "One" });
            CustomToolStripMenuItem leaf = new CustomToolStripMenuItem { Text = "Exit" };
            top.DropDownItems.Add(nested);
            top.DropDownItems.Add(leaf);
            this.Show(top);
            top.ShowDropDown();
            Application.DoEvents();

            // (14, 10) lies inside the triangle (8, h/2), (15, 3), (15, h - 3) for every clip
            // height from an item's 22 px up to the whole dropdown's.
            ToolStripDropDown dropDown = top.DropDown;
            AssertColor(Color.Black, PixelAt(dropDown, nested.Bounds.X + 14, nested.Bounds.Y + 10));
            AssertColor(leaf.NormalColor, PixelAt(dropDown, leaf.Bounds.X + 14, leaf.Bounds.Y + 10));
        }
    }
}
