/*
 * Shared fonts, brushes and pens, made once when the class is first used and used by the list
 * handlers and viewers. They are static, so nothing that draws with them should dispose them.
 */
using System.Drawing;

namespace PEXShared.Miscellaneous
{
	/// <summary>
	/// The fonts, brushes and pens every screen draws with.
	/// </summary>
	public class Constants
	{
		public static Font FontNormal = new Font( FontFamily.GenericSansSerif, 9F, FontStyle.Regular );
		public static Font FontBold = new Font( FontFamily.GenericSansSerif, 9F, FontStyle.Bold );
		public static Font FontTall = new Font( FontFamily.GenericSansSerif, 11F, FontStyle.Bold );

		/// <summary>
		/// These heights must stay below the fonts: static fields initialise in textual order, and
		/// reading a font not yet made would fail.
		/// </summary>
		public static int FontNormalHeight = FontNormal.Height;
		public static int FontBoldHeight = FontBold.Height;
		public static int FontTallHeight = FontTall.Height;

		public static Brush BlackBrush = new SolidBrush( Color.Black );
		public static Brush WhiteBrush = new SolidBrush( Color.White );
		public static Brush ShadingBrush = new SolidBrush( Color.LightSkyBlue );
		public static Brush InactiveShadingBrush = new SolidBrush( Color.Gainsboro );

		public static Pen SeparatorLinePen = new Pen( Color.Silver );
		public static Pen GrayPen = new Pen( Color.Gray );
	}
}
