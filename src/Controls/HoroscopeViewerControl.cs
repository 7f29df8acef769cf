/*
 * Draws one astrology item into an off-screen bitmap, offset by the scroll position: the bold
 * name, the date, one star image per rating point, and then the word-wrapped text. A hidden
 * one-pixel panel is sized to the content height, so that AutoScroll gives a scrollbar of the
 * right range. Up and Down scroll about a page at a time. The other keypad calls report that they
 * did not handle the key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PEXShared.Data;
using PEXShared.Miscellaneous;
using PEXShared.Interfaces;

namespace Showbiz.Controls
{
	/// <summary>
	/// Shows one horoscope: the sign's name and dates, its stars and the text, scrolled a page at
	/// a time.
	/// </summary>
	public class HoroscopeViewerControl : System.Windows.Forms.UserControl, ISupportTabbing
	{
		private System.ComponentModel.IContainer components;
		private DBGraphics memGraphics = new DBGraphics();
		private Image imgStar = null;

		/// <summary>
		/// The buffer is disposed whatever disposing says, and set to null so that a second call
		/// skips it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( memGraphics != null )
			{
				memGraphics.Dispose();
				memGraphics = null;
			}

			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new Container();
			this.AutoScaleMode = AutoScaleMode.Inherit;
		}
		#endregion

		/// <summary>
		/// Only its height matters: AutoScroll takes its range from the child controls, so this
		/// panel's height sets how far the drawn content can scroll.
		/// </summary>
		private System.Windows.Forms.Panel hiddenPanel = new Panel();

		private AstrologyItem _Item = null;
		public AstrologyItem Item
		{
			get { return _Item; }
			set
			{
				_Item = value;
				// A new item always starts at the top.
				this.AutoScrollPosition = new Point( 0, 0 );
				Invalidate();
			}
		}

		public HoroscopeViewerControl()
		{
			InitializeComponent();

			hiddenPanel.Location = new Point( 0, 0 );
			hiddenPanel.Size = new Size( 1, 1 );
			this.Controls.Add( hiddenPanel );

			this.AutoScroll = true;
		}

		/// <summary>
		/// Left empty because OnPaint fills the whole client area itself, so a separate erase would
		/// only add flicker.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			if( imgStar == null )
				imgStar = Utility.LoadImage( "ExpressResources.Extras.star_rating_small.png" );

			// Rebuilt on each paint at the client size. At zero width or height it can't be made,
			// and drawing goes straight to the screen instead.
			memGraphics.CreateDoubleBuffer( e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height );
			Graphics g = e.Graphics;
			if( memGraphics.CanDoubleBuffer() )
				g = memGraphics.g;

			g.FillRectangle( Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height );

			Rectangle rc = this.ClientRectangle;
			rc.X = Configuration.ScaleX( 5 );
			rc.Width = this.DisplayRectangle.Width - Configuration.ScaleX( 10 );
			// AutoScrollPosition.Y is zero or negative. Scrolled 50 pixels down at 96 dpi, drawing
			// starts at -45.
			rc.Y = AutoScrollPosition.Y + Configuration.ScaleY( 5 );

			if( _Item != null )
			{
				rc.Height = Constants.FontBoldHeight;
				g.DrawString( _Item.Name, Constants.FontBold, Constants.BlackBrush, rc );
				rc.Y += rc.Height;

				rc.Height = Constants.FontNormalHeight;
				g.DrawString( _Item.Date, Constants.FontNormal, Constants.BlackBrush, rc );
				rc.Y += rc.Height;

				for( int i = 0; i < _Item.Stars; i++ )
					Utility.DrawImageTransparent( g, imgStar, rc.X + i * imgStar.Width, rc.Y );
				rc.Y += imgStar.Height + Configuration.ScaleY( 5 );

				// Draws one line every normal-font height from rc.Y and returns the Y below the
				// last line.
				rc.Y = Utility.WrapString( g, _Item.Text, rc );
			}

			// Subtracting the negative offset gives the height from the top of the content. Text
			// ending at 300 while scrolled 50 gives a panel 350 high.
			hiddenPanel.Size = new Size( 1, rc.Y - AutoScrollPosition.Y );
			if( this.DisplayRectangle.Width - Configuration.ScaleX( 10 ) != rc.Width )
				Invalidate(); // the scrollbar came or went: again, to the width it leaves

			if( memGraphics.CanDoubleBuffer() )
				memGraphics.Render( e.Graphics );
		}

		public bool MoveDown()
		{
			int nOldY = this.AutoScrollPosition.Y;
			int nNewY = Math.Abs( this.AutoScrollPosition.Y );
			// The position reads back negative but is set as a positive offset, hence Math.Abs.
			// Each step moves a page less 20 pixels of overlap: at the top of a 200-pixel client,
			// Down moves to 180. At the bottom the position can't grow, so it reads back unchanged
			// and the method returns false.
			nNewY += this.ClientRectangle.Height - 20;

			this.AutoScrollPosition = new Point( this.AutoScrollPosition.X, nNewY );
			return this.AutoScrollPosition.Y != nOldY;
		}
		public bool MoveUp()
		{
			if( AutoScrollPosition.Y != 0 )
			{
				int nNewY = Math.Abs( this.AutoScrollPosition.Y );
				// Up moves a page plus 10 pixels, and an offset below zero lands at the top. It
				// returns true whenever the view was not already at the top.
				nNewY -= this.ClientRectangle.Height + 10;
				this.AutoScrollPosition = new Point( this.AutoScrollPosition.X, nNewY );
				return true;
			}
			return false;
		}

		public bool MoveLeft( bool bRocker )
		{ return false; }
		public bool MoveRight( bool bRocker )
		{ return false; }
		public bool Action()
		{ return false; }
		/// <summary>
		/// Focus changes need no redraw here, so both report success.
		/// </summary>
		public bool SetFocus()
		{ return true; }
		public bool LoseFocus()
		{ return true; }
		public bool HandleKey( KeyEventArgs e )
		{ return false; }
	}
}
