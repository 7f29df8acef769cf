/*
 * Paints a white header: the movie name, rating and runtime, then the theater's name, address,
 * movie line and ticket date, then a prompt to pick a showtime. A separator line follows each of
 * the movie and theater blocks, and each block is skipped when its field is null. RenderReduced
 * switches to a denser layout. Drawing goes to an off-screen buffer when one can be made, and each
 * paint ends by setting Height to the bottom of what was drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using PEXShared.Data;
using PEXShared.Miscellaneous;
using Showbiz.Data;

namespace Showbiz.Controls
{
	public class BuyTicketsHeaderControl : System.Windows.Forms.UserControl
	{
		// Properties
		public ShowbizMovie		Movie;
		public ShowbizTheater	Theater;
		public DateTime			Date;
		/// <summary>
		/// These are fields, not properties, so assigning them doesn't repaint; the caller must
		/// invalidate the control to show new values.
		/// </summary>
		public bool				RenderReduced;

		// Private Members
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Off-screen buffer re-created at the current client size on every paint; owned here and
		/// disposed in Dispose.
		/// </summary>
		private DBGraphics memGraphics = new DBGraphics();

		public BuyTicketsHeaderControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Private Methods

		/// <summary>
		/// Left empty so the background is not erased separately; OnPaint fills the whole client
		/// area white itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			memGraphics.CreateDoubleBuffer( e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height );
			Graphics g = e.Graphics;
			// If no buffer can be made, everything draws straight to the screen graphics and the
			// final Render is skipped.
			if( memGraphics.CanDoubleBuffer() ) g = memGraphics.g;

			g.FillRectangle( Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height );

			StringFormat sf = new StringFormat();
			Rectangle rect = this.ClientRectangle;
			// Leaves a 2-pixel margin each side. Labels are drawn left-aligned, and values drawn
			// into the same rectangle with sf come out right-aligned on that line.
			rect.Inflate( -2, 0 );

			rect.Height = Constants.FontBoldHeight;
			sf.Alignment = StringAlignment.Far;
			sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;

			if( Movie != null )
			{
				g.DrawString( Movie.Name, Constants.FontBold, Constants.BlackBrush, rect );
				rect.Y += Constants.FontBoldHeight;

				if( RenderReduced == true )
				{
					Rectangle leftRect = rect;
					Rectangle rightRect = rect;

					// Splits the row in halves. Example: client width 240 gives rect X 2 and width
					// 236, so each half is 118 wide and the right half starts at X 120. The left
					// half then shrinks to 108, leaving a 10-pixel gap before the runtime label.
					rightRect.Width = leftRect.Width = rect.Width / 2;
					rightRect.X += leftRect.Width;
					leftRect.Width -= 10;
					g.DrawString( Strings.Rating, Constants.FontBold, Constants.BlackBrush, leftRect );
					g.DrawString( Movie.Rating, Constants.FontNormal, Constants.BlackBrush, leftRect, sf );

					g.DrawString( Strings.Runtime, Constants.FontBold, Constants.BlackBrush, rightRect );
					g.DrawString( Movie.Runtime, Constants.FontNormal, Constants.BlackBrush, rightRect, sf );
					rect.Y += Constants.FontBoldHeight + 4;
				}
				else
				{
					g.DrawString( Strings.Rating, Constants.FontBold, Constants.BlackBrush, rect );
					g.DrawString( Movie.Rating, Constants.FontNormal, Constants.BlackBrush, rect, sf );
					rect.Y += Constants.FontBoldHeight;

					g.DrawString( Strings.Runtime, Constants.FontBold, Constants.BlackBrush, rect );
					g.DrawString( Movie.Runtime, Constants.FontNormal, Constants.BlackBrush, rect, sf );
					rect.Y += Constants.FontBoldHeight + 4;
				}

				// The separator starts at the left edge rather than the margin and ends at
				// rect.Right, 2 pixels short of the right edge.
				g.DrawLine(Constants.SeparatorLinePen, 0, rect.Y, rect.Right, rect.Y);
				rect.Y += 4;
			}

			if( Theater != null )
			{
				// reduced height variation		Theater Name, Date on same line
				if( RenderReduced == true )
				{
					// In the reduced layout the theater name and date share one line, so the
					// standard layout's TicketDate row is not drawn.
					g.DrawString( Theater.Name, Constants.FontBold, Constants.BlackBrush, rect );
					g.DrawString( string.Format( "{0}, {1}", this.Date.DayOfWeek, this.Date.ToShortDateString() ),
									Constants.FontNormal, Constants.BlackBrush, rect, sf );
					rect.Y += Constants.FontBoldHeight;

					g.DrawString( Theater.Location, Constants.FontNormal, Constants.BlackBrush, rect );
					rect.Y += Constants.FontNormalHeight;

					g.DrawString( string.Format( "{0}, {1}", Theater.City, Theater.State ),
									Constants.FontNormal, Constants.BlackBrush, rect );
					rect.Y += Constants.FontNormalHeight;

					g.DrawString( Strings.MovieLine, Constants.FontNormal, Constants.BlackBrush, rect );
					g.DrawString( Theater.MovieLine, Constants.FontNormal, Constants.BlackBrush, rect, sf );
					rect.Y += Constants.FontBoldHeight + 4;
				}
				else	// standard height variation
				{
					g.DrawString( Theater.Name, Constants.FontBold, Constants.BlackBrush, rect );
					rect.Y += Constants.FontBoldHeight;

					g.DrawString( Theater.Location, Constants.FontNormal, Constants.BlackBrush, rect );
					rect.Y += Constants.FontNormalHeight;

					g.DrawString( string.Format( "{0}, {1}", Theater.City, Theater.State ),
									Constants.FontNormal, Constants.BlackBrush, rect );
					rect.Y += Constants.FontNormalHeight;

					g.DrawString( Strings.MovieLine, Constants.FontNormal, Constants.BlackBrush, rect );
					g.DrawString( Theater.MovieLine, Constants.FontNormal, Constants.BlackBrush, rect, sf );
					rect.Y += Constants.FontNormalHeight;

					g.DrawString( Strings.TicketDate, Constants.FontBold, Constants.BlackBrush, rect );
					g.DrawString( string.Format( "{0}, {1}", this.Date.DayOfWeek, this.Date.ToShortDateString() ),
									Constants.FontNormal, Constants.BlackBrush, rect, sf );
					rect.Y += Constants.FontBoldHeight + 4;
				}

				g.DrawLine( Constants.SeparatorLinePen, 0, rect.Y, rect.Right, rect.Y );
				rect.Y += 4;
			}

			// Drawn whether or not Movie or Theater is set; with both null it is the only text.
			g.DrawString( Strings.SelectDesiredTime, Constants.FontNormal, Constants.BlackBrush, rect );
			rect.Y += Constants.FontNormalHeight;


			if( memGraphics.CanDoubleBuffer() )
				memGraphics.Render( e.Graphics );
			sf.Dispose();

			// The control's height follows the blocks and layout just drawn, so the first paint
			// may change it from its starting size.
			this.Height = rect.Y;
		}

		protected override void Dispose( bool disposing )
		{
			// The buffer is disposed even when disposing is false, then set to null so a repeated
			// Dispose skips it.
			if( memGraphics != null ) { memGraphics.Dispose(); memGraphics = null; }
			if( disposing ) if ( components != null ) components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		}
		#endregion
	}
}
