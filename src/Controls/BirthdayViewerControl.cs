/*
 * Draws a scrollable page of celebrity birthday text taken from AstrologySettings.Instance. The
 * page has a bold header, one line per celebrity, a second bold header and a word-wrapped
 * greeting. Painting goes through a DBGraphics off-screen buffer when that is possible. Each paint
 * resizes a 1-pixel hidden panel to the drawn height, so AutoScroll takes its scroll range from
 * that panel. MoveDown and MoveUp page through that range by changing AutoScrollPosition, and the
 * other ISupportTabbing members report input as unhandled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PEXShared;
using PEXShared.Controls;
using PEXShared.Data;
using PEXShared.Handler_Support;
using PEXShared.Miscellaneous;
using PEXShared.Interfaces;

namespace Showbiz.Controls
{
	/// <summary>
	/// Summary description for BirthdayViewerControl.
	/// </summary>
	public class BirthdayViewerControl : System.Windows.Forms.UserControl, ISupportTabbing
	{
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Off-screen buffer kept across paints; OnPaint hands it the current client size at the
        /// start of every paint.
        /// </summary>
        private DBGraphics memGraphics = new DBGraphics();
		
		protected override void Dispose( bool disposing )
		{
			// The buffer is released whether or not disposing is true, and nulling it makes a
			// second Dispose call skip it.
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
		/// Never drawn; its height is the only thing that tells AutoScroll how tall the content is.
		/// </summary>
		private System.Windows.Forms.Panel hiddenPanel = new Panel();

		public BirthdayViewerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			hiddenPanel.Location = new Point( 0, 0 );
			hiddenPanel.Size = new Size( 1, 1 );
			this.Controls.Add( hiddenPanel );
			
			this.AutoScroll = true;
		}

		/// <summary>
		/// Left empty so no separate erase happens; OnPaint fills the whole client area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			memGraphics.CreateDoubleBuffer( e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height );
			Graphics g = e.Graphics;
			if( memGraphics.CanDoubleBuffer() )
				g = memGraphics.g;

			g.FillRectangle( Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height );

			// MeasureTrailingSpaces makes each word's measured width include the space appended to
			// it below, so consecutive words keep their gap.
			StringFormat sf = new StringFormat( StringFormatFlags.MeasureTrailingSpaces );

			Rectangle rc = this.ClientRectangle;
			rc.X = Configuration.ScaleX( 5 );
			rc.Width = this.DisplayRectangle.Width - Configuration.ScaleX( 10 );

			// AutoScrollPosition.Y is zero or negative, so adding it shifts all drawing up by the
			// scrolled distance.
			rc.Y = AutoScrollPosition.Y + Configuration.ScaleY( 5 );
			// Two bold lines of room let a long header wrap once.
			rc.Height = Constants.FontBoldHeight * 2;
			g.DrawString( AstrologySettings.Instance.CelebrityBirthdayHeader, Constants.FontBold, Constants.BlackBrush, rc );

			rc.Y += rc.Height;
			rc.Height = Constants.FontNormalHeight;
			foreach( string person in AstrologySettings.Instance.CelebrityBirthdays )
			{
				g.DrawString( person, Constants.FontNormal, Constants.BlackBrush, rc );
				rc.Y += rc.Height;
			}

			// Leaves one blank normal line between the celebrity list and the second header.
			rc.Y += rc.Height;
			rc.Height = Constants.FontBoldHeight;
			g.DrawString( AstrologySettings.Instance.HappyBirthdayHeader, Constants.FontBold, Constants.BlackBrush, rc );

			rc.Y += rc.Height;
			rc.Height = Constants.FontNormalHeight;
			string s = AstrologySettings.Instance.HappyBirthdayMessage;
            // Manual word wrap: each word plus a space is placed after the previous one, and when
            // it would pass rc.Right, x returns to the left margin and y moves down a line. With a
            // right edge of 230, x at 200 and a 40-pixel word, 240 exceeds 230, so the word starts
            // the next line.
            string[] items = s.Split( ' ' );
			int nStart = Configuration.ScaleX( 5 );
            foreach( string item in items )
			{
                string s2 = item + " ";
                int nWidth = g.MeasureString( s2, Constants.FontNormal, PointF.Empty, sf ).ToSize().Width;
                if( nStart + nWidth > rc.Right )
                {
                    nStart = Configuration.ScaleX( 5 );
                    rc.Y += rc.Height;
                }
                g.DrawString( s2, Constants.FontNormal, Constants.BlackBrush, new Rectangle( nStart, rc.Y, nWidth, rc.Height ) );

                nStart += nWidth;
            }
            rc.Y += rc.Height;

			// Subtracting the scroll offset gives the content height in unscrolled terms. Scrolled
			// 100 pixels down (Y = -100) with drawing ending at 300, the panel becomes 400 tall.
			hiddenPanel.Size = new Size( 1, rc.Y - AutoScrollPosition.Y );
			if( this.DisplayRectangle.Width - Configuration.ScaleX( 10 ) != rc.Width )
				Invalidate(); // the scrollbar came or went: again, to the width it leaves

			if( memGraphics.CanDoubleBuffer() )
				memGraphics.Render( e.Graphics );
		}

		public bool MoveDown()
		{
			// The getter returns a negative offset while the setter takes a positive one, hence
			// Math.Abs. The target is one client height down less 20 pixels of overlap: from -100
			// with a 200-pixel view, 280. At the bottom the position stays put, so false is
			// returned.
			int nOldY = this.AutoScrollPosition.Y;
			int nNewY = Math.Abs(this.AutoScrollPosition.Y);
			nNewY += this.ClientRectangle.Height - 20;
			
			this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, nNewY);
			return this.AutoScrollPosition.Y != nOldY;
		}
		public bool MoveUp()
		{
			// At the top nothing moves; otherwise the view goes up one client height plus 10.
			if( AutoScrollPosition.Y != 0 )
			{
				int nNewY = Math.Abs( this.AutoScrollPosition.Y );
				nNewY -= this.ClientRectangle.Height + 10;
				this.AutoScrollPosition = new Point( this.AutoScrollPosition.X, nNewY );
				return true;
			}
			return false;
		}

		/// <summary>
		/// Horizontal moves, Action and keys are not used by this page.
		/// </summary>
		public bool MoveLeft( bool bRocker )
		{ return false; }
		public bool MoveRight( bool bRocker )
		{ return false; }
		public bool Action()
		{ return false; }
		public bool SetFocus()
		{ return true; }
		public bool LoseFocus()
		{ return true; }
		public bool HandleKey( KeyEventArgs e )
		{ return false; }
	}
}
