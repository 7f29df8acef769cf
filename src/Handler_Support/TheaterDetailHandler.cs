/*
 * Lists the movies playing at one theater in name order, one text row each. Setting Theater clears
 * the list and fills it from the theater's show dates, finding each movie in the shared settings
 * by the show date's ID, then sorts it with SortMoviesByName. OnDrawItem draws only the movie
 * name.
 */
using System;
using PEXShared;
using PEXShared.Miscellaneous;
using System.Drawing;

namespace Showbiz.Handler_Support
{
    class TheaterDetailHandler : PEXShared.Handler_Support.BaseListHandler
    {
        /// <summary>
        /// Orders by name with string.CompareTo; both items are expected to be movies.
        /// </summary>
        private static int SortMoviesByName(object ob1, object ob2)
        {
            PEXShared.Data.ShowbizMovie m1 = ob1 as PEXShared.Data.ShowbizMovie;
            PEXShared.Data.ShowbizMovie m2 = ob2 as PEXShared.Data.ShowbizMovie;
            return m1.Name.CompareTo(m2.Name);
        }

        private PEXShared.Data.ShowbizTheater _Theater = null;
        public PEXShared.Data.ShowbizTheater Theater
        {
            get { return this._Theater; }
            set 
            {
                this._Theater = value;
                this.Clear();

                // Only back-to-back repeats of a movie are skipped: IDs A, A, B, A add A, B, A.
                // Any exception ends the loop quietly, keeping the movies added so far.
                try
                {
                    string savID = string.Empty;
                    foreach (PEXShared.Data.ShowbizMovieShowdate sd in this._Theater.ShowDates.Values)
                    {
                        PEXShared.Data.ShowbizMovie movie = PEXShared.Data.ShowbizSettings.Instance.Movies[sd.ID];
                        if (movie != null && movie.ID.Equals(savID) == false)
                        {
                            this._Items.Add(movie);
                            savID = movie.ID;
                        }
                    }
                }
                catch { }
                if (this._Items.Count > 0)
                    this._Items.Sort(SortMoviesByName);
            }
        }

        public TheaterDetailHandler()
        {
            // One normal text row plus 2 scaled pixels.
            _ItemSize = PEXShared.Miscellaneous.Constants.FontNormalHeight + Configuration.ScaleY(2);
        }

        public override string ToString()
        {
            return "TheaterDetailHandler";
        }

        #region OnDraw...
        protected override void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx)
        {
            // An item that is not a movie is skipped without drawing.
            PEXShared.Data.ShowbizMovie movie = this._Items[ndx] as PEXShared.Data.ShowbizMovie;
            if (movie == null)
                return;

            rc.X += Configuration.ScaleX(2);
            g.DrawString(movie.Name, Constants.FontNormal, Constants.BlackBrush, rc);
        }
        #endregion
    }
}
