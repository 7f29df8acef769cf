/*
 * Draws a strip of equal-width tabs, one per item, across the rectangle. The selected tab is bold
 * and shaded, in a paler shade when the control lacks focus.
 */
using System.Collections.Generic;
using System.Drawing;

using PEXShared.Miscellaneous;

namespace PEXShared.Handler_Support
{
	/// <summary>
	/// Draws a SimpleSelector's items as tabs of equal width, the selected one shaded.
	/// </summary>
	public class TypeASimpleSelectorHandler
	{
		public virtual void Draw( Graphics g, Rectangle rc, List<string> items, int selected, bool controlHasFocus )
		{
			g.FillRectangle( Constants.WhiteBrush, rc );
			if( items.Count == 0 )
				return;

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;

			// Integer division: 3 items across 100 pixels give 33-pixel tabs, and the last pixel
			// on the right stays plain white.
			int width = rc.Width / items.Count;
			for( int i = 0; i < items.Count; i++ )
			{
				// One pixel less each way keeps the outline, which DrawRectangle draws one pixel
				// past the size, inside the tab's own width.
				Rectangle tab = new Rectangle( rc.X + i * width, rc.Y, width - 1, rc.Height - 1 );
				if( i == selected )
					g.FillRectangle( controlHasFocus ? Constants.ShadingBrush : Constants.InactiveShadingBrush, tab );
				g.DrawRectangle( Constants.GrayPen, tab );
				g.DrawString( items[i], i == selected ? Constants.FontBold : Constants.FontNormal, Constants.BlackBrush, tab, sf );
			}
		}
	}
}
