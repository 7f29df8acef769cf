/*
 * List handler showing a single movie: its wrapped title, then the running time, then a line of
 * genres with the rating. Setting Movie replaces the item list with just that movie. CalcHeight
 * sets the item height from the wrapped title plus two normal lines.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using PEXShared.Controls;
using PEXShared.Data;
using PEXShared.Handler_Support;
using PEXShared.Miscellaneous;

namespace Showbiz.Handler_Support
{
    public class MovieInfoHandler : BaseListHandler
	{
		private ShowbizMovie _Movie = null;
		public ShowbizMovie Movie
		{
			get{ return _Movie; }
			set
			{
				_Movie = value;
				_Items.Clear();
				// Always exactly one item, even when value is null; OnDrawItem then draws nothing.
				_Items.Add( value );
			}
		}

		public MovieInfoHandler()
		{
			_ItemSize = Configuration.ScaleY( 45 );
		}

		public override string ToString()
		{
			return "MovieInfoHandler";
		}

		public int CalcHeight( Rectangle rc )
		{
			// A temporary control supplies a Graphics for measuring outside a paint event.
			using( Control c = new Control() )
			{
				Rectangle rect = rc;
				rect.Inflate( -Configuration.ScaleX(5), 0 );
				rect.Height = Constants.FontBoldHeight;
				Graphics g = c.CreateGraphics();
				_ItemSize = PEXShared.Miscellaneous.Utility.WrapString( g, Movie.Name, rect, Constants.FontBold, Constants.BlackBrush, 1, 0 );
				g.Dispose();
			}
			
			// Adds two normal lines for running time and genres, and keeps the total as the item
			// size.
			_ItemSize += (Constants.FontNormalHeight*2);
			return _ItemSize;
		}

		protected override void OnDrawItem( Graphics g, Rectangle rc, int ndx, int OrigNdx )
		{
			if( Movie == null ) return;

			Brush brush = Constants.BlackBrush;

			StringFormat sf = new StringFormat();
			sf.FormatFlags = StringFormatFlags.NoWrap;

			Rectangle rect = rc;
			rect.Inflate( -Configuration.ScaleX(5), 0 );
			rect.Height = Constants.FontBoldHeight;
			// WrapString's result becomes the y of the next line.
			rect.Y = Utility.WrapString( g, _Movie.Name, rect, Constants.FontBold, Constants.BlackBrush, 1, 0 );

			g.DrawString( Data.Strings.RunningTime, Constants.FontBold, brush, rect, sf );
			// Stays right-aligned for the genre line too.
			sf.Alignment = StringAlignment.Far;
			g.DrawString( _Movie.Runtime, Constants.FontNormal, brush, rect, sf );

			rect.Y += Constants.FontNormalHeight;

			StringBuilder sb = new StringBuilder();
			foreach( string s in _Movie.Genres )
			{
				sb.Append( s );
				sb.Append( " " );
			}

			// Each genre ends with a space, and ", " goes before the rating only when at least one
			// genre was written.
			if( sb.Length > 0 )
				sb.Append( ", " );
			sb.Append( _Movie.Rating );

			g.DrawString( sb.ToString(), Constants.FontNormal, brush, rect, sf );
			g.DrawLine( Constants.SeparatorLinePen, 0, rc.Bottom-1, rc.Right, rc.Bottom-1 );
		}
	}
}
