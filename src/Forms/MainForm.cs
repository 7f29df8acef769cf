/*
 * Runs the app's main window. Its views are stacked on top of each other with one visible at a
 * time, a back stack holds the views shown before, and each menu item shows only where it applies.
 * Keypad keys go to the active ISupportTabbing control. Theater search filters the saved theaters
 * by ZIP, or by city and state, plus an optional name fragment, and lists the matches for checking
 * before Add. Buying tickets opens its own modal form, which routes keys the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using PEXShared.Controls;
using PEXShared.Data;
using PEXShared.Forms;
using PEXShared.Interfaces;
using PEXShared.Miscellaneous;
using Showbiz.Controls;
using Showbiz.Data;
using Showbiz.Handler_Support;

namespace Showbiz.Forms
{
	/// <summary>
	/// The main window: one view at a time (My Theaters first), a back stack, and a menu whose
	/// items show where they apply. Keys go to the visible view's keypad control.
	/// </summary>
	public class MainForm : BaseForm
	{
		/// <summary>
		/// Set as the first step of the constructor, so a later MainForm replaces it.
		/// </summary>
		public static MainForm Instance = null;

		private System.ComponentModel.IContainer components = null;
		private MainMenu mainMenu1;
		private MenuItem menuBack;
		private MenuItem menuMenu;
		private MenuItem menuMyTheaters;
		private MenuItem menuAddTheaters;
		private MenuItem menuSearch;
		private MenuItem menuAdd;
		private MenuItem menuDetails;
		private MenuItem menuReview;
		private MenuItem menuAstrology;
		private MenuItem menuSettings;
		private MyTheatersControl ctrlMyTheaters;
		private SearchTheatersControl ctrlSearchTheaters;
		private RenderedListControl rlSearchResults;
		private TheaterDetailsControl ctrlTheaterDetails;
		private MovieLocationDetailControl ctrlMovie;
		private MovieDetailsControl ctrlMovieDetails;
		private MovieReviewControl ctrlMovieReview;
		private AstrologyControl ctrlAstrology;

		private MyTheaterHandler myTheaterHandler = new MyTheaterHandler();
		private TheaterSearchResultsHandler searchResultsHandler = new TheaterSearchResultsHandler();
		/// <summary>
		/// Views that Back returns to. Each return to My Theaters empties it.
		/// </summary>
		private Stack<Control> backStack = new Stack<Control>();
		private Control currentView = null;
		/// <summary>
		/// Set by ShowMovieDetails and read by Details and Review, whose menu items show only on
		/// the movie view.
		/// </summary>
		private ShowbizMovie currentMovie = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new MainMenu();
			this.menuBack = new MenuItem();
			this.menuMenu = new MenuItem();
			this.menuMyTheaters = new MenuItem();
			this.menuAddTheaters = new MenuItem();
			this.menuSearch = new MenuItem();
			this.menuAdd = new MenuItem();
			this.menuDetails = new MenuItem();
			this.menuReview = new MenuItem();
			this.menuAstrology = new MenuItem();
			this.menuSettings = new MenuItem();
			this.ctrlMyTheaters = new MyTheatersControl();
			this.ctrlSearchTheaters = new SearchTheatersControl();
			this.rlSearchResults = new RenderedListControl();
			this.ctrlTheaterDetails = new TheaterDetailsControl();
			this.ctrlMovie = new MovieLocationDetailControl();
			this.ctrlMovieDetails = new MovieDetailsControl();
			this.ctrlMovieReview = new MovieReviewControl();
			this.ctrlAstrology = new AstrologyControl();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuBack);
			this.mainMenu1.MenuItems.Add(this.menuMenu);
			// 
			// menuBack
			// 
			this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
			// 
			// menuMenu
			// 
			this.menuMenu.MenuItems.Add(this.menuMyTheaters);
			this.menuMenu.MenuItems.Add(this.menuAddTheaters);
			this.menuMenu.MenuItems.Add(this.menuSearch);
			this.menuMenu.MenuItems.Add(this.menuAdd);
			this.menuMenu.MenuItems.Add(this.menuDetails);
			this.menuMenu.MenuItems.Add(this.menuReview);
			this.menuMenu.MenuItems.Add(this.menuAstrology);
			this.menuMenu.MenuItems.Add(this.menuSettings);
			// 
			// menu items
			// 
			this.menuMyTheaters.Click += new System.EventHandler(this.menuMyTheaters_Click);
			this.menuAddTheaters.Click += new System.EventHandler(this.menuAddTheaters_Click);
			this.menuSearch.Click += new System.EventHandler(this.menuSearch_Click);
			this.menuAdd.Click += new System.EventHandler(this.menuAdd_Click);
			this.menuDetails.Click += new System.EventHandler(this.menuDetails_Click);
			this.menuReview.Click += new System.EventHandler(this.menuReview_Click);
			this.menuAstrology.Click += new System.EventHandler(this.menuAstrology_Click);
			this.menuSettings.Click += new System.EventHandler(this.menuSettings_Click);
			// 
			// views
			// 
			this.ctrlMyTheaters.Dock = DockStyle.Fill;
			this.ctrlMyTheaters.Name = "ctrlMyTheaters";
			this.ctrlSearchTheaters.Dock = DockStyle.Fill;
			this.ctrlSearchTheaters.Name = "ctrlSearchTheaters";
			this.ctrlSearchTheaters.Visible = false;
			this.rlSearchResults.Dock = DockStyle.Fill;
			this.rlSearchResults.Name = "rlSearchResults";
			this.rlSearchResults.Visible = false;
			this.rlSearchResults.ListItemSelected += new ListItemSelected(this.rlSearchResults_ListItemSelected);
			this.ctrlTheaterDetails.Dock = DockStyle.Fill;
			this.ctrlTheaterDetails.Name = "ctrlTheaterDetails";
			this.ctrlTheaterDetails.Visible = false;
			this.ctrlMovie.Dock = DockStyle.Fill;
			this.ctrlMovie.Name = "ctrlMovie";
			this.ctrlMovie.Visible = false;
			this.ctrlMovieDetails.Dock = DockStyle.Fill;
			this.ctrlMovieDetails.Name = "ctrlMovieDetails";
			this.ctrlMovieDetails.Visible = false;
			this.ctrlMovieReview.Dock = DockStyle.Fill;
			this.ctrlMovieReview.Name = "ctrlMovieReview";
			this.ctrlMovieReview.Visible = false;
			this.ctrlAstrology.Dock = DockStyle.Fill;
			this.ctrlAstrology.Name = "ctrlAstrology";
			this.ctrlAstrology.Visible = false;
			// 
			// MainForm
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.ctrlMyTheaters);
			this.Controls.Add(this.ctrlSearchTheaters);
			this.Controls.Add(this.rlSearchResults);
			this.Controls.Add(this.ctrlTheaterDetails);
			this.Controls.Add(this.ctrlMovie);
			this.Controls.Add(this.ctrlMovieDetails);
			this.Controls.Add(this.ctrlMovieReview);
			this.Controls.Add(this.ctrlAstrology);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		public MainForm()
		{
			Instance = this;

			InitializeComponent();

			LocalizeForm();
			InitializeTitleBarCommandBar( null, Strings.MovieShowtimesReviews );

			// The list sits inside its view control, so its selection event is wired here rather
			// than in the designer code.
			this.ctrlMyTheaters.rlMyTheaters.ListItemSelected += new ListItemSelected( this.rlMyTheaters_ListItemSelected );
			this.rlSearchResults.SupportRenderedListHandler = searchResultsHandler;
			// Shows the first view. Through SetView this also sets the active keypad control and
			// which menu items are visible.
			ShowMyTheaters();
		}

		private void LocalizeForm()
		{
			this.menuBack.Text = SharedStrings.Back;
			this.menuMenu.Text = SharedStrings.Menu;
			this.menuMyTheaters.Text = Strings.MyTheaters;
			this.menuAddTheaters.Text = Strings.AddTheaters;
			this.menuSearch.Text = Strings.TheaterSearch;
			this.menuAdd.Text = Strings.Add;
			this.menuDetails.Text = Strings.Details;
			this.menuReview.Text = Strings.Review;
			this.menuAstrology.Text = Strings.Astrology;
			this.menuSettings.Text = Strings.EntertainSettings;
		}

		#region Views

		/// <summary>
		/// Makes view the only visible one and its keypad control the active one.
		/// </summary>
		private void SetView( Control view )
		{
			// Every child of the form is a view, so this hides all but one.
			foreach( Control c in this.Controls )
				c.Visible = (c == view);
			currentView = view;

			// Leaving astrology restores the default menu text, which the astrology view can
			// change through SetAstrologyMenuItemText.
			if( view != ctrlAstrology )
				this.menuAstrology.Text = Strings.Astrology;
			// My Theaters takes keys through its inner list. Any other view takes them only if it
			// implements ISupportTabbing; otherwise the active control becomes null and keys are
			// dropped.
			if( view == ctrlMyTheaters )
				this.ActiveControl = ctrlMyTheaters.rlMyTheaters;
			else
				this.ActiveControl = view as ISupportTabbing;
			UpdateMenu();
		}

		/// <summary>
		/// Shows view, and keeps the current one to go back to.
		/// </summary>
		private void ShowView( Control view )
		{
			// Showing the view already on screen pushes nothing, so repeated menu clicks don't
			// pile up steps for Back.
			if( currentView != null && currentView != view )
				backStack.Push( currentView );
			SetView( view );
		}

		private void UpdateMenu()
		{
			// Search shows only on the search form, Add only on the results list, and Details and
			// Review only on the movie view. Astrology follows the saved setting on every view.
			this.menuMyTheaters.Visible = (currentView != ctrlMyTheaters);
			this.menuAddTheaters.Visible = (currentView != ctrlSearchTheaters);
			this.menuSearch.Visible = (currentView == ctrlSearchTheaters);
			this.menuAdd.Visible = (currentView == rlSearchResults);
			this.menuDetails.Visible = (currentView == ctrlMovie);
			this.menuReview.Visible = (currentView == ctrlMovie);
			this.menuAstrology.Visible = ShowbizSettings.Instance.Astrology;
		}

		private void ShowMyTheaters()
		{
			backStack.Clear();
			this.ctrlMyTheaters.rlMyTheaters.SupportRenderedListHandler = myTheaterHandler;
			SetView( ctrlMyTheaters );
		}

		private void GoBack()
		{
			// The astrology view is asked first. If it returns true it handled Back itself, and
			// the stack is left alone.
			if( currentView == ctrlAstrology && ctrlAstrology.OnBack() )
				return;
			// With an empty stack, Back does nothing.
			if( backStack.Count > 0 )
				SetView( backStack.Pop() );
		}

		public void ShowTheaterDetails( ShowbizTheater theater )
		{
			ShowView( ctrlTheaterDetails );
			this.ctrlTheaterDetails.Theater = theater;
		}

		/// <summary>
		/// Shows the movie's dates and the theaters that play it; theaters null means the user's.
		/// </summary>
		public void ShowMovieDetails( ShowbizMovie movie, List<ShowbizTheater> theaters )
		{
			ShowView( ctrlMovie );
			currentMovie = movie;
			// Null means a new list of the saved theaters' values.
			if( theaters == null )
				theaters = new List<ShowbizTheater>( ShowbizSettings.Instance.MyTheaters.Values );
			this.ctrlMovie.Theaters = theaters;
			this.ctrlMovie.Movie = movie;
		}

		public void BuyTickets( ShowbizTheater theater, ShowbizMovie movie, DateTime date )
		{
			// A fresh form for each purchase, the size of this window. Its keys go through
			// BuyTicketsForm_KeyDown.
			BaseForm form = new BaseForm();
			BuyTicketsControl ctrlBuyTickets = new BuyTicketsControl();
			ctrlBuyTickets.Dock = DockStyle.Fill;
			form.Controls.Add( ctrlBuyTickets );
			form.ClientSize = this.ClientSize;
			form.Text = Strings.BuyTickets;
			form.KeyPreview = true;
			form.KeyDown += new KeyEventHandler( this.BuyTicketsForm_KeyDown );

			ctrlBuyTickets.Movie = movie;
			ctrlBuyTickets.Theater = theater;
			ctrlBuyTickets.Initialize( date );
			// BaseForm's ActiveControl gives the keypad focus.
			form.ActiveControl = ctrlBuyTickets.rlTimes;
			((Form)form).ActiveControl = ctrlBuyTickets.rlTimes; // and the window focus, which Focus() can't give before the dialog shows

			// Blocks until the form closes. A form shown with ShowDialog isn't disposed on close,
			// hence the Dispose right after.
			form.ShowDialog( this );
			form.Dispose();
		}

		public void SetAstrologyMenuItemText( string text )
		{
			this.menuAstrology.Text = text;
		}

		/// <summary>
		/// Gives the window focus to c (an editor the search form opened), so typing goes into it.
		/// </summary>
		public void SetActiveControl( Control c )
		{
			c.Focus();
		}

		#endregion

		#region Menu and list actions

		private void rlMyTheaters_ListItemSelected( object sender, RenderedListEventArgs e )
		{
			// Rows that aren't a ShowbizTheater are ignored.
			ShowbizTheater theater = e.Item as ShowbizTheater;
			if( theater != null )
				ShowTheaterDetails( theater );
		}

		private void menuSearch_Click( object sender, System.EventArgs e )
		{
			ctrlSearchTheaters.EndEditMode();
			// Only the name is lowercased, for the substring test below. City and state are
			// compared ignoring case.
			string name = ctrlSearchTheaters.TheaterName.Trim().ToLower();
			string city = ctrlSearchTheaters.City.Trim();
			string state = ctrlSearchTheaters.State.Trim();
			string zip = ctrlSearchTheaters.ZIP.Trim();
			// A ZIP alone is enough; without one, both city and state are needed. A city alone
			// gives the message and no search.
			if( zip.Length == 0 && (city.Length == 0 || state.Length == 0) )
			{
				MessageBox.Show( Strings.CityStateOrPostalRequired, Strings.TheaterSearch );
				return;
			}

			List<ShowbizTheater> found = new List<ShowbizTheater>();
			foreach( ShowbizTheater t in ShowbizSettings.Instance.Theaters )
			{
				bool bMatch;
				// A given ZIP must match exactly, and city and state are then not checked at all.
				if( zip.Length > 0 )
					bMatch = (t.ZIP == zip);
				else
					bMatch = (string.Compare( t.City, city, true ) == 0 && string.Compare( t.State, state, true ) == 0);
				// The name narrows either kind of search to theaters whose lowercased name
				// contains it: "star" matches "Northstar 8".
				if( bMatch && name.Length > 0 )
					bMatch = (t.Name.ToLower().IndexOf( name ) >= 0);
				if( bMatch )
					found.Add( t );
			}

			// With no matches the user stays on the search form.
			if( found.Count == 0 )
			{
				MessageBox.Show( Strings.NoResultsFound, Strings.TheaterSearch );
				return;
			}
			searchResultsHandler.Initialize( found );
			this.rlSearchResults.SupportRenderedListHandler = searchResultsHandler;
			ShowView( rlSearchResults );
		}

		private void rlSearchResults_ListItemSelected( object sender, RenderedListEventArgs e )
		{
			// Picking a row only toggles its check. My Theaters changes only when Add is chosen.
			searchResultsHandler.ToggleItemCheck( e.Index );
			this.rlSearchResults.Invalidate();
		}

		private void menuAdd_Click( object sender, System.EventArgs e )
		{
			// The results are applied and saved, and then My Theaters shows with the back stack
			// emptied.
			searchResultsHandler.ApplySearchResults();
			ShowbizSettings.Instance.Save();
			ShowMyTheaters();
		}

		private void menuMyTheaters_Click( object sender, System.EventArgs e )
		{
			ShowMyTheaters();
		}

		private void menuAddTheaters_Click( object sender, System.EventArgs e )
		{
			ctrlSearchTheaters.CreateControls();
			ShowView( ctrlSearchTheaters );
		}

		private void menuDetails_Click( object sender, System.EventArgs e )
		{
			// Details and Review both read the movie from the last ShowMovieDetails.
			ShowView( ctrlMovieDetails );
			this.ctrlMovieDetails.Movie = currentMovie;
		}

		private void menuReview_Click( object sender, System.EventArgs e )
		{
			ShowView( ctrlMovieReview );
			this.ctrlMovieReview.Movie = currentMovie;
		}

		private void menuAstrology_Click( object sender, System.EventArgs e )
		{
			// A click while astrology is showing switches its view in place. From anywhere else,
			// astrology opens reset and the current view is pushed.
			if( currentView == ctrlAstrology )
				ctrlAstrology.ToggleView();
			else
			{
				ctrlAstrology.Reset();
				ShowView( ctrlAstrology );
			}
		}

		private void menuSettings_Click( object sender, System.EventArgs e )
		{
			ShowbizSettingsForm form = new ShowbizSettingsForm();
			// Saving and refreshing the menu happen only on OK, since Astrology's visibility comes
			// from the settings.
			if( form.ShowDialog( this ) == DialogResult.OK )
			{
				ShowbizSettings.Instance.Save();
				UpdateMenu();
			}
			form.Dispose();
		}

		private void menuBack_Click( object sender, System.EventArgs e )
		{
			GoBack();
		}

		#endregion

		#region Keys

		private void MainForm_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			// KeyPreview lets the form see keys before its controls. Escape acts as Back.
			if( e.KeyCode == Keys.Escape )
				GoBack();
			else
				RouteKey( this.ActiveControl, e );
		}

		private void BuyTicketsForm_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			// Closing the form ends its ShowDialog call in BuyTickets, which then disposes it.
			BaseForm form = (BaseForm)sender;
			if( e.KeyCode == Keys.Escape )
				form.Close();
			else
				RouteKey( form.ActiveControl, e );
		}

		/// <summary>
		/// Sends the keypad's keys to the active keypad control.
		/// </summary>
		private static void RouteKey( ISupportTabbing control, System.Windows.Forms.KeyEventArgs e )
		{
			// With no active keypad control, keys are dropped.
			if( control == null )
				return;
			// Arrows map to moves and Enter to Action, with the rocker flag false; any other key
			// goes to HandleKey. Return values are ignored, so a move the control declines just
			// changes nothing.
			if( e.KeyCode == Keys.Up )
				control.MoveUp();
			else if( e.KeyCode == Keys.Down )
				control.MoveDown();
			else if( e.KeyCode == Keys.Left )
				control.MoveLeft( false );
			else if( e.KeyCode == Keys.Right )
				control.MoveRight( false );
			else if( e.KeyCode == Keys.Enter )
				control.Action();
			else
				control.HandleKey( e );
		}

		#endregion
	}
}
