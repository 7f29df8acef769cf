/*
 * Draws one movie's details as a scrollable page that the control paints itself, instead of
 * building a child control for each field. OnPaint lays out the title, running time, rating, the
 * optional labeled sections, a star row and the review from top to bottom, moving a single
 * rectangle down as it goes. A 1-pixel hidden panel is then stretched to the painted height so
 * that AutoScroll gets a scroll range. The current scroll offset sets where the next paint starts.
 * MoveDown and MoveUp page through that range for key navigation, and assigning Movie returns the
 * view to the top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Showbiz.Data;
using PEXShared.Data;
using PEXShared.Interfaces;
using PEXShared.Miscellaneous;
using System.Windows.Forms;

namespace Showbiz.Controls
{
    public class MovieDetailsControl : UserControl, ISupportTabbing
    {
        private IContainer components;
        /// <summary>
        /// Backing field for Movie; when it is null, OnPaint draws only the white background.
        /// </summary>
        protected ShowbizMovie _Movie = null;

        /// <summary>
        /// Star images for the rating row, loaded on the first paint; all three are set together,
        /// so only imgFull is checked before loading.
        /// </summary>
        protected Image imgFull = null;
        protected Image imgHalf = null;
        protected Image imgNone = null;

        /// <summary>
        /// Sits at (0,0) with width 1; OnPaint sets its height to the full content height, and that
        /// height is what gives AutoScroll a scroll range.
        /// </summary>
        private Panel hiddenPanel = new Panel();

        /// <summary>
        /// Off-screen buffer, recreated at the client size on each paint and released in Dispose.
        /// </summary>
        public DBGraphics memGraphics = new DBGraphics();

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The buffer is released whether or not disposing is true, and setting it to null
            // keeps a second Dispose call from releasing it again.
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

        public ShowbizMovie Movie
        {
            get { return _Movie; }
            set
            {
                _Movie = value;
                // Scrolls back to the top so a newly assigned movie starts at its title; the
                // setter itself does not request a repaint.
                this.AutoScrollPosition = new Point(0, 0);
            }
        }

        public MovieDetailsControl()
        {
            InitializeComponent();

            this.hiddenPanel.Location = new Point(0, 0);
            this.hiddenPanel.Size = new Size(1, 1);
            this.Controls.Add(this.hiddenPanel);
            // AutoScroll takes its range from child controls, and hiddenPanel is the only child
            // added here.
            this.AutoScroll = true;
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area with white first, so erasing here
        /// would only paint the background twice.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do nothing.
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.imgFull == null)
            {
                this.imgFull = Utility.LoadImage("ExpressResources.Showbiz.star_full.png");
                this.imgHalf = Utility.LoadImage("ExpressResources.Showbiz.star_half.png");
                this.imgNone = Utility.LoadImage("ExpressResources.Showbiz.star_outline.png");
            }

            memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);

            Brush black = Constants.BlackBrush;

            StringBuilder sb = new StringBuilder();
            Graphics g = e.Graphics;
            // Drawing goes to the off-screen buffer when one could be created and otherwise
            // straight to the screen; the same test at the end copies the buffer out with Render.
            if (memGraphics.CanDoubleBuffer())
                g = memGraphics.g;

            // draw whole background color
            g.FillRectangle(Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

            // Light gray fill behind each section heading; it is created on each paint and
            // disposed at the end, while the Constants brushes are not disposed here.
            SolidBrush backgroundBrush = new SolidBrush(Color.LightGray);
            StringFormat sf = new StringFormat();

            Rectangle r = this.ClientRectangle;
            r.X += Configuration.ScaleX(5);
            // Content width is DisplayRectangle less two scaled 5-pixel margins; the check near
            // the end compares against this same expression.
            r.Width = this.DisplayRectangle.Width - Configuration.ScaleX(10);

            // Normal rect
            r.Y = this.AutoScrollPosition.Y;
            // r.Y starts at the scroll offset, which is zero or negative, so content scrolled past
            // the top is drawn above the visible area; each label row is one bold line tall.
            r.Height = Constants.FontBoldHeight;

            if (this.Movie != null)
            {
                // title
                r.Y = Utility.WrapString(
                    g,
                    this.Movie.Name,
                    r,
                    Constants.FontBold,
                    Constants.BlackBrush,
                    2, 0);

                // movie length
                sf.Alignment = StringAlignment.Near;
                // One format object is reused for every label below; the vertical centering set
                // here stays in effect while only the horizontal alignment changes.
                sf.LineAlignment = StringAlignment.Center;

                g.DrawString(
                    Strings.RunningTime,
                    Constants.FontBold,
                    black,
                    r, sf);

                // Far alignment in the same rectangle puts the value at the right edge of the row
                // whose label was drawn at the left edge.
                sf.Alignment = StringAlignment.Far;
                g.DrawString(
                    this.Movie.Runtime,
                    Constants.FontNormal,
                    black,
                    r, sf);

                r.Y += Constants.FontBoldHeight;

                // rating
                sf.Alignment = StringAlignment.Near;
                g.DrawString(
                    Showbiz.Data.Strings.Rating,
                    Constants.FontBold,
                    black,
                    r, sf);

                sf.Alignment = StringAlignment.Far;
                g.DrawString(
                    this.Movie.Rating,
                    Constants.FontNormal,
                    black,
                    r, sf);

                r.Y += Constants.FontBoldHeight;
                // A half-row gap separates the rating row from the optional sections.
                r.Y += Constants.FontBoldHeight / 2;

                // Each optional section is drawn only when its value is non-empty, so a missing
                // field leaves no gap. A section is a gray band holding the heading, indented by a
                // scaled 5 pixels, and then the value wrapped in the normal font one bold row
                // lower. The band is r.Height tall. That is the bold height for the first section
                // drawn and the normal height for later ones, because each section leaves r.Height
                // at FontNormalHeight.
                if (this.Movie.Advisory.Length > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    Rectangle sub = r;
                    sub.X += Configuration.ScaleX(5);
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(
                        Showbiz.Data.Strings.Advisory,
                        Constants.FontBold,
                        black,
                        sub, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    // WrapString returns the Y just below the wrapped text, and that Y becomes the
                    // start of the next section.
                    r.Height = Constants.FontNormalHeight;
                    r.Y = Utility.WrapString(
                        g,
                        this.Movie.Advisory,
                        r);
                }
                if (this.Movie.Actors.Count > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    Rectangle sub = r;
                    sub.X += Configuration.ScaleX(5);
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(
                        Showbiz.Data.Strings.Cast,
                        Constants.FontBold,
                        black,
                        sub, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    r.Height = Constants.FontNormalHeight;

                    // Joins the actors with commas; the loop leaves a trailing comma that the next
                    // step removes, so actors A and B become "A,B".
                    foreach (string sActor in this.Movie.Actors)
                    {
                        sb.Append(sActor);
                        sb.Append(",");
                    }
                    if (sb.Length > 0)
                        sb.Length -= 1;
                    r.Y = Utility.WrapString(
                        g,
                        sb.ToString(),
                        r);
                }
                // Director, Writer, Producer, Distributor and Release follow the same
                // band-and-value pattern, in this fixed order.
                if (this.Movie.Director.Length > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    Rectangle sub = r;
                    sub.X += Configuration.ScaleX(5);
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(
                        Showbiz.Data.Strings.Director,
                        Constants.FontBold,
                        black,
                        sub, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    r.Height = Constants.FontNormalHeight;
                    r.Y = Utility.WrapString(
                        g,
                        this.Movie.Director,
                        r);
                }
                if (this.Movie.Writer.Length > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    Rectangle sub = r;
                    sub.X += Configuration.ScaleX(5);
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(
                        Showbiz.Data.Strings.Writer,
                        Constants.FontBold,
                        black,
                        sub, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    r.Height = Constants.FontNormalHeight;
                    r.Y = Utility.WrapString(
                        g,
                        this.Movie.Writer,
                        r);
                }
                if (this.Movie.Producer.Length > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    Rectangle sub = r;
                    sub.X += Configuration.ScaleX(5);
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(
                        Showbiz.Data.Strings.Producer,
                        Constants.FontBold,
                        black,
                        sub, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    r.Height = Constants.FontNormalHeight;
                    r.Y = Utility.WrapString(
                        g,
                        this.Movie.Producer,
                        r);
                }
                if (this.Movie.Distributor.Length > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    Rectangle sub = r;
                    sub.X += Configuration.ScaleX(5);
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(
                        Showbiz.Data.Strings.Distributor,
                        Constants.FontBold,
                        black,
                        sub, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    r.Height = Constants.FontNormalHeight;
                    r.Y = Utility.WrapString(
                        g,
                        this.Movie.Distributor,
                        r);
                }
                if (this.Movie.Release.Length > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    Rectangle sub = r;
                    sub.X += Configuration.ScaleX(5);
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(
                        Showbiz.Data.Strings.ReleaseDate,
                        Constants.FontBold,
                        black,
                        sub, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    r.Height = Constants.FontNormalHeight;
                    r.Y = Utility.WrapString(
                        g,
                        this.Movie.Release,
                        r);
                }
                // Unlike the sections above, this heading is centered across the full band, and
                // the value is drawn as a row of star images.
                if (this.Movie.Stars.Length > 0)
                {
                    g.FillRectangle(backgroundBrush, r);
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(
                        Showbiz.Data.Strings.Stars,
                        Constants.FontBold,
                        black,
                        r, sf);

                    // skip past the title
                    r.Y += Constants.FontBoldHeight;

                    r.Height = Constants.FontNormalHeight;

                    // Stars is read as whole.fraction. The part before the dot gives the number of
                    // full stars, and a half star is shown only when the part after the dot is
                    // exactly 5. For "2.5", full = 2 and half = 1; for "3" or "3.25", half = 0.
                    string[] sStars = this.Movie.Stars.Split('.');
                    int full = Utility.ParseInteger(sStars[0]);
                    int half = 0;
                    if (sStars.Length > 1)
                    {
                        half = Utility.ParseInteger(sStars[1]);
                    }
                    if (half == 5)
                        half = 1;
                    else
                        half = 0;

                    // Centers a row four star widths wide within r; for example, width 200 with
                    // 16-pixel stars puts the row 100 - 32 = 68 pixels right of r.Left.
                    int startX = r.Left + (r.Width / 2 - (this.imgFull.Width * 4) / 2);
                    for (int i = 0; i < full; i++)
                        g.DrawImage(this.imgFull, startX + i * this.imgFull.Width, r.Y);
                    startX += full * this.imgFull.Width;

                    for (int i = 0; i < half; i++)
                        g.DrawImage(this.imgHalf, startX + i * this.imgHalf.Width, r.Y);
                    startX += half * this.imgHalf.Width;

                    // Outline stars fill the remaining slots up to four; with full = 2 and half =
                    // 1, one outline star is drawn.
                    for (int i = full + half; i < 4; i++)
                        g.DrawImage(this.imgNone, startX + (i - full - half) * this.imgNone.Width, r.Y);

                    // skip past the stars
                    r.Y += this.imgFull.Height + Constants.FontNormalHeight / 2;
                }
                // The review comes after a gray rule drawn across the content width and a half-row
                // gap.
                if (this.Movie.Review.Length > 0)
                {
                    // Line
                    g.DrawLine(
                        Constants.GrayPen,
                        r.X, r.Y,
                        r.Right, r.Y);

                    r.Y += Constants.FontNormalHeight / 2;

                    // remove any extra CRs embedded in the string
                    string sReview = this.Movie.Review.Replace("\n", string.Empty);
                    r.Y = Utility.WrapString(
                        g,
                        sReview,
                        r);
                }
            }

            // Content height is r.Y plus the current scroll distance, because r.Y began at the
            // negative scroll offset. Scrolled 100 pixels with r.Y ending at 250, the panel
            // becomes 350 tall. With no movie this comes to zero.
            this.hiddenPanel.Size = new Size(1, r.Y + Math.Abs(this.AutoScrollPosition.Y));
            if (this.DisplayRectangle.Width - Configuration.ScaleX(10) != r.Width)
                Invalidate(); // the scrollbar came or went: again, to the width it leaves

            if (memGraphics.CanDoubleBuffer())
                memGraphics.Render(e.Graphics);

            backgroundBrush.Dispose();
            sf.Dispose();
        }

        #region ISupportTabbing Members

        /// <summary>
        /// Pages down by the client height less 20 pixels of overlap. AutoScrollPosition is read
        /// back as a negative offset but set with a positive one, and WinForms clamps it to the
        /// scroll range. At the bottom the position therefore stays the same and false is returned.
        /// From the top with a 200-pixel client, the position reads -180 afterwards and true is
        /// returned.
        /// </summary>
        public bool MoveDown()
        {
            int curY = this.AutoScrollPosition.Y;
            int scrollY = Math.Abs(this.AutoScrollPosition.Y);

            scrollY += this.ClientRectangle.Height - 20;

            this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, scrollY);
            return this.AutoScrollPosition.Y != curY;
        }

        /// <summary>
        /// Pages up by the client height plus a scaled 10 pixels, a larger step than MoveDown
        /// takes; a negative target clamps to the top. It returns true whenever the view was not
        /// already at the top.
        /// </summary>
        public bool MoveUp()
        {
            if (this.AutoScrollPosition.Y != 0)
            {
                int y = Math.Abs(this.AutoScrollPosition.Y);
                y -= this.ClientRectangle.Height + Configuration.ScaleY(10);
                this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, y);
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// This page has no sideways movement and no action, so these calls report the input as
        /// unhandled.
        /// </summary>
        public bool MoveLeft(bool bRocker)
        {
            return false;
        }

        public bool MoveRight(bool bRocker)
        {
            return false;
        }

        public bool Action()
        {
            return false;
        }

        /// <summary>
        /// Focus changes need no work here and are always reported as handled.
        /// </summary>
        public bool SetFocus()
        {
            return true;
        }

        public bool LoseFocus()
        {
            return true;
        }

        public bool HandleKey(KeyEventArgs e)
        {
            return false;
        }
        #endregion
    }
}
