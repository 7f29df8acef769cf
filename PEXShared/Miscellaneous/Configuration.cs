using System.Drawing;
using System.Windows.Forms;

namespace PEXShared.Miscellaneous
{
	/// <summary>
	/// Screen facts: scaling of design pixels (at 96 dpi) to screen pixels, and the shape of the
	/// primary screen.
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Layout tweaks for one phone model's keypad and screen; no such device here.
		/// </summary>
		public static bool UseMotoQLogic = false;

		private static float dpiX = 0;
		private static float dpiY = 0;

		private static void ReadDpi()
		{
			using( Bitmap bmp = new Bitmap( 1, 1 ) )
			using( Graphics g = Graphics.FromImage( bmp ) )
			{
				dpiX = g.DpiX;
				dpiY = g.DpiY;
			}
		}

		public static int ScaleX( int x )
		{
			if( dpiX == 0 ) ReadDpi();
			return (int)(x * dpiX / 96);
		}

		public static int ScaleY( int y )
		{
			if( dpiY == 0 ) ReadDpi();
			return (int)(y * dpiY / 96);
		}

		public static bool IsPortraitScreen
		{
			get { return Screen.PrimaryScreen.Bounds.Height > Screen.PrimaryScreen.Bounds.Width; }
		}

		public static bool IsSquareScreen
		{
			get { return Screen.PrimaryScreen.Bounds.Height == Screen.PrimaryScreen.Bounds.Width; }
		}

		public static bool IsLandscapeScreen
		{
			get { return Screen.PrimaryScreen.Bounds.Height < Screen.PrimaryScreen.Bounds.Width; }
		}
	}
}
