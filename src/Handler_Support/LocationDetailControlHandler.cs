/*
 * Shows a list of theaters for one movie on one day: each row has the theater name, that day's
 * show times and, when Ticketing is "Y", a buy-tickets button. GetTotalHeight measures every row
 * and caches the heights that GetItemSize then returns. DrawItem saves the name and button
 * rectangles of each row, and MouseDown tests clicks against them. MoveDown and MoveUp step focus
 * between a row's name and its button before changing rows. Action opens theater details or the
 * ticket purchase, depending on which part has focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Showbiz.Data;
using PEXShared.Data;
using PEXShared.Controls;
using PEXShared.Miscellaneous;
using Showbiz.Forms;
using PEXShared.Handler_Support;
using Utility = PEXShared.Miscellaneous.Utility;

namespace Showbiz.Handler_Support
{
  public class LocationDetailControlHandler : BaseListHandler
  {
    /// <summary>
    /// Loaded once in the constructor; its height adds to ticketing row heights and it is drawn to
    /// the left of the button label.
    /// </summary>
    protected Image imgBuyTickets;
    /// <summary>
    /// Tells which part of the selected row (_Index) has focus; MouseDown can leave both false, and
    /// then Action does nothing.
    /// </summary>
    protected bool FocusTheater = true;
    protected bool FocusBuyTickets;
    /// <summary>
    /// Both arrays are sized to the theater count in the constructor and filled by DrawItem.
    /// rcBuyTickets entries stay empty for non-ticketing theaters, so clicks there never focus a
    /// button.
    /// </summary>
    protected Rectangle[] rcTheater;
    protected Rectangle[] rcBuyTickets;
    /// <summary>
    /// Rebuilt by GetTotalHeight so that entry i always matches item i.
    /// </summary>
    protected List<int> ItemHeights = new List<int>();

    private ShowbizMovie _Movie;
    public ShowbizMovie Movie
    {
      get { return _Movie; }
      set { _Movie = value; }
    }

    /// <summary>
    /// Only the date part is compared with show dates; the time of day is ignored.
    /// </summary>
    public DateTime Date = DateTime.Now;

    /// <summary>
    /// The rectangle arrays are sized from this list, so they cover exactly the theaters passed
    /// here.
    /// </summary>
    public LocationDetailControlHandler(List<ShowbizTheater> theaters)
    {
      imgBuyTickets = Utility.LoadImage("ExpressResources.Showbiz.buy_tickets.png");
      rcTheater = new Rectangle[theaters.Count];
      rcBuyTickets = new Rectangle[theaters.Count];

      for (int i = 0; i < theaters.Count; i++)
      {
        _Items.Add(theaters[i]);
      }
    }

    public override int GetItemSize(int ndx)
    {
      // Falls back to _ItemSize when heights have not been measured yet or the index is out of
      // range.
      if (ndx >= 0 && ndx < ItemHeights.Count)
      {
        return ItemHeights[ndx];
      }

      return _ItemSize;
    }

    public override int GetTotalHeight()
    {
      ItemHeights.Clear();
      int totalHeight = 0;

      // A throwaway control supplies a Graphics for measuring text outside of painting.
      using (Control ctrl = new Control())
      {
        Graphics g = ctrl.CreateGraphics();

        for (int i = 0; i < _Items.Count; i++)
        {
          ShowbizTheater theater = _Items[i] as ShowbizTheater;
          // A theater with no show date for Movie on Date keeps height 0, so its row takes no
          // space.
          int height = 0;

          foreach (ShowbizMovieShowdate showdate in theater.ShowDates.Values)
          {
            if (showdate.ID == Movie.ID)
            {
              DateTime date = Utility.ParseDateTime(showdate.Date, "MM/dd/yyyy");

              if (date.Date == Date.Date)
              {
                // Wrap width is the screen width minus 10 scaled pixels, matching DrawItem's 5
                // pixel margins on each side.
                int maxWidth = Screen.PrimaryScreen.Bounds.Width - Configuration.ScaleX(10);
                int numLines = Utility.CalcLinesRequiredForString(g,
                  Constants.FontNormal, showdate.Time, maxWidth);

                // Example: times wrapping to 2 lines with a font height of 14 give 28, and the
                // name row brings it to 42. Ticketing adds a gap of 10 scaled pixels (portrait or
                // square) or 5 (landscape), plus the image height.
                height = numLines * Constants.FontNormalHeight;
                height += Constants.FontNormalHeight;     // Theater name

                // Leaving the loop here means only the first matching show date counts, the same
                // one DrawItem picks.
                if (theater.Ticketing != "Y")             // Button for buying tickets (if supported)
                {
                  break;
                }

                if (Configuration.IsPortraitScreen)
                {
                  height += Configuration.ScaleY(10);
                }
                else if (Configuration.IsSquareScreen)
                {
                  height += Configuration.ScaleY(10);
                }
                else if (Configuration.IsLandscapeScreen)
                {
                  height += Configuration.ScaleY(5);
                }

                height += imgBuyTickets.Height;

                break;
              }
            }
          }

          // Added even when zero, to keep indexes aligned with _Items.
          ItemHeights.Add(height);
          totalHeight += height;
        }

        g.Dispose();
      }

      return totalHeight;
    }

    public override void DrawItem(Graphics g, Rectangle rc, int ndx, bool controlHasFocus)
    {
      ShowbizTheater theater = _Items[ndx] as ShowbizTheater;
      if (theater == null)
      {
        return;
      }

      Brush brush = Constants.BlackBrush;
      StringFormat sf = new StringFormat();
      int FontHeight = Constants.FontNormalHeight;

      // Turn off text wrapping
      sf.FormatFlags = StringFormatFlags.NoWrap;

      // Compute region available for drawing
      Rectangle rc2 = rc;
      // Gives 5 scaled pixel margins on both sides.
      rc2.X += Configuration.ScaleX(5);
      rc2.Width -= Configuration.ScaleX(10);

      // On the first row, draw the theater name
      Rectangle rcDraw = rc2;
      rcDraw.Height = FontHeight;

      rcTheater[ndx] = rcDraw;         // Save rectangle for Movement Processing

      // Highlights only the selected row's name when it has focus; the inactive brush shows when
      // the control itself lacks focus.
      if ((ndx == _Index) && (FocusTheater == true))
      {
        if (controlHasFocus)
        {
          g.FillRectangle(Constants.ShadingBrush, rcDraw);
        }
        else
        {
          g.FillRectangle(Constants.InactiveShadingBrush, rcDraw);
        }
      }

      g.DrawString(theater.Name, Constants.FontBold, brush, rc2, sf);
      rc2.Y += FontHeight;

      // On the second row, draw the show times
      {
        // Stays empty when no show date matches, so only the name and the separator are drawn.
        string showTimes = string.Empty;

        foreach (ShowbizMovieShowdate showdate in theater.ShowDates.Values)
        {
          if (showdate.ID == Movie.ID)
          {
            DateTime date = Utility.ParseDateTime(showdate.Date, "MM/dd/yyyy");

            if (date.Date == Date.Date)
            {
              showTimes = showdate.Time;
              break;
            }
          }
        }

        // Recompute region and draw showtimes
        {
          if (theater.Ticketing == "Y")
          {
            int buttonHeight = FontHeight;
            if (imgBuyTickets != null)
            {
              buttonHeight = imgBuyTickets.Height;
            }

            // The button is anchored to the row bottom with a 4 scaled pixel gap, relying on
            // GetTotalHeight having reserved its height.
            Rectangle rcBuy = new Rectangle(rc.Left,
                rc.Bottom - (buttonHeight + Configuration.ScaleY(4)),
                rc.Width, buttonHeight);

            // Narrows the button by 5 scaled pixels on each side to match the text margins.
            rcBuy.Inflate(-Configuration.ScaleX(5), 0);

            rcBuyTickets[ndx] = rcBuy;        // Save rectangle for Movement Processing

            if ((ndx == _Index) && (FocusBuyTickets == true))
            {
              if (controlHasFocus)
              {
                g.FillRectangle(Constants.ShadingBrush, rcBuy);
              }
              else
              {
                g.FillRectangle(Constants.InactiveShadingBrush, rcBuy);
              }
            }

            // Draw the button                            
            if (imgBuyTickets != null)
            {
              Utility.DrawImageTransparent(g, imgBuyTickets, rcBuy.Left, rcBuy.Y);
              // Moves the label right by the image width plus 5, so the text sits beside the icon.
              rcBuy.X += imgBuyTickets.Width + Configuration.ScaleX(5);
            }

            // Centers the label vertically within the button height.
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(Strings.BuyTickets, Constants.FontBold, brush, rcBuy, sf);
          }

          rc2.Height = FontHeight;
          // Drops the meridiem suffixes, e.g. "1:00 PM, 4:00 PM" becomes "1:00, 4:00".
          showTimes = showTimes.Replace(" AM", string.Empty);
          showTimes = showTimes.Replace(" PM", string.Empty);          

          Utility.WrapString(g, showTimes, rc2);

          // Separator across the full row width on its bottom pixel line.
          g.DrawLine(Constants.SeparatorLinePen, 0, (rc.Bottom - 1),
                        rc.Right, (rc.Bottom - 1));
        }
      }
    }

    public override void MouseDown(object sender, MouseEventArgs e)
    {
      // Both are cleared first, so a click outside both saved areas leaves nothing focused.
      FocusBuyTickets = false;
      FocusTheater = false;
      Point p = new Point(e.X, e.Y);

      int index = HitTarget(p);
      if (index == -1)
      {
        return;
      }

      _Index = index;

      RenderedListControl lc = sender as RenderedListControl;
      if (lc != null)
      {
        // The point is shifted by the absolute scroll offset before it is compared with the
        // rectangles saved by DrawItem.
        int offset = Math.Abs(lc.AutoScrollPosition.Y);
        p.Y -= offset;
      }

      Rectangle rc = rcTheater[_Index];
      if (rc.Contains(p) == true)
      {
        FocusTheater = true;
      }

      rc = rcBuyTickets[_Index];
      if (rc.Contains(p) == true)
      {
        FocusBuyTickets = true;
      }
    }

    /// <summary>
    /// On a ticketing row, the first press moves focus from the name to the button and the next
    /// press moves to the following row. On the last row only the name-to-button step remains;
    /// otherwise the method returns false.
    /// </summary>
    public override bool MoveDown()
    {
      if (GetNumItems() == 0)
        return false;

      if (_Index < (GetNumItems() - 1))
      {
        ShowbizTheater theater = _Items[_Index] as ShowbizTheater;
        if (theater.Ticketing == "Y")
        {
          if (FocusTheater == true)
          {
            FocusTheater = false;
            FocusBuyTickets = true;
          }
          else
          {
            FocusTheater = true;
            FocusBuyTickets = false;
            _Index++;
          }
        }
        else
        {
          _Index++;
        }

        return true;
      }

      ShowbizTheater lastTheater = _Items[GetNumItems() - 1] as ShowbizTheater;
      if (lastTheater.Ticketing == "Y")
      {
        if (FocusTheater == true)
        {
          FocusTheater = false;
          FocusBuyTickets = true;
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// The reverse of MoveDown: from a button, focus returns to its row's name, even on row 0.
    /// Otherwise focus goes to the previous row, landing on its button if it sells tickets. On row
    /// 0 with the name focused, it returns false.
    /// </summary>
    public override bool MoveUp()
    {
      if (GetNumItems() == 0)
        return false;

      bool okToMove = true;
      bool allowCursor = true;

      if (_Index == 0)
      {
        allowCursor = false;
      }

      ShowbizTheater theater = _Items[_Index] as ShowbizTheater;
      if (theater.Ticketing == "Y")
      {
        if (FocusBuyTickets == true)
        {
          FocusTheater = true;
          FocusBuyTickets = false;
          okToMove = false;
          allowCursor = true;
        }
      }

      if (okToMove == true)
      {
        if (allowCursor == true)
        {
          theater = _Items[_Index - 1] as ShowbizTheater;
          if (theater.Ticketing == "Y")
          {
            FocusBuyTickets = true;
            FocusTheater = false;
          }
          else
          {
            FocusBuyTickets = false;
            FocusTheater = true;
          }

          _Index--;
        }
      }

      return allowCursor;
    }

    /// <summary>
    /// Button focus is checked first. True is returned whenever either part has focus, even if the
    /// selected item is not a theater.
    /// </summary>
    public override bool Action()
    {
      if (FocusBuyTickets == true)
      {
        ShowbizTheater theater = GetSelectedItem() as ShowbizTheater;
        if (theater != null)
        {
          MainForm.Instance.BuyTickets(theater, Movie, Date);
        }

        return true;
      }

      if (FocusTheater == true)
      {
        ShowbizTheater theater = GetSelectedItem() as ShowbizTheater;
        if (theater != null)
        {
          MainForm.Instance.ShowTheaterDetails(theater);
        }

        return true;
      }

      return false;
    }
  }
}
