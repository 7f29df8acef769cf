/*
 * Drives the main form end to end. Field initializers load a fresh data file and build the form in
 * Program's order, then the constructor shows it. Tests navigate by clicking commands in the
 * second top-level menu, by sending key-down messages through Key, or by calling MoveUp, MoveDown
 * and Action on the current view. A modal dialog or message box blocks the call that opened it, so
 * WhenOpen polls Application.OpenForms from a Windows Forms timer that ticks inside the modal
 * loop. Changes saved to the temporary file are checked by reloading that path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;

using PEXShared.Controls;
using PEXShared.Data;
using PEXShared.Handler_Support;
using PEXShared.Interfaces;
using Showbiz.Controls;
using Showbiz.Data;
using Showbiz.Forms;
using Showbiz.Handler_Support;
using Xunit;

namespace Showbiz.Tests
{
	/// <summary>
	/// The callback WhenOpen invokes with the first visible form other than the main form.
	/// </summary>
	internal delegate void FormAction( Form form );

	/// <summary>
	/// Each test loads a data file and builds the main form as Program does, then works it
	/// through its menu and keypad. A modal dialog or message box is handled from a timer.
	/// </summary>
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor, so the data is loaded before MainForm is
		/// built. Each test instance gets its own file and form.
		/// </summary>
		private string path = TestData.Load();
		private MainForm form = new MainForm();
		private List<string> messages = new List<string>();

		public MainFormTests()
		{
			form.Show();
			// Showing the form and pumping events creates window handles and sets focus before any
			// key is sent. Key needs a handle.
			Application.DoEvents();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private ISupportTabbing Active
		{
			get { return form.ActiveControl; }
		}

		private MenuItem Item( string text )
		{
			// Looks a command up by its text in the second top-level menu. It returns null when
			// nothing matches, so Click would then fail on the Visible check.
			foreach( MenuItem m in form.Menu.MenuItems[1].MenuItems )
				if( m.Text == text )
					return m;
			return null;
		}

		private void Click( string text )
		{
			// Checks that the current view offers the command before clicking it, so a test fails
			// if the view hides it.
			Assert.True( Item( text ).Visible, text );
			Item( text ).PerformClick();
		}

		/// <summary>
		/// Gives the key to the focused control as the program's message loop does: first the
		/// dialog-key step, then, unless that took it, the control's window procedure.
		/// </summary>
		private void Key( Keys key )
		{
			Key( form, key );
		}

		/// <summary>
		/// Takes a window so that keys can also go to a dialog from a WhenOpen callback. If nothing
		/// in the window has focus, the window gets the key.
		/// </summary>
		private static void Key( Form window, Keys key )
		{
			const int WM_KEYDOWN = 0x0100;
			Control focused = FindFocused( window ) ?? window;
			// wParam carries the Keys value as the virtual-key code, and lParam is zero.
			Message m = Message.Create( focused.Handle, WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero );
			// WndProc is protected, so it is called through reflection, and only when
			// pre-processing did not already consume the key.
			if( focused.PreProcessControlMessage( ref m ) != PreProcessControlState.MessageProcessed )
				typeof( Control ).GetMethod( "WndProc", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( focused, new object[] { m } );
		}

		private static Control FindFocused( Control root )
		{
			foreach( Control c in root.Controls )
			{
				// Searches depth first and returns the first focused control, or null if none has
				// focus.
				Control found = c.Focused ? c : FindFocused( c );
				if( found != null )
					return found;
			}
			return null;
		}

		private void Back()
		{
			// The first top-level menu item acts as Back.
			form.Menu.MenuItems[0].PerformClick();
		}

		private static T Find<T>( Control root ) where T : Control
		{
			foreach( Control c in root.Controls )
			{
				// Returns the first control of type T in a depth-first search. The tests use it to
				// find the editor a view adds while a field is being edited.
				T found = c as T ?? Find<T>( c );
				if( found != null )
					return found;
			}
			return null;
		}

		/// <summary>
		/// Once a form other than the main one opens, hands it to act from a timer.
		/// </summary>
		private static void WhenOpen( FormAction act )
		{
			// This timer ticks on the UI thread from whatever message loop is running, including a
			// modal one. It checks every 100 ms.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate( object sender, EventArgs e )
			{
				foreach( Form f in Application.OpenForms )
				{
					if( f != MainForm.Instance && f.Visible )
					{
						// The timer stops before act runs, so a later tick cannot hand the same
						// form to act again.
						timer.Stop();
						act( f );
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Records the text of each message box the next call shows, and closes it.
		/// </summary>
		private void RecordMessage()
		{
			WhenOpen( delegate( Form f )
			{
				// Reads every private string field of the dialog, so messages can hold strings
				// other than the message text. The tests therefore use Contains.
				foreach( FieldInfo fi in f.GetType().GetFields( BindingFlags.Instance | BindingFlags.NonPublic ) )
					if( fi.FieldType == typeof( string ) )
						messages.Add( (string)fi.GetValue( f ) );
				f.Close();
			} );
		}

		/// <summary>
		/// Opens the search view and types each text into the next field (Name, City, ZIP);
		/// state picks that row of the State list.
		/// </summary>
		private void Search( string name, string city, string state, string zip )
		{
			Click( Strings.AddTheaters );
			ISupportTabbing search = Active;
			Assert.IsType<SearchTheatersControl>( search );
			// MoveUp returns false on the first row, so this loop ends on the Name field.
			while( search.MoveUp() )
				;
			// A null entry skips editing that field but still moves down, so the four values stay
			// lined up with Name, City, State and ZIP.
			foreach( string text in new string[] { name, city, state, zip } )
			{
				if( text != null )
				{
					search.Action();
					// A combo box editor means the State row is being edited. Any other field uses
					// a TextBox.
					ExpressComboBox cb = Find<ExpressComboBox>( form );
					if( cb != null )
						cb.SelectedIndex = IndexOfState( text );
					else
						Find<TextBox>( form ).Text = text;
				}
				search.MoveDown();
			}
			Click( Strings.TheaterSearch );
		}

		private static int IndexOfState( string abbreviation )
		{
			// The index in Utility.States is used directly as the combo index, which assumes the
			// State list shows the states in that order.
			for( int i = 0; i < PEXShared.Miscellaneous.Utility.States.Count; i++ )
				if( PEXShared.Miscellaneous.Utility.States[i].Abbreviation == abbreviation )
					return i;
			return -1;
		}

		[Fact]
		public void MyTheatersListsTheUsersTheatersAndOpensOne()
		{
			// The first view is the user's theater list, holding only T1 from the data file. Its
			// own menu command is hidden while it is shown.
			RenderedListControl list = Assert.IsType<RenderedListControl>( Active );
			Assert.Equal( 1, list.SupportRenderedListHandler.GetNumItems() );
			Assert.False( Item( Strings.MyTheaters ).Visible );
			Key( Keys.Enter );
			TheaterDetailsControl details = Assert.IsType<TheaterDetailsControl>( Active );
			Assert.Equal( "T1", details.Theater.ID );
			Key( Keys.Escape );
			// Escape returns to the same list instance, not a rebuilt one.
			Assert.Same( list, Active );
		}

		[Fact]
		public void SearchByZipThenAddSavesAndShowsTheTheater()
		{
			// ZIP 98102 matches T2 alone.
			Search( null, null, null, "98102" );
			RenderedListControl results = Assert.IsType<RenderedListControl>( Active );
			Assert.Equal( 1, results.SupportRenderedListHandler.GetNumItems() );
			Assert.Equal( "T2", ((ShowbizTheater)results.SupportRenderedListHandler.GetSelectedItem()).ID );

			results.Action();
			// Add returns to the user's list, which now holds two theaters. Reloading the file
			// shows the addition was saved.
			Click( Strings.Add );

			RenderedListControl myTheaters = Assert.IsType<RenderedListControl>( Active );
			Assert.Equal( 2, myTheaters.SupportRenderedListHandler.GetNumItems() );
			ShowbizSettings.Load( path );
			Assert.True( ShowbizSettings.Instance.MyTheaters.ContainsKey( "T2" ) );
		}

		[Fact]
		public void SearchByCityStateAndNameIgnoresCase()
		{
			// Both Springfield, WA theaters match even though the city is typed in capitals.
			Search( null, "SPRINGFIELD", "WA", null );
			RenderedListControl results = Assert.IsType<RenderedListControl>( Active );
			Assert.Equal( 2, results.SupportRenderedListHandler.GetNumItems() );

			// Backing out twice leaves the results and then the search view, so Search can open
			// the search view again.
			Back();
			Back();
			// The partial, lower-case name narrows the two Springfield theaters to T2.
			Search( "rex", "springfield", "WA", null );
			results = Assert.IsType<RenderedListControl>( Active );
			Assert.Equal( 1, results.SupportRenderedListHandler.GetNumItems() );
			Assert.Equal( "T2", ((ShowbizTheater)results.SupportRenderedListHandler.GetSelectedItem()).ID );
		}

		[Fact]
		public void SearchWithoutZipOrCityAndStateOrWithNoMatchStaysWithAMessage()
		{
			// The recorder must be armed before the call, because the message box blocks until the
			// timer closes it.
			RecordMessage();
			// A city without a state is refused with a message, and the search view stays open.
			Search( null, "Springfield", null, null );
			Assert.Contains( Strings.CityStateOrPostalRequired, messages );
			Assert.IsType<SearchTheatersControl>( Active );

			// The repeated search also shows a message box, so a recorder is armed again to close
			// it.
			RecordMessage();
			Click( Strings.TheaterSearch );
			Active.MoveDown();
			Active.MoveDown();
			Active.Action();
			// No theater has ZIP 11111, so the search reports no results and stays on the search
			// view.
			Find<TextBox>( form ).Text = "11111";
			RecordMessage();
			Click( Strings.TheaterSearch );
			Assert.Contains( Strings.NoResultsFound, messages );
			Assert.IsType<SearchTheatersControl>( Active );
		}

		[Fact]
		public void TheSearchEditorTakesTheFocusAndTheZipTakesFiveCharacters()
		{
			Click( Strings.AddTheaters );
			Active.Action();
			TextBox name = Find<TextBox>( form );
			// Opening an editor gives it the focus, so typed keys reach it.
			Assert.True( name.Focused );

			Active.MoveDown();
			Active.MoveDown();
			Active.MoveDown();
			Active.Action();
			TextBox zip = Find<TextBox>( form );
			Assert.True( zip.Focused );
			Assert.Equal( 5, zip.MaxLength );
		}

		[Fact]
		public void ATheatersMovieOpensTheMovieViewWithItsDatesDetailsAndReview()
		{
			// T3, also the user's, plays M1 only a year from today, on the same day of the month
			ShowbizMovieShowdate later = new ShowbizMovieShowdate();
			later.ID = "M1";
			later.Date = DateTime.Today.AddYears( 1 ).ToString( "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture );
			ShowbizSettings.Instance.Theaters[2].ShowDates["M1" + later.Date] = later;
			ShowbizSettings.Instance.MyTheaters["T3"] = ShowbizSettings.Instance.Theaters[2];
			// Action opens the first theater in the user's list. From there, Action on the row
			// below opens the movie view.
			Active.Action();
			Active.MoveDown();
			Assert.True( Active.Action() );
			Assert.IsType<MovieLocationDetailControl>( Active );

			// today lists T1 alone: Down reaches its Buy Tickets and goes no further
			Assert.True( Active.MoveDown() );
			Assert.False( Active.MoveDown() );
			Assert.True( Active.MoveUp() );
			// A handler built over no theaters can move in neither direction.
			LocationDetailControlHandler none = new LocationDetailControlHandler( new List<ShowbizTheater>() );
			Assert.False( none.MoveDown() || none.MoveUp() );

			// Down scrolls long details and a long review a page, Up scrolls back
			ShowbizSettings.Instance.Movies["M1"].Review = new string( 'x', 40 ).Replace( "x", "A long review goes on. " );
			Click( Strings.Details );
			Assert.Equal( "Harbor Lights", Assert.IsType<MovieDetailsControl>( Active ).Movie.Name );
			AssertKeysScroll( (ScrollableControl)Active );
			Back();
			Click( Strings.Review );
			Assert.Equal( "Harbor Lights", Assert.IsType<MovieReviewControl>( Active ).Movie.Name );
			AssertKeysScroll( (ScrollableControl)Active );
			Back();

			// Enter on the theater row opens that theater
			Assert.True( Active.Action() );
			Assert.Equal( "T1", Assert.IsType<TheaterDetailsControl>( Active ).Theater.ID );
		}

		private void AssertKeysScroll( ScrollableControl view )
		{
			// Pumping events lets layout set the scroll range before the keys arrive.
			Application.DoEvents();
			Key( Keys.Down );
			// AutoScrollPosition.Y is negative once the view has scrolled down. Up brings it back
			// to zero.
			Assert.True( view.AutoScrollPosition.Y < 0 );
			Key( Keys.Up );
			Assert.Equal( 0, view.AutoScrollPosition.Y );
		}

		[Fact]
		public void BuyTicketsOpensThePurchasePageForTheChosenTime()
		{
			string stubs = AppDomain.CurrentDomain.BaseDirectory;
			while( !File.Exists( Path.Combine( stubs, "stubs/xdg-open" ) ) )
				stubs = Path.GetDirectoryName( stubs );
			string urls = Path.GetTempFileName();
			// Puts the stub directory first on a colon-separated PATH, so opening the purchase
			// page runs the stub instead of a browser. OPENED_URLS names the file the test then
			// reads the URL from.
			Environment.SetEnvironmentVariable( "PATH", Path.Combine( stubs, "stubs" ) + ":" + Environment.GetEnvironmentVariable( "PATH" ) );
			Environment.SetEnvironmentVariable( "OPENED_URLS", urls );

			// By the time the test runs, 12:01 AM has usually passed and is dropped. Down and
			// Enter then pick 11:59 PM, which the URL gives as 23:59.
			ShowbizSettings.Instance.Theaters[0].ShowDates["M1" + TestData.Date( 0 )].Time = "12:01 AM, 11:58 PM, 11:59 PM";
			Active.Action();
			Active.MoveDown();
			Active.Action();
			Active.MoveDown();
			// The time picker opens modally from Action, so its keys are scheduled before Action
			// is called.
			WhenOpen( delegate( Form f )
			{
				Key( f, Keys.Down );
				Key( f, Keys.Enter );
			} );
			Assert.True( Active.Action() );

			// The URL is written by a separate process, so the test polls for it for up to 50 ×
			// 100 ms, five seconds.
			for( int i = 0; i < 50 && new FileInfo( urls ).Length == 0; i++ )
				System.Threading.Thread.Sleep( 100 );
			string url = File.ReadAllText( urls ).Trim();
			Assert.StartsWith( "https://tickets.example/movietickets/purchase.php?house_id=T1&theater_name=Grand%20Cinema", url );
			Assert.EndsWith( "&show_date=" + DateTime.Today.ToString( "MMddyyyy" ) + "&show_time=23:59", url );
		}

		[Fact]
		public void BuyTicketsInfersAmAndPmAndDropsPastTimes()
		{
			BuyTicketsControl ctrl = new BuyTicketsControl();
			ctrl.Movie = ShowbizSettings.Instance.Movies["M1"];
			ctrl.Theater = ShowbizSettings.Instance.Theaters[0];
			BaseListHandler handler = ctrl.rlTimes.SupportRenderedListHandler;

			ctrl.Initialize( DateTime.Today.AddDays( 1 ) );
			// Tomorrow keeps every time. The bare 1:30 and 7:00 follow 10:45 AM and become PM, and
			// 12:05 AM keeps its marker.
			Assert.Equal( new string[] { "10:45 AM", "1:30 PM", "7:00 PM", "12:05 AM" }, Times( handler ) );

			ctrl.Initialize( DateTime.Today );
			// Today only 11:59 PM remains, because 12:01 AM has already passed.
			Assert.Equal( 1, handler.GetNumItems() );

			// shows past midnight after a PM time are AM, bare or not
			ShowbizSettings.Instance.Theaters[0].ShowDates["M1" + TestData.Date( 1 )].Time = "10:00 PM, 12:30, 1:00 AM";
			ctrl.Initialize( DateTime.Today.AddDays( 1 ) );
			Assert.Equal( new string[] { "10:00 PM", "12:30 AM", "1:00 AM" }, Times( handler ) );

			// a resize lays the list out again
			ctrl.Width += 50;
			Assert.Equal( ctrl.ClientSize.Width, ctrl.rlTimes.Width );
		}

		private static string[] Times( BaseListHandler handler )
		{
			List<string> times = new List<string>();
			for( int i = 0; i < handler.GetNumItems(); i++ )
			{
				// The handler only exposes its selected item, so each index is selected in turn.
				handler.SetSelectedIndex( i );
				times.Add( (string)handler.GetSelectedItem() );
			}
			return times.ToArray();
		}

		[Fact]
		public void AstrologyTogglesItsViewsAndGivesTheMenuItemBack()
		{
			Click( Strings.Astrology );
			Assert.IsType<AstrologyControl>( Active );
			// Birthdays switches to the birthday view, and Horoscopes switches back to the sign
			// list.
			Click( Strings.Birthdays );
			Click( Strings.Horoscopes );

			// Enter on a sign shows it; Back returns to the list, then leaves astrology
			Assert.True( Active.Action() );
			Assert.Equal( "Aries", Find<HoroscopeViewerControl>( form ).Item.Name );
			Back();
			Assert.IsType<AstrologyControl>( Active );
			Assert.True( Item( Strings.Birthdays ).Visible );
			Back();
			Assert.IsType<RenderedListControl>( Active );
			// Leaving astrology gives the menu item its original Astrology text back.
			Assert.Equal( Strings.Astrology, Item( Strings.Astrology ).Text );
		}

		[Fact]
		public void SettingsDoneSavesTheFlagsAndHidesAstrologyAndCancelChangesNothing()
		{
			// Action toggles the first row, Astrology, from true. The second menu item then
			// cancels, so the flag stays true.
			WhenOpen( delegate( Form f )
			{
				((ShowbizSettingsForm)f).ActiveControl.Action();
				f.Menu.MenuItems[1].PerformClick();
			} );
			Click( Strings.EntertainSettings );
			Assert.True( ShowbizSettings.Instance.Astrology );

			// This time the first menu item, Done, keeps the toggle. The flag becomes false and
			// the Astrology command is hidden.
			WhenOpen( delegate( Form f )
			{
				((ShowbizSettingsForm)f).ActiveControl.Action();
				f.Menu.MenuItems[0].PerformClick();
			} );
			Click( Strings.EntertainSettings );
			Assert.False( ShowbizSettings.Instance.Astrology );
			Assert.False( Item( Strings.Astrology ).Visible );
			// The reload shows that Done wrote the change to the file, and that DearAbby stayed
			// false.
			ShowbizSettings.Load( path );
			Assert.False( ShowbizSettings.Instance.Astrology );
			Assert.False( ShowbizSettings.Instance.DearAbby );
		}
	}
}
