using System;
using System.Drawing;

namespace PEXShared.Miscellaneous
{
	/// <summary>
	/// An off-screen bitmap to draw into, then copy to the screen in one step.
	/// </summary>
	public class DBGraphics : IDisposable
	{
		public Graphics g = null;
		private Bitmap memoryBitmap = null;

		public bool CreateDoubleBuffer( Graphics target, int width, int height )
		{
			Dispose();
			if( width <= 0 || height <= 0 )
				return false;
			memoryBitmap = new Bitmap( width, height );
			g = Graphics.FromImage( memoryBitmap );
			return true;
		}

		public bool CanDoubleBuffer()
		{
			return g != null;
		}

		public void Render( Graphics target )
		{
			target.DrawImage( memoryBitmap, 0, 0 );
		}

		public void Dispose()
		{
			if( g != null ) { g.Dispose(); g = null; }
			if( memoryBitmap != null ) { memoryBitmap.Dispose(); memoryBitmap = null; }
		}
	}
}
