/*
 * Draws each row's ToString text on one unwrapped line, centred vertically and indented 4 scaled
 * pixels, with no other decoration.
 */
using System.Drawing;

using PEXShared.Miscellaneous;

namespace PEXShared.Handler_Support
{
	/// <summary>
	/// Draws each row's text on one line.
	/// </summary>
	public class DefaultListHandler : BaseListHandler
	{
		protected override void OnDrawItem( Graphics g, Rectangle rc, int ndx, int OrigNdx )
		{
			StringFormat sf = new StringFormat();
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.LineAlignment = StringAlignment.Center;
			rc.X += Configuration.ScaleX( 4 );
			g.DrawString( _Items[ndx].ToString(), Constants.FontNormal, Constants.BlackBrush, rc, sf );
		}
	}
}
