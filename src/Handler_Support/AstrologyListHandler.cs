/*
 * List handler that draws the astrology entries copied from AstrologySettings.Instance at
 * construction. Each row shows a sign icon on the left and a star image repeated Stars times on
 * the right, with the name above the date between them. Images are loaded from embedded resources
 * on first use and kept in a dictionary until Dispose releases them.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using PEXShared.Handler_Support;
using PEXShared.Miscellaneous;
using PEXShared.Data;

namespace Showbiz.Handler_Support
{
	/// <summary>
	/// Summary description for AstrologyListHandler.
	/// </summary>
	public class AstrologyListHandler : BaseListHandler
	{
		public AstrologyListHandler()
		{
			// Copied once, so entries added to the settings list later do not appear here.
			for( int i = 0; i < AstrologySettings.Instance.Items.Count; i++ )
				_Items.Add( AstrologySettings.Instance.Items[i] );
			_ItemSize = Configuration.ScaleY( 36 );
		}

		public override string ToString()
		{
			return "AstrologyListHandler";
		}

        /// <summary>
        /// Cache keyed by lower-case item name, plus "stars" for the rating image.
        /// </summary>
        protected Dictionary<string, Image> Images = new Dictionary<string,Image>();
        public void Dispose()
        {
            foreach( Image img in Images.Values )
                img.Dispose();
            // Clearing after disposal makes the next draw reload images instead of reusing
            // disposed ones.
            Images.Clear();
        }

		protected override void OnDrawItem( Graphics g, Rectangle rc, int ndx, int OrigNdx )
		{
			AstrologyItem si = _Items[ndx] as AstrologyItem;

			if( si == null ) 
                return;

			StringFormat sf = new StringFormat();

            Image img = null;

            // The lower-case name both keys the cache and forms the resource name
            // ExpressResources.Extras.<name>.png.
            string name = si.Name.ToLower();
            if( Images.ContainsKey( name ) )
                img = Images[name];
            else
            {
                img = Utility.LoadImage( "ExpressResources.Extras."+name+".png" );
                Images[name] = img;
            }
            int y = rc.Y + (rc.Height/2-img.Height/2);
            Utility.DrawImageTransparent( g, img, Configuration.ScaleX( 2 ), y );

            // Text starts 5 scaled pixels right of the icon.
            int x = Configuration.ScaleX( 2 ) + img.Width + Configuration.ScaleX( 5 );

            if( Images.ContainsKey( "stars" ) )
                img = Images["stars"];
            else
            {
                img = Utility.LoadImage( "ExpressResources.Extras.star_rating_small.png" );
                Images["stars"] = img;
            }
            if( img != null )
            {
                y = rc.Y + (rc.Height/2-img.Height/2);
                // Stars go right to left: star i sits (i+1) widths left of the right margin. With
                // a right edge of 240, a 2-pixel margin and 10-pixel stars, the first three land
                // at 228, 218 and 208.
                for( int i = 0; i < si.Stars; i++ )
                    Utility.DrawImageTransparent( g, img, rc.Right-Configuration.ScaleX( 2 ) - (i+1)*img.Width, y );
            }

            Rectangle rect = rc;
            rect.X += x;
            rect.Y += Configuration.ScaleY( 2 );
            rect.Height -= Configuration.ScaleY( 4 );
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;
			g.DrawString( si.Name, Constants.FontBold, Constants.BlackBrush, rect, sf );

            // Same rectangle, bottom-aligned, so the date sits under the name.
            sf.LineAlignment = StringAlignment.Far;
			g.DrawString( si.Date, Constants.FontNormal, Constants.BlackBrush, rect, sf );
			
			g.DrawLine( Constants.SeparatorLinePen, 0, rc.Bottom-1, rc.Right, rc.Bottom-1 );
		}
	}
}
