/*
 * Shows a movie's name in bold and its review text below it in a scrollable view that it draws
 * itself. Setting Movie or resizing rewraps the text to the current width into a list of line
 * items and sums their heights. A hidden panel that is one pixel wide and as tall as that sum
 * gives AutoScroll its vertical range. OnPaint draws only the lines inside the visible area,
 * offset by the scroll position, through a double buffer when one is available. MoveUp and
 * MoveDown page through the text for tab-style navigation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PEXShared;
using System.Drawing.Drawing2D;
using PEXShared.Miscellaneous;

namespace Showbiz.Controls
{
    public class MovieReviewControl : UserControl, PEXShared.Interfaces.ISupportTabbing
    {
        /// <summary>
        /// One wrapped line: whichFont 0 draws bold, 1 normal, and 2 a separator line in OnPaint;
        /// height is the vertical space that line takes.
        /// </summary>
        class LineItem
        {
            public int whichFont;
            public int height;
            public string text = String.Empty;
            public LineItem(string txt, int fnt, int ht)
            {
                this.text = txt;
                this.whichFont = fnt;
                this.height = ht;
            }
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private List<LineItem> allLines = new List<LineItem>();
        /// <summary>
        /// Its height is set to TotalHeight, so the scroll range of the control matches the wrapped
        /// text.
        /// </summary>
        private System.Windows.Forms.Panel hiddenPanel = new Panel();
        private int TotalHeight;
        /// <summary>
        /// Off-screen buffer for OnPaint; Dispose releases it whether or not disposing is true.
        /// </summary>
        private PEXShared.Miscellaneous.DBGraphics memGraphics = new PEXShared.Miscellaneous.DBGraphics();

        public MovieReviewControl()
        {
            InitializeComponent();

            this.hiddenPanel.Location = new System.Drawing.Point(0,0);
            this.hiddenPanel.Size = new System.Drawing.Size(1, 1);
            this.Controls.Add(hiddenPanel);
            this.AutoScroll = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.memGraphics != null)
            {
                this.memGraphics.Dispose();
                this.memGraphics = null;
            }

            if (disposing && (components != null))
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

        private PEXShared.Data.ShowbizMovie _Movie = null;
        public PEXShared.Data.ShowbizMovie Movie
        {
            get { return _Movie; }
            // Rewraps, resets to the top, then runs OnResize again, because a scrollbar that
            // appears narrows DisplayRectangle and the text must wrap to the new width.
            set 
            {
                _Movie = value;
                this.TotalHeight = CalcTotalHeight();
                hiddenPanel.Size = new Size(1, this.TotalHeight);
                this.AutoScrollPosition = new Point(0, 0);
                OnResize(EventArgs.Empty); // again, to the width the scrollbar now leaves
            }
        }

        /// <summary>
        /// Rebuilds allLines by wrapping the title in bold and the review plus full review in
        /// normal font to the display width minus 4 scaled pixels. It returns the sum of line
        /// heights plus 50 scaled pixels; two bold lines of 16 and ten normal lines of 12 give 152
        /// plus that margin.
        /// </summary>
        private int CalcTotalHeight()
        {
            int height = 0;

            // A temporary control supplies a Graphics for measuring text; it and the Graphics are
            // both disposed before returning.
            using (Control ctrl = new Control())
            {
                Graphics g = ctrl.CreateGraphics();

                this.allLines.Clear();

                List<string> arLines = Utility.SegmentStringAcrossLines(g, PEXShared.Miscellaneous.Constants.FontBold, this.Movie.Name, (this.DisplayRectangle.Width - Configuration.ScaleX(4)));
                for (int i = 0; i < arLines.Count; i++)
                {
                    this.allLines.Add(new LineItem(arLines[i], 0, PEXShared.Miscellaneous.Constants.FontBoldHeight));
                }
                string review = this.Movie.Review + this.Movie.FullReview;
                // An empty review adds no normal lines, leaving only the title.
                if (review != String.Empty)
                {
                    arLines = Utility.SegmentStringAcrossLines(g, PEXShared.Miscellaneous.Constants.FontNormal, review, (this.DisplayRectangle.Width - Configuration.ScaleX(4)));
                    for (int i = 0; i < arLines.Count; i++)
                    {
                        this.allLines.Add(new LineItem(arLines[i], 1, PEXShared.Miscellaneous.Constants.FontNormalHeight));
                    }
                }
                g.Dispose();
            }

            for (int i = 0; i < this.allLines.Count; i++)
            {
                height += allLines[i].height;
            }
            height += Configuration.ScaleY(50);

            return height;
        }

        protected override void OnResize(EventArgs e)
        {
            // Rewraps only while visible with a movie set; the scroll position returns to the top
            // each time.
            if (this.Visible && this.Movie != null)
            {
                this.TotalHeight = CalcTotalHeight();
                hiddenPanel.Size = new Size(1, this.TotalHeight);
                this.AutoScrollPosition = new Point(0, 0);
            }
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            memGraphics.CreateDoubleBuffer(e.Graphics, this.ClientRectangle.Width, this.ClientRectangle.Height);
            Graphics g = e.Graphics;
            // Drawing goes to the buffer if it can be created, else straight to the screen.
            if (memGraphics.CanDoubleBuffer())
                g = memGraphics.g;

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            g.FillRectangle(Constants.WhiteBrush, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

            Rectangle rc = this.ClientRectangle;
            // AutoScrollPosition.Y is zero or negative, so lines scrolled above the view start at
            // negative Y.
            rc.Y = this.AutoScrollPosition.Y;
            // Insets 2 scaled pixels on each side, matching the 4 taken off the wrap width.
            rc.Inflate(-Configuration.ScaleX(2), 0);

            for (int i = 0; i < this.allLines.Count; i++)
            {
                LineItem l = this.allLines[i];
                rc.Height = l.height;
                // Lines are in order, so the first one starting below the view ends the loop;
                // lines ending above the top are skipped but still advance rc.Y.
                if (rc.Top > this.ClientRectangle.Bottom)
                {
                    break;
                }
                if (rc.Bottom > 0)
                {
                    switch (l.whichFont)
                    {
                        case 0:
                            g.DrawString(l.text, PEXShared.Miscellaneous.Constants.FontBold, Constants.BlackBrush, rc);
                            break;

                        case 1:
                            g.DrawString(l.text, PEXShared.Miscellaneous.Constants.FontNormal, Constants.BlackBrush, rc);
                            break;

                        case 2:
                            g.DrawLine(Constants.SeparatorLinePen, 0, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
                            break;
                    }
                }
                rc.Y += l.height;
            }

            if (memGraphics.CanDoubleBuffer())
                memGraphics.Render(e.Graphics);
        }

        #region ISupportTabbing Members

        /// <summary>
        /// Scrolls down by a page.  Return true if the scroll position changed
        /// </summary>
        public bool MoveDown()
        {
            // AutoScrollPosition reads as a negative offset but is set with a positive one. The
            // move is one page less 20 pixels of overlap: at -100 with a 300-pixel view it asks
            // for 380. The position is kept within the scroll range, so at the bottom it stays the
            // same and false is returned.
            int y = this.AutoScrollPosition.Y;
            int ps = Math.Abs(this.AutoScrollPosition.Y);
            ps += ClientRectangle.Height - 20;
            this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, ps);
            return (this.AutoScrollPosition.Y != y);
        }

        /// <summary>
        /// Scrolls up by a page.  Return true if the view was not already at the top
        /// </summary>
        public bool MoveUp()
        {
            // Moves back one page plus 10 pixels: from -380 with a 300-pixel view it asks for 70.
            // It returns true whenever it started away from the top.
            if (this.AutoScrollPosition.Y != 0)
            {
                int ps = Math.Abs(this.AutoScrollPosition.Y);
                ps -= (this.ClientRectangle.Height + 10);
                this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, ps);
                return true;
            }
            return false;
        }

        /// <summary>
        /// No horizontal movement, so left and right are never taken.
        /// </summary>
        public bool MoveLeft(bool bRocker)
        {
            return false;
        }
        public bool MoveRight(bool bRocker)
        {
            return false;
        }

        /// <summary>
        /// Called when the user does a select.  Return true if the item wants to take action
        /// </summary>
        public bool Action()
        {
            return false;
        }

        /// <summary>
        /// Called when the item takes focus.  Return true if the item can gain focus
        /// </summary>
        public bool SetFocus()
        {
            // The view always accepts focus.
            return true;
        }
        /// <summary>
        /// Called when the item loses focus.  Return true if the item can lose focus
        /// </summary>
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
