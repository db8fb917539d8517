/*
 * Checks OverflowButton's drawing by rendering it onto a 12 by 16 bitmap cleared to magenta and
 * reading back single pixels. Draw sets the smoothing mode before the call and reports the mode
 * left afterwards. Both tests check the black symbol; the selected one also expects the highlight
 * fill inside and a SystemColors.Highlight outline on the edges, while the unselected one expects
 * the background untouched.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ToolStripOverflow;
using Xunit;

namespace FarsiLibrary.Tests
{
    public class OverflowButtonTests
    {
        /// <summary>
        /// A pixel still this colour after drawing is one the button left unpainted.
        /// </summary>
        private static readonly Color Background = Color.Magenta;

        private static Bitmap Draw(bool selected, ToolStripProfessionalRenderer renderer, SmoothingMode mode, out SmoothingMode after)
        {
            Bitmap bitmap = new Bitmap(12, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Background);
                graphics.SmoothingMode = mode;
                new OverflowButton(renderer) { Bounds = new Rectangle(0, 0, 12, 16), Selected = selected }.DrawButton(graphics);
                // Read while the Graphics is still alive, so this is the mode DrawButton left
                // behind.
                after = graphics.SmoothingMode;
            }
            return bitmap;
        }

        private static void AssertSymbol(Bitmap bitmap)
        {
            // The bar runs from x 2 to x 8 at y 7; the arrow's top edge is at y 10, its tip at (5, 12).
            Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(4, 7).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(4, 10).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(5, 10).ToArgb());
        }

        [Fact]
        public void SelectedButtonFillsHighlightOutlinesItAndDrawsSymbol()
        {
            ToolStripProfessionalRenderer renderer = new ToolStripProfessionalRenderer();
            SmoothingMode after;
            using (Bitmap bitmap = Draw(true, renderer, SmoothingMode.Default, out after))
            {
                AssertSymbol(bitmap);
                // (9, 13) lies below and right of the symbol and off the outline, so it samples
                // the fill.
                Assert.Equal(renderer.ColorTable.ButtonSelectedHighlight.ToArgb(), bitmap.GetPixel(9, 13).ToArgb());
                // These three samples sit on the top, right and bottom edges.
                Assert.Equal(SystemColors.Highlight.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(SystemColors.Highlight.ToArgb(), bitmap.GetPixel(11, 3).ToArgb());
                Assert.Equal(SystemColors.Highlight.ToArgb(), bitmap.GetPixel(3, 15).ToArgb());
            }
        }

        [Fact]
        public void UnselectedButtonKeepsBackgroundAndRestoresSmoothingMode()
        {
            SmoothingMode after;
            using (Bitmap bitmap = Draw(false, new ToolStripProfessionalRenderer(), SmoothingMode.AntiAlias, out after))
            {
                AssertSymbol(bitmap);
                Assert.Equal(Background.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(Background.ToArgb(), bitmap.GetPixel(9, 13).ToArgb());
                // Starting from AntiAlias rather than Default tells a restore apart from a reset
                // to the default mode.
                Assert.Equal(SmoothingMode.AntiAlias, after);
            }
        }
    }
}
