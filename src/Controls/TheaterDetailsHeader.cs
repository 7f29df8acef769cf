/*
 * Paints a theater's name, street location, city and state, and its movie line into a fixed
 * header, with separator lines under the name and along the bottom edge. Drawing goes through an
 * off-screen buffer when one is available. While Theater is null, only a white background is
 * drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PEXShared.Data;
using PEXShared.Miscellaneous;

namespace Showbiz.Controls
{
    public class TheaterDetailsHeader : UserControl
    {
        private IContainer components;
        /// <summary>
        /// Plain fields, so assigning them does not repaint the header.
        /// </summary>
        public ShowbizTheater Theater = null;
        public ShowbizMovie Movie = null;
        private DBGraphics memGraphics = new DBGraphics();
        private Size thisSize = new Size(0, 0);

        public TheaterDetailsHeader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do nothing
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);
            Graphics g = e.Graphics;
            if (memGraphics.CanDoubleBuffer())
                g = memGraphics.g;

            // draw whole background color
            g.FillRectangle(Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

            // only do the rest if we actually have info
            if (Theater != null)
            {
                // normal rect
                Rectangle r = this.ClientRectangle;
                // Each text row is one line tall in its font, starting 2 scaled pixels in from the
                // top-left corner.
                r.Height = Constants.FontBoldHeight;
                r.X += Configuration.ScaleX(2);
                r.Y += Configuration.ScaleY(2);

                g.DrawString(
                    Theater.Name,
                    Constants.FontBold,
                    Constants.BlackBrush,
                    r);

                // line
                r.Y += Constants.FontBoldHeight;
                // The separator starts at x = 0, ignoring the 2-pixel text indent.
                g.DrawLine(
                    Constants.SeparatorLinePen,
                    0, r.Y,
                    r.Right, r.Y);

                // location
                r.Y += Configuration.ScaleY(6);
                g.DrawString(
                    Theater.Location,
                    Constants.FontNormal,
                    Constants.BlackBrush,
                    r);

                // city and state
                r.Y += Constants.FontNormalHeight;
                string sCityState = string.Format("{0}, {1}", Theater.City, Theater.State);
                g.DrawString(
                    sCityState,
                    Constants.FontNormal,
                    Constants.BlackBrush,
                    r);

                r.Y += Constants.FontNormalHeight;
                if (Configuration.IsPortraitScreen)
                {
                    r.Y += Constants.FontNormalHeight; // add some room for arrows in portrait mode
                }

                // Theater.MovieLine is inserted into the localized MovieLineFormat text.
                string sMovieLine = String.Format(Data.Strings.MovieLineFormat, Theater.MovieLine);
                g.DrawString(sMovieLine, Constants.FontBold, Constants.BlackBrush, r);
                r.Y += Constants.FontNormalHeight;

                // line
                g.DrawLine(
                    Constants.SeparatorLinePen,
                    0, this.ClientRectangle.Bottom - 1,
                    r.Right, this.ClientRectangle.Bottom - 1);
            }

            // Copies the buffered image to the screen; without a buffer, the drawing has already
            // gone to the screen directly.
            if (memGraphics.CanDoubleBuffer())
                memGraphics.Render(e.Graphics);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The buffer is released even when disposing is false, and set to null so that a
            // repeated call skips it.
            if (this.memGraphics != null)
            {
                this.memGraphics.Dispose();
                this.memGraphics = null;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        }
        #endregion
    }
}
