using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ToolStripOverflow
{
	/// <summary>
	/// The class used to represent the overflow button.
	/// </summary>
	internal class OverflowButton
	{
		#region Data Members
		/// <summary>
		/// The bounds of the button.
		/// </summary>
		private System.Drawing.Rectangle m_ButtonBounds      = System.Drawing.Rectangle.Empty;
		
		/// <summary>
		/// A value indicating whether the button is selected.
		/// </summary>
		private bool                     m_ButtonSelected    = false;
  
		/// <summary>
		/// The renderer to use to render the button.
		/// </summary>
		private ToolStripProfessionalRenderer m_ToolStripRenderer = null;
  
		#endregion

		#region Selected
		/// <summary>
		/// Gets or sets a value indicating whether the button is selected.
		/// </summary>
		public bool Selected
		{
			get { return this.m_ButtonSelected;  }
			set { this.m_ButtonSelected = value; }
		}
		#endregion
  
		#region Bounds
		/// <summary>
		/// Gets or sets the bounds of the button.
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			get { return this.m_ButtonBounds;  }
			set { this.m_ButtonBounds = value; }
		}
		#endregion
    
		#region ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="OverflowButton"/> class.
		/// </summary>
		/// <param name="renderer">The renderer whose colors are used to paint the button.</param>
		internal OverflowButton(ToolStripProfessionalRenderer renderer)
		{	
			this.m_ToolStripRenderer = renderer;
		}
		#endregion
    
		#region DrawButton
		/// <summary>
		/// Performs processing needed to paint the button.
		/// </summary>
		/// <param name="graphics">The graphics to paint on.</param>
		public void DrawButton(System.Drawing.Graphics graphics)
		{
			// Fill the button with the appropriate backcolor.
			System.Drawing.Color backColor;
	  
			// When not selected, only the symbol is drawn over the existing background.
			if (this.m_ButtonSelected == true)
			{
				// Compute the color.
				backColor = this.m_ToolStripRenderer.ColorTable.ButtonSelectedHighlight;

				// Rectangle is a struct, so shrinking this copy leaves m_ButtonBounds untouched
				// for the fill and the symbol.
				System.Drawing.Rectangle drawRect = this.m_ButtonBounds;

				using (System.Drawing.SolidBrush backBrush = new System.Drawing.SolidBrush(backColor))
				{
					graphics.FillRectangle(backBrush, this.m_ButtonBounds);
				}

				// DrawRectangle draws its outline one pixel past Width and Height, so shrinking by
				// one keeps the border inside the bounds. A 16x16 button gets a 15x15 outline
				// covering pixels 0 to 15.
				drawRect.Width -= 1;
				drawRect.Height -= 1;

				graphics.DrawRectangle(System.Drawing.SystemPens.Highlight, drawRect);
			}
      
			// Compute the smoothing mode to use.
			System.Drawing.Drawing2D.SmoothingMode smoothingMode =  graphics.SmoothingMode;

			// The symbol is drawn in the default smoothing mode, and the caller's mode is restored
			// afterwards so later painting is unaffected.
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			{
				System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black);

				// With Left 0, Width 12 and Height 16, the bar runs from x 2 to x 8 at y 7. The
				// arrow's top edge runs from x 2 to x 8 at y 10, and its tip is at (5, 12).
				try
				{
					// Set the line width.
					blackPen.Width = 2;
	  
					// Draw the line above the ArrowHead.
					graphics.DrawLine(blackPen, new System.Drawing.Point( (this.m_ButtonBounds.Left + (this.m_ButtonBounds.Width / 3)) - 2,
						 this.m_ButtonBounds.Height / 2 - 1),
						new System.Drawing.Point( this.m_ButtonBounds.Right - (this.m_ButtonBounds.Width / 3),
						this.m_ButtonBounds.Height / 2 - 1));
				}
				finally
				{
					// Dispose of the blackPen to prevent memory leaks.
					if (blackPen != null)
						blackPen.Dispose();
				}
	  
				// Draw the arrow.
				graphics.FillPolygon(System.Drawing.Brushes.Black, new System.Drawing.Point[3] { new System.Drawing.Point( (this.m_ButtonBounds.Left + (this.m_ButtonBounds.Width / 3)) - 2,
                     this.m_ButtonBounds.Height / 2 + 2), 
					new System.Drawing.Point( this.m_ButtonBounds.Right - (this.m_ButtonBounds.Width / 3),
					this.m_ButtonBounds.Height / 2 + 2), 
					new System.Drawing.Point( (this.m_ButtonBounds.Left + (this.m_ButtonBounds.Width / 2)) - 1,
					this.m_ButtonBounds.Bottom - 4) } );
			}
			// Restore the smoothing mode.
			graphics.SmoothingMode = smoothingMode;

		}
		#endregion
	}
}
