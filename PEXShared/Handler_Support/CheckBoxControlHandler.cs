/*
 * Draws a list of text rows, each with a check box. The check states live in a second list, kept
 * by position in step with the rows. Each row is drawn as an on or off box image followed by its
 * text, and Action flips the selected row's state.
 */
using System.Collections.Generic;
using System.Drawing;

using PEXShared.Miscellaneous;

namespace PEXShared.Handler_Support
{
	/// <summary>
	/// Rows of text with a check box each; Action toggles the selected row.
	/// </summary>
	public class CheckBoxControlHandler : BaseListHandler
	{
		protected Image imgCheckOn = Utility.LoadImage( "ExpressResources.Shared.check_on.png" );
		protected Image imgCheckOff = Utility.LoadImage( "ExpressResources.Shared.check_off.png" );
		private List<bool> CheckStateItems = new List<bool>();

		public CheckBoxControlHandler()
		{
			// A row is as tall as the taller of the text and the box image, plus 4 scaled pixels.
			_ItemSize = System.Math.Max( Constants.FontNormalHeight, imgCheckOff.Height ) + Configuration.ScaleY( 4 );
		}

		/// <summary>
		/// Add rows through this, not the base AddItem, so that each row gets its unchecked state
		/// at the same position.
		/// </summary>
		public void AddString( string s )
		{
			_Items.Add( s );
			CheckStateItems.Add( false );
		}

		public void SetItemChecked( int ndx, bool bChecked )
		{
			CheckStateItems[ndx] = bChecked;
		}

		public bool IsChecked( int ndx )
		{
			return CheckStateItems[ndx];
		}

		public override bool Action()
		{
			// An index outside the states does nothing and returns false. On an empty list this
			// happens at index 0, and the list then raises ListItemSelected instead.
			if( _Index < 0 || _Index >= CheckStateItems.Count )
				return false;
			CheckStateItems[_Index] = !CheckStateItems[_Index];
			return true;
		}

		protected override void OnDrawItem( Graphics g, Rectangle rc, int ndx, int OrigNdx )
		{
			Image img = CheckStateItems[ndx] ? imgCheckOn : imgCheckOff;
			g.DrawImage( img, rc.X + Configuration.ScaleX( 2 ), rc.Y + (rc.Height / 2 - img.Height / 2) );

			StringFormat sf = new StringFormat();
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.LineAlignment = StringAlignment.Center;
			// The text starts after the image and a gap of 8 design pixels. The image itself sits
			// 2 pixels in and is centred vertically in the row.
			rc.X += img.Width + Configuration.ScaleX( 8 );
			g.DrawString( (string)_Items[ndx], Constants.FontNormal, Constants.BlackBrush, rc, sf );
		}
	}
}
