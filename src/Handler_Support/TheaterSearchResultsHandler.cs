/*
 * Shows theater search results with a check box on each, and adds the checked theaters to the
 * saved "my theaters". Initialize loads the results into the base item list and a parallel list of
 * check states, all unchecked. ToggleItemCheck flips one state by index. ApplySearchResults copies
 * the checked theaters into MyTheaters. Drawing reads both lists at the same index, so they must
 * stay the same length and order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PEXShared.Miscellaneous;
using PEXShared;

namespace Showbiz.Handler_Support
{
    public class TheaterSearchResultsHandler : PEXShared.Handler_Support.BaseListHandler
    {
        protected Image imgCheckOn = null;
        protected Image imgCheckOff = null;
        /// <summary>
        /// One flag per entry in _Items, at the same index; only Initialize adds to it.
        /// </summary>
        private List<bool> CheckStateItems = new List<bool>();

        public TheaterSearchResultsHandler()
        {
            // Both images are loaded from embedded resource names when the handler is built.
            this.imgCheckOn = Utility.LoadImage("ExpressResources.Shared.check_on.png");
            this.imgCheckOff = Utility.LoadImage("ExpressResources.Shared.check_off.png");
            // Four rows of normal text height plus 4 scaled pixels, the same layout as
            // MyTheaterHandler.
            _ItemSize = PEXShared.Miscellaneous.Constants.FontNormalHeight * 4 + Configuration.ScaleY(4);
        }

        public override string ToString()
        {
            return "TheaterSearchResultsHandler";
        }

        #region Misc Functions

        public void Initialize(List<PEXShared.Data.ShowbizTheater> list)
        {
            // Both lists are cleared together so their indexes line up again.
            this.Clear();
            this.CheckStateItems.Clear();

            foreach (PEXShared.Data.ShowbizTheater entry in list)
            {
                this.CheckStateItems.Add(false);
                this._Items.Add(entry);
            }
        }

        /// <summary>
        /// Adds each checked theater under its ID and skips IDs already saved. Theaters left
        /// unchecked are never removed from MyTheaters.
        /// </summary>
        public void ApplySearchResults()
        {
            for (int i = 0; i < CheckStateItems.Count; i++)
            {
                if (CheckStateItems[i])
                {
                    PEXShared.Data.ShowbizTheater t = this._Items[i] as PEXShared.Data.ShowbizTheater;
                    if (PEXShared.Data.ShowbizSettings.Instance.MyTheaters.ContainsKey(t.ID) == false)
                    {
                        PEXShared.Data.ShowbizSettings.Instance.MyTheaters.Add(t.ID, t);
                    }
                }
            }
        }

        public void ToggleItemCheck(int ndx)
        {
            // An index outside the list is ignored.
            if (ndx >= 0 && ndx < this.CheckStateItems.Count)
            {
                this.CheckStateItems[ndx] = !this.CheckStateItems[ndx];
            }
        }
        #endregion

        #region OnDraw...
        protected override void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx)
        {
            PEXShared.Data.ShowbizTheater theater = this._Items[ndx] as PEXShared.Data.ShowbizTheater;
            if (theater == null)
                return;

            // Read at the same index as the theater, which depends on the two lists staying
            // parallel.
            bool bChecked = this.CheckStateItems[ndx];

            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;

            // Both images are centered using the unchecked image's height, so they are drawn in
            // the same place.
            if (bChecked)
                g.DrawImage(imgCheckOn, rc.X + Configuration.ScaleX(2), rc.Y + (rc.Height / 2 - imgCheckOff.Height / 2));
            else
                g.DrawImage(imgCheckOff, rc.X + Configuration.ScaleX(2), rc.Y + (rc.Height / 2 - imgCheckOff.Height / 2));

            Rectangle rcString = rc;
            // Text starts after the image width plus 8 scaled pixels.
            rcString.X += imgCheckOff.Width + Configuration.ScaleX(8);

            g.DrawString(theater.Name, Constants.FontBold, Constants.BlackBrush, rcString, sf);
            rcString.Y += Constants.FontNormalHeight;
            g.DrawString(theater.Location, Constants.FontNormal, Constants.BlackBrush, rcString, sf);
            rcString.Y += Constants.FontNormalHeight;
            g.DrawString(theater.City + ", " + theater.State, Constants.FontNormal, Constants.BlackBrush, rcString, sf);
            rcString.Y += Constants.FontNormalHeight;
            g.DrawString(theater.MovieLine, Constants.FontNormal, Constants.BlackBrush, rcString, sf);
            
            // A separator is drawn along the bottom pixel of every item.
            g.DrawLine(Constants.SeparatorLinePen, 0, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
        }
        #endregion

    }
}
