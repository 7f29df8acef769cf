/*
 * Shows a movie's info above a tab strip of the dates it plays from today on, with a list of the
 * theaters showing it on the chosen date. Assigning Movie fills the info list and gathers the show
 * dates from Theaters into the tab strip and a hidden popup menu. It then builds the theater list
 * for the date the menu reports as selected. Clicking the tab strip opens the popup, and changing
 * tabs rebuilds the theater list for the newly selected date. Key presses go to the active child
 * first; only when that child declines does this control move focus among the tab strip, the popup
 * and the theater list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Showbiz.Data;
using PEXShared.Controls;
using PEXShared.Data;
using PEXShared.Handler_Support;
using PEXShared.Interfaces;
using PEXShared.Miscellaneous;
using Showbiz.Handler_Support;

namespace Showbiz.Controls
{
    // this is the movie info and the list of theaters
    public class MovieLocationDetailControl : UserControl, ISupportTabbing
    {
        private IContainer components;
        private SettingsTab settingsTab1;
        /// <summary>
        /// Popup list of show dates; it starts hidden and is shown below the tab strip when the tab
        /// is clicked.
        /// </summary>
        private RenderedListControl menuControl;
        private RenderedListControl rlList;
        private RenderedListControl rlMovieInfo;

        /// <summary>
        /// Child that receives the forwarded key and focus calls; change it only through
        /// ActiveControl so focus is handed over.
        /// </summary>
        protected ISupportTabbing activeControl = null;

        /// <summary>
        /// Must be filled before Movie is assigned, because the Movie setter reads it to find show
        /// dates and theaters.
        /// </summary>
        public List<ShowbizTheater> Theaters;
        protected ShowbizMovie _Movie = null;
        PopupMenuHandler menuHandler = new PopupMenuHandler();

        private MovieInfoHandler infoHandler = new MovieInfoHandler();

        /// <summary>
        /// Replaced by a new handler on each UpdateTheaterList call.
        /// </summary>
        LocationDetailControlHandler theaterHandler;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.menuControl = new PEXShared.Controls.RenderedListControl();
            this.rlList = new PEXShared.Controls.RenderedListControl();
            this.settingsTab1 = new PEXShared.Controls.SettingsTab();
            this.rlMovieInfo = new PEXShared.Controls.RenderedListControl();
            this.SuspendLayout();
            // 
            // menuControl
            // 
            this.menuControl.Visible = false;
            this.menuControl.Name = "menuControl";
            this.menuControl.TabIndex = 3;
            // 
            // rlList
            // 
            this.rlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rlList.Name = "rlList";
            this.rlList.TabIndex = 2;
            // 
            // settingsTab1
            // 
            this.settingsTab1.Dock = System.Windows.Forms.DockStyle.Top;
            this.settingsTab1.Name = "settingsTab1";
            this.settingsTab1.Size = new System.Drawing.Size(219, 28);
            this.settingsTab1.TabIndex = 0;
            // 
            // rlMovieInfo
            // 
            this.rlMovieInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.rlMovieInfo.Name = "rlMovieInfo";
            this.rlMovieInfo.Size = new System.Drawing.Size(219, 45);
            this.rlMovieInfo.TabIndex = 1;
            // 
            // MovieLocationDetailControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.menuControl);
            this.Controls.Add(this.rlList);
            this.Controls.Add(this.rlMovieInfo);
            this.Controls.Add(this.settingsTab1);
            this.Name = "MovieLocationDetailControl";
            this.Size = new System.Drawing.Size(219, 265);
            this.ResumeLayout(false);
        }
        #endregion

        protected ISupportTabbing ActiveControl
        {
            get { return this.activeControl; }
            set
            {
                // The old child loses focus before the new one gains it. The new value must be
                // non-null because SetFocus is called on it. Reassigning the same child runs
                // LoseFocus and then SetFocus on it.
                if (this.activeControl != null)
                    this.activeControl.LoseFocus();
                this.activeControl = value;
                this.activeControl.SetFocus();
            }
        }

        public ShowbizMovie Movie
        {
            get { return _Movie; }
            set
            {
                _Movie = value;
                // Order matters: the info handler gets the movie before its height is measured,
                // and the show dates are rebuilt before the menu is asked for its selected date.
                infoHandler.Movie = value;
                rlMovieInfo.Height = infoHandler.CalcHeight(this.ClientRectangle);
                UpdateShowDates();

                // If the selected menu item parses as a date, the theater list is built for that
                // date, and this also makes rlList active. The default below therefore applies
                // only when no date was found and no child was active.
                string sItem = menuHandler.GetSelectedItem() as string;
                if (sItem != null)
                {
                    DateTime dt = Utility.ParseDateTime(sItem);
                    if (dt != DateTime.MinValue)
                    {
                        UpdateTheaterList(dt);
                    }
                }

                if (ActiveControl == null)
                    ActiveControl = rlMovieInfo;
            }
        }

        public MovieLocationDetailControl()
        {
            this.Theaters = new List<ShowbizTheater>();
            InitializeComponent();

            // The popup sits just below the tab strip and passes its selections to a handler on
            // settingsTab1.
            this.menuControl.Location = new Point(Configuration.ScaleX(4), this.settingsTab1.Bottom);
            this.menuControl.AutoScroll = false;
            this.menuControl.SupportScrolling = false;
            this.menuControl.SupportRenderedListHandler = menuHandler;
            this.menuControl.MenuControl = true;
            this.menuControl.BorderStyle = BorderStyle.FixedSingle;
            this.menuControl.ListItemSelected +=
                new ListItemSelected(settingsTab1.menuControl_ListItemSelected);
            this.rlMovieInfo.SupportRenderedListHandler = infoHandler;
            this.rlMovieInfo.SupportScrolling = false;
            this.rlMovieInfo.AutoScroll = false;

            // event to track which control was clicked
            this.rlMovieInfo.CustomFormClickedNC += new CustomFormClickedNC(OnCustomFormClickedNC);
            this.rlList.CustomFormClickedNC += new CustomFormClickedNC(OnCustomFormClickedNC);

            // events from the settingsTab
            this.settingsTab1.SettingsTabClicked += new SettingsTabClicked(settingsTab1_SettingsTabClicked);
            this.settingsTab1.SettingsTabChanged += new SettingsTabChanged(settingsTab1_SettingsTabChanged);

            // Scales the designer height of 28 to the screen.
            this.settingsTab1.Height = Configuration.ScaleY(this.settingsTab1.Height);
        }

        /// <summary>
        /// A click in either list closes the popup and makes the clicked list the active child.
        /// </summary>
        private void OnCustomFormClickedNC(object sender)
        {
            this.menuControl.Visible = false;
            this.ActiveControl = sender as ISupportTabbing;
        }

        /// <summary>
        /// The date comes from the menu handler rather than from the event args, and focus moves to
        /// the rebuilt theater list.
        /// </summary>
        private void settingsTab1_SettingsTabChanged(object sender, SettingsTabEventArgs e)
        {
            this.menuControl.Visible = false;

            string sDate = menuHandler.GetSelectedItem() as string;
            DateTime dt = Utility.ParseDateTime(sDate);
            UpdateTheaterList(dt);
            ActiveControl = rlList;
            rlList.Visible = false;
            rlList.Visible = true;
        }

        /// <summary>
        /// Clicking the tab strip resets the popup menu, shows it and gives it key focus.
        /// </summary>
        private void settingsTab1_SettingsTabClicked(object sender, SettingsTabEventArgs e)
        {
            this.menuHandler.Reset();
            this.menuControl.Visible = true;
            this.ActiveControl = menuControl;
        }

        /// <summary>
        /// Keeps each theater that has a showdate for this movie falling on the same day as dt,
        /// with showdates parsed as MM/dd/yyyy. The break adds a theater only once even when
        /// several of its showdates match. Movie must be set whenever any theater has showdates,
        /// since its ID is read for each one.
        /// </summary>
        private void UpdateTheaterList(DateTime dt)
        {
            List<ShowbizTheater> filtered = new List<ShowbizTheater>();

            // for each theater see if our movie ID is in the showdates
            foreach (ShowbizTheater st in this.Theaters)
            {
                foreach (ShowbizMovieShowdate smd in st.ShowDates.Values)
                {
                    if (smd.ID == this.Movie.ID)
                    {
                        DateTime date = Utility.ParseDateTime(smd.Date, "MM/dd/yyyy");
                        if (date.Date == dt.Date)
                        {
                            filtered.Add(st);
                            break;
                        }
                    }
                }
            }

            // Done iterating, 
            this.theaterHandler = new LocationDetailControlHandler(filtered);
            this.theaterHandler.Date = dt;
            this.theaterHandler.Movie = this.Movie;
            this.rlList.SupportRenderedListHandler = this.theaterHandler;
            ActiveControl = rlList;
        }

        private void UpdateShowDates()
        {
            if (this.Movie == null)
                return;

            // for each theater see if our movie ID is in the showdates
            List<DateTime> allDates = new List<DateTime>();

            // Only dates from today on are kept, each once; they are sorted afterwards so the tab
            // strip and the popup list them in date order.
            DateTime dtToday = DateTime.Today;
            foreach (ShowbizTheater st in this.Theaters)
            {
                foreach (ShowbizMovieShowdate smd in st.ShowDates.Values)
                {
                    if (smd.ID == this.Movie.ID)
                    {
                        DateTime date = Utility.ParseDateTime(smd.Date, "MM/dd/yyyy");
                        if (date.Date >= dtToday
                            && !allDates.Contains(date)) allDates.Add(date);
                    }
                }
            }

            // Done iterating, do we have dates?
            this.menuHandler.Clear();
            this.settingsTab1.Clear();
            allDates.Sort();

            using (Graphics g = this.CreateGraphics())
            {
                int maxx = 0;
                foreach (DateTime dt in allDates)
                {
                    // Items are short-date strings in the current culture, and the same text is
                    // parsed back into a DateTime when a date is selected.
                    string sItem = dt.Date.ToShortDateString();
                    this.menuHandler.AddItem(sItem);
                    this.settingsTab1.Items.Add(sItem);

                    Size s1 = g.MeasureString(sItem, Constants.FontNormal).ToSize();
                    maxx = Math.Max(maxx, s1.Width + Configuration.ScaleX(8));
                }

                // The popup is as wide as the widest date plus a scaled 8 pixels (a 60-pixel date
                // gives 68 at scale 1) and as tall as its items plus a scaled 2.
                this.menuControl.Size = new Size(maxx, this.menuHandler.GetTotalHeight() + Configuration.ScaleY(2));
            }
        }

        #region ISupportTabBehavior Members

        /// <summary>
        /// Key navigation moves only among settingsTab1, rlList and menuControl: down goes from the
        /// tab strip to the list, and up goes from the list back to the tab strip. rlMovieInfo
        /// becomes active only through a click or the Movie setter.
        /// </summary>
        public bool MoveDown()
        {
            bool bHandled = false;
            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveDown();
                if (!bHandled)
                {
                    if( ActiveControl == settingsTab1 )
                    {
                        ActiveControl = rlList;
                        return true;
                    }
                }
            }
            return bHandled;
        }

        public bool MoveUp()
        {
            bool bHandled = false;
            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveUp();
                if (!bHandled)
                {
                    if (ActiveControl == rlList)
                    {
                        ActiveControl = settingsTab1;
                        return true;
                    }
                }
            }
            return bHandled;
        }

        /// <summary>
        /// Left or right closes an open popup and returns focus to the tab strip; left also moves
        /// from the list to the tab strip, and right moves from the tab strip to the list.
        /// </summary>
        public bool MoveLeft(bool bRocker)
        {
            bool bHandled = false;
            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveLeft(bRocker);
                if (!bHandled)
                {
                    if (ActiveControl == menuControl)
                    {
                        this.menuControl.Visible = false;
                        ActiveControl = settingsTab1;
                        return true;
                    }
                    else if (ActiveControl == rlList)
                    {
                        ActiveControl = settingsTab1;
                        return true;
                    }
                }
            }
            return bHandled;
        }

        public bool MoveRight(bool bRocker)
        {
            bool bHandled = false;
            if (ActiveControl != null)
            {
                bHandled = ActiveControl.MoveRight(bRocker);
                if (!bHandled)
                {
                    if (ActiveControl == menuControl)
                    {
                        this.menuControl.Visible = false;
                        ActiveControl = settingsTab1;
                        return true;
                    }
                    else if (ActiveControl == settingsTab1 )
                    {
                        ActiveControl = rlList;
                        return true;
                    }
                }
            }
            return bHandled;
        }

        /// <summary>
        /// With no active child these calls report unhandled; otherwise the child's own answer is
        /// returned.
        /// </summary>
        public bool Action()
        {
            return ActiveControl == null ? false : ActiveControl.Action();
        }

        public bool SetFocus()
        {
            return ActiveControl == null ? false : ActiveControl.SetFocus();
        }

        public bool LoseFocus()
        {
            return ActiveControl == null ? false : ActiveControl.LoseFocus();
        }

        public bool HandleKey(KeyEventArgs e)
        {
            return ActiveControl == null ? false : ActiveControl.HandleKey(e);
        }
        #endregion
    }
}
