/*
 * Shows the show times of one movie at one theater for a chosen day and, when a time is picked,
 * opens a ticket purchase page in the browser. The movie and theater are held by the header
 * control, and Initialize must run after both are set, since it does nothing while either is null.
 * Initialize finds the matching show date, splits its comma list of times, marks each with AM or
 * PM, and adds only times not yet passed to the list handler. Selecting an item rebuilds the date
 * and time from the stored movieDate and closes the host form.
 */
using System;
using System.Windows.Forms;

namespace Showbiz.Controls
{
    public class BuyTicketsControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BuyTicketsHeaderControl ctrlHeader;
        public PEXShared.Controls.RenderedListControl rlTimes;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.rlTimes = new PEXShared.Controls.RenderedListControl();
            this.ctrlHeader = new BuyTicketsHeaderControl();
            this.SuspendLayout();
            this.ctrlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlHeader.Name = "ctrlHeader";
            this.ctrlHeader.TabIndex = 0;
            this.rlTimes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rlTimes.Name = "rlTimes";
            this.rlTimes.TabIndex = 1;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.rlTimes);
            this.Controls.Add(this.ctrlHeader);
            this.Name = "BuyTicketsControl";
            this.Size = new System.Drawing.Size(261, 297);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Holds the show time strings that Initialize adds and that rlTimes draws and hands back
        /// in ListItemSelected.
        /// </summary>
        private PEXShared.Handler_Support.DefaultListHandler rlTimesHandler = new PEXShared.Handler_Support.DefaultListHandler();

        /// <summary>
        /// Stored in the header control, so the header shows the same movie that Initialize and the
        /// purchase query read.
        /// </summary>
        public PEXShared.Data.ShowbizMovie Movie
        {
            get { return this.ctrlHeader.Movie; }
            set { this.ctrlHeader.Movie = value; }
        }

        public PEXShared.Data.ShowbizTheater Theater
        {
            get { return this.ctrlHeader.Theater; }
            set { this.ctrlHeader.Theater = value; }
        }

        /// <summary>
        /// Set only by Initialize and read when a time is selected, so a selection before
        /// Initialize would build its date from the default DateTime.
        /// </summary>
        private DateTime movieDate = new DateTime();

        public BuyTicketsControl()
        {
            InitializeComponent();

            this.rlTimesHandler.ItemSize = PEXShared.Miscellaneous.Constants.FontNormalHeight;
            // The handler must be attached before items are added, as rlTimes draws from it.
            this.rlTimes.SupportRenderedListHandler = rlTimesHandler;
            this.rlTimes.ListItemSelected += new PEXShared.Controls.ListItemSelected(rlTimes_ListItemSelected);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The header draws in reduced form whenever the screen is not in portrait.
            this.ctrlHeader.RenderReduced = (PEXShared.Miscellaneous.Configuration.IsPortraitScreen == false);
            this.ctrlHeader.Invalidate();
        }

        /// <summary>
        /// Null gives an empty value; anything else is percent-encoded from its ToString text.
        /// </summary>
        private static string EscapeValue(object value)
        {
            if (value == null)
                return String.Empty;
            return Uri.EscapeDataString(value.ToString());
        }

        private void rlTimes_ListItemSelected(object sender, PEXShared.Controls.RenderedListEventArgs e)
        {
            string url = "https://tickets.example/movietickets/purchase.php?";
            string time = e.Item as string;
            // Month and day are padded to two digits and followed by the year, so month 3, day 5
            // gives 0305 and then the year.
            string dtBuy = String.Format("{0,2:00}{1,2:00}{2}", movieDate.Date.Month, movieDate.Date.Day, movieDate.Date.Year);
            DateTime dt = PEXShared.Miscellaneous.Utility.ParseDateTime(time);
            // The time is rewritten in 24-hour form, so a listed 1:15 PM becomes 13:15.
            time = String.Format("{0,2:00}:{1,2:00}", dt.Hour, dt.Minute);
            // Times before 04:00 belong to the night after movieDate, so the purchase date moves
            // one day ahead; a 1:30 AM show on day 5 is bought for day 6.
            if (dt.Hour < 4)
            {
                DateTime dtB = movieDate.AddDays(1);
                dtBuy = String.Format("{0,2:00}{1,2:00}{2}", dtB.Month, dtB.Day, dtB.Year);
            }

            url += "house_id=" + EscapeValue(Theater.ID);
            url += "&theater_name=" + EscapeValue(Theater.Name);
            url += "&movie_id=" + EscapeValue(Movie.ID);
            url += "&movie_name=" + EscapeValue(Movie.Name);
            url += "&duration=" + EscapeValue(Movie.Runtime);
            url += "&rating=" + EscapeValue(Movie.Rating);
            // Date and time are added without EscapeValue; they hold only the digits and colon
            // built above.
            url += "&show_date=" + dtBuy;
            url += "&show_time=" + time;

            PEXShared.Miscellaneous.Utility.BrowseToURL(url);

            // Only a Form that is the direct parent is closed; in any other container the control
            // stays open.
            Form frm = this.Parent as Form;
            if (frm != null)
            {
                frm.Close();
            }
        }

        /// <summary>
        /// Rebuilds the list for day dt; returns without clearing anything if the movie or theater
        /// is unset.
        /// </summary>
        public void Initialize(DateTime dt)
        {
            if (this.ctrlHeader.Movie == null || this.ctrlHeader.Theater == null)
                return;

            this.rlTimesHandler.Clear();

            DateTime now = DateTime.Now;
            movieDate = this.ctrlHeader.Date = dt;

            string times = String.Empty;
            // Takes the Time string of the first show date whose ID equals the movie ID and whose
            // M/d/yyyy date equals dt; if none matches, the list stays empty.
            foreach (PEXShared.Data.ShowbizMovieShowdate sd in this.ctrlHeader.Theater.ShowDates.Values)
            {
                if (sd.ID == this.ctrlHeader.Movie.ID)
                {
                    DateTime dtSD = PEXShared.Miscellaneous.Utility.ParseDateTime(sd.Date, "M/d/yyyy");
                    if (dtSD.Date == dt.Date)
                    {
                        times = sd.Time;
                        break;
                    }
                }
            }

            if (times != String.Empty)
            {
                char[] delim = { ',' };
                char[] trimmer = { ' ', '(', ')' };
                string[] arTimes = times.Split(delim);

                // if end up with 1:25 2:05 AM, AM applies to the second time, but not the first.
                // Solution: alwayse explictly add the AM/PM
                bool wasPM = false;
                // Holds the previous hour modulo 12, so it stays in the range 0 to 11.
                int lastHour = 0;
                foreach (string timeChk in arTimes)
                {
                    string time = timeChk.TrimStart(trimmer);
                    time = time.TrimEnd(trimmer);

                    DateTime dtTime = PEXShared.Miscellaneous.Utility.ParseDateTime(time);
                    // An explicit PM switches every later unmarked time to PM handling.
                    if (time.IndexOf("PM") >= 0)
                        wasPM = true;
                    else if (wasPM == false && dtTime.Hour < 12)
                    {
                        // An hour lower than the last one before any PM marks the noon crossing:
                        // for 11:30 then 1:45, 11:30 gets AM and 1:45 becomes the first PM.
                        if (dtTime.Hour < lastHour)
                        {
                            wasPM = true;
                            time += " PM";
                        }
                        else if (time.IndexOf("AM") == -1)
                            time += " AM";
                    }
                    else if (wasPM == true && (dtTime.Hour % 12 < lastHour || dt.Date > movieDate.Date))
                    {
                        // After PM, a hour that drops again (or any time once dt has moved on) is
                        // past midnight: 10:40 PM then 12:10 makes 12:10 AM on the next day.
                        if (time.IndexOf("AM") == -1)
                            time += " AM";
                        // dt now stays one day past movieDate, so every later time also takes this
                        // branch.
                        dt = movieDate.AddDays(1);
                    }
                    else
                    {
                        // The remaining cases in PM mode, such as 4:20 after 1:45 PM, are marked
                        // PM.
                        wasPM = true;
                        time += " PM";
                    }
                    lastHour = dtTime.Hour % 12;

                    DateTime dtCheck = PEXShared.Miscellaneous.Utility.ParseDateTime(time);
                    // A time is kept if it is later than now, or if its day (dt) is after today.
                    if (dtCheck > now || dt.Date > now.Date)
                        this.rlTimesHandler.AddItem(time);
                }
            }
        }
    }
}
