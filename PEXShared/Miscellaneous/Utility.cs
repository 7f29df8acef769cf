using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

using PEXShared.Data;

namespace PEXShared.Miscellaneous
{
	public class Utility
	{
		/// <summary>
		/// The embedded image of that exact resource name, or null when there is none.
		/// </summary>
		public static Image LoadImage( string name )
		{
			using( Stream s = typeof( Utility ).Assembly.GetManifestResourceStream( name ) )
			{
				if( s == null )
					return null;
				using( Image img = Image.FromStream( s ) )
					return new Bitmap( img );
			}
		}

		/// <summary>
		/// Draws the image with the colour of its top-left pixel left out.
		/// </summary>
		public static void DrawImageTransparent( Graphics g, Image img, int x, int y )
		{
			Bitmap bmp = img as Bitmap;
			if( bmp == null )
			{
				g.DrawImage( img, x, y );
				return;
			}
			using( ImageAttributes attr = new ImageAttributes() )
			{
				Color key = bmp.GetPixel( 0, 0 );
				attr.SetColorKey( key, key );
				g.DrawImage( img, new Rectangle( x, y, img.Width, img.Height ), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr );
			}
		}

		public static int WrapString( Graphics g, string s, Rectangle rect )
		{
			return WrapString( g, s, rect, Constants.FontNormal, Constants.BlackBrush, 0, 0 );
		}

		/// <summary>
		/// Draws s word-wrapped to rect's width, a line every rect.Height from rect.Y, at most
		/// maxLines lines (0 = all); returns the Y below the text and spaceBelow.
		/// </summary>
		public static int WrapString( Graphics g, string s, Rectangle rect, Font font, Brush brush, int spaceBelow, int maxLines )
		{
			List<string> lines = SegmentStringAcrossLines( g, font, s, rect.Width );
			if( maxLines > 0 && lines.Count > maxLines )
				lines.RemoveRange( maxLines, lines.Count - maxLines );
			foreach( string line in lines )
			{
				g.DrawString( line, font, brush, rect );
				rect.Y += rect.Height;
			}
			return rect.Y + spaceBelow;
		}

		/// <summary>
		/// Breaks s at spaces (and at line breaks) into lines no wider than width; a word wider
		/// than width stands on a line of its own.
		/// </summary>
		public static List<string> SegmentStringAcrossLines( Graphics g, Font font, string s, int width )
		{
			List<string> lines = new List<string>();
			if( s == null )
				return lines;
			foreach( string paragraph in s.Replace( "\r", string.Empty ).Split( '\n' ) )
			{
				string line = string.Empty;
				foreach( string word in paragraph.Split( ' ' ) )
				{
					if( word.Length == 0 )
						continue;
					string candidate = line.Length == 0 ? word : line + " " + word;
					if( line.Length > 0 && g.MeasureString( candidate, font ).Width > width )
					{
						lines.Add( line );
						candidate = word;
					}
					line = candidate;
				}
				if( line.Length > 0 )
					lines.Add( line );
			}
			return lines;
		}

		public static int CalcLinesRequiredForString( Graphics g, Font font, string s, int width )
		{
			return SegmentStringAcrossLines( g, font, s, width ).Count;
		}

		/// <summary>
		/// The number s holds, or 0 when it holds none.
		/// </summary>
		public static int ParseInteger( string s )
		{
			int n;
			if( int.TryParse( s, out n ) )
				return n;
			return 0;
		}

		/// <summary>
		/// The date (or today at the time) that s holds, or DateTime.MinValue.
		/// </summary>
		public static DateTime ParseDateTime( string s )
		{
			DateTime dt;
			if( DateTime.TryParse( s, out dt ) )
				return dt;
			return DateTime.MinValue;
		}

		public static DateTime ParseDateTime( string s, string format )
		{
			DateTime dt;
			if( DateTime.TryParseExact( s, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt ) )
				return dt;
			return DateTime.MinValue;
		}

		/// <summary>
		/// The US states, DC and the Canadian provinces.
		/// </summary>
		public static List<StateIdentifier> States = MakeStates();

		private static List<StateIdentifier> MakeStates()
		{
			List<StateIdentifier> states = new List<StateIdentifier>();
			string us = "AL AK AZ AR CA CO CT DE DC FL GA HI ID IL IN IA KS KY LA ME MD MA MI MN MS MO MT NE NV NH NJ NM NY NC ND OH OK OR PA RI SC SD TN TX UT VT VA WA WV WI WY";
			foreach( string abbreviation in us.Split( ' ' ) )
				states.Add( new StateIdentifier( abbreviation, "US" ) );
			foreach( string abbreviation in "AB BC MB NB NL NS ON PE QC SK".Split( ' ' ) )
				states.Add( new StateIdentifier( abbreviation, "CA" ) );
			return states;
		}

		/// <summary>
		/// Opens url in the user's browser; on Unix through xdg-open.
		/// </summary>
		public static void BrowseToURL( string url )
		{
			if( Environment.OSVersion.Platform == PlatformID.Unix )
			{
				ProcessStartInfo psi = new ProcessStartInfo( "xdg-open", "\"" + url + "\"" );
				psi.UseShellExecute = false;
				Process.Start( psi );
			}
			else
				Process.Start( url );
		}
	}
}
