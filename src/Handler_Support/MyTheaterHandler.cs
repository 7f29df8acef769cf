/*
 * Lists the saved "my theaters" from the shared settings, one entry of four text rows per theater.
 * It keeps no copy of its own: count, selection and drawing each read the MyTheaters dictionary,
 * finding an entry by walking its values in enumeration order up to the wanted position. Changes
 * to MyTheaters therefore show on the next draw.
 */
using System;
using PEXShared.Miscellaneous;
using System.Drawing;

namespace Showbiz.Handler_Support
{
    public class MyTheaterHandler : PEXShared.Handler_Support.BaseListHandler
    {
        public MyTheaterHandler()
        {
            // Four rows of normal text height (name, location, city and state, movie line) plus 4
            // scaled pixels.
            _ItemSize = PEXShared.Miscellaneous.Constants.FontNormalHeight * 4 + Configuration.ScaleY(4);
        }

        public override string ToString()
        {
            return "MyTheaterHandler";
        }

        public override object GetSelectedItem()
        {
            // Out-of-range selection gives null; in range, the loop returns the value at position
            // _Index.
            if (this._Index >= 0 && this._Index < PEXShared.Data.ShowbizSettings.Instance.MyTheaters.Count)
            {
                int i = 0;
                foreach (PEXShared.Data.ShowbizTheater t in PEXShared.Data.ShowbizSettings.Instance.MyTheaters.Values)
                {
                    if (i == this._Index)
                    {
                        return t;
                    }
                    i++;
                }
            }
            return null;
        }

        public override int GetNumItems()
        {
            return PEXShared.Data.ShowbizSettings.Instance.MyTheaters.Count;
        }

        #region OnDraw...
        protected override void OnDrawItem(Graphics g, Rectangle rc, int ndx, int OrigNdx)
        {
            PEXShared.Data.ShowbizTheater theater = null;

            int i=0;
            // Same positional walk as GetSelectedItem; an index past the end leaves theater null
            // and nothing is drawn.
            foreach (PEXShared.Data.ShowbizTheater t in PEXShared.Data.ShowbizSettings.Instance.MyTheaters.Values)
            {
                if (i == ndx)
                {
                    theater = t;
                    break;
                }
                i++;
            }

            if (theater == null)
                return;

            // Pulls the selection back to the last entry if theaters were removed; with none left
            // it becomes -1.
            if (_Index >= PEXShared.Data.ShowbizSettings.Instance.MyTheaters.Count)
                _Index = PEXShared.Data.ShowbizSettings.Instance.MyTheaters.Count - 1;

            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;

            Rectangle rcString = rc;
            rcString.X += Configuration.ScaleX(5);

            g.DrawString(theater.Name, Constants.FontBold, Constants.BlackBrush, rcString, sf);
            // Each row advances by the normal font height, including after the bold name.
            rcString.Y += Constants.FontNormalHeight;
            g.DrawString(theater.Location, Constants.FontNormal, Constants.BlackBrush, rcString, sf);
            rcString.Y += Constants.FontNormalHeight;
            g.DrawString(theater.City + ", " + theater.State, Constants.FontNormal, Constants.BlackBrush, rcString, sf);
            rcString.Y += Constants.FontNormalHeight;
            g.DrawString(theater.MovieLine, Constants.FontNormal, Constants.BlackBrush, rcString, sf);
            g.DrawLine(Constants.SeparatorLinePen, 0, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
            
        }
        #endregion
    }
}
