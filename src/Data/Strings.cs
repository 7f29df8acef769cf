/*
 * Gives the app its localized display text as static properties, each reading one fixed resource
 * key through GetString from BaseStrings. All properties share one lazily created instance, so
 * resources load on the first property read and are reused afterwards. The astrology control and
 * ticket header read these properties directly whenever they build or draw their text.
 */
using PEXShared.Data;

namespace Showbiz.Data
{
	public class Strings : BaseStrings
	{
		/// <summary>
		/// Stays null until a property is first read; nothing here clears or replaces it.
		/// </summary>
		static Strings _Instance = null;

		/// <summary>
		/// Creates the instance on first use and returns that same instance on every later call.
		/// </summary>
		static Strings Instance
		{
			get
			{
				if( _Instance == null ) _Instance = new Strings();
				return _Instance;
			}
		}

		/// <summary>
		/// Private, so the only instance is the one Instance creates.
		/// </summary>
		private Strings()
		{
			resourceProject = "Showbiz";
			// The language is read once, when the instance is built; since the instance is kept,
			// nothing shown here picks up a later change to ExpressSettings.Language.
			LoadResources( ExpressSettings.Language );
		}

		/// <summary>
		/// Each property maps to one fixed key; keys are not contiguous (none for S13, S19, S28,
		/// S59), so a key's number does not follow the property's position.
		/// </summary>
		public static string MovieShowtimesReviews
		{
			get { return Instance.GetString( "S1" ); }
		}

		public static string TVGuide
		{
			get { return Instance.GetString( "S2" ); }
		}

		public static string Astrology
		{
			get { return Instance.GetString( "S3" ); }
		}

		public static string NewsOfTheWeird
		{
			get { return Instance.GetString( "S4" ); }
		}

		public static string TVNews
		{
			get { return Instance.GetString( "S5" ); }
		}

		public static string MusicNews
		{
			get { return Instance.GetString( "S6" ); }
		}

		public static string FilmNews
		{
			get { return Instance.GetString( "S7" ); }
		}

		public static string BuyTickets
		{
			get { return Instance.GetString( "S8" ); }
		}

		public static string RunningTime
		{
			get { return Instance.GetString( "S9" ); }
		}

		public static string DearAbby
		{
			get { return Instance.GetString( "S10" ); }
		}

		public static string WeirdNews
		{
			get { return Instance.GetString( "S11" ); }
		}

		public static string EntertainSettings
		{
			get { return Instance.GetString( "S12" ); }
		}

		public static string ExpressEntertain
		{
			get { return Instance.GetString( "S14" ); }
		}

		public static string Entertainment
		{
			get { return Instance.GetString( "S15" ); }
		}

		public static string HollywoodNews
		{
			get { return Instance.GetString( "S16" ); }
		}

		public static string Theaters
		{
			get { return Instance.GetString( "S17" ); }
		}

		public static string Updated
		{
			get { return Instance.GetString( "S18" ); }
		}

		public static string ExpressMovies
		{
			get { return Instance.GetString( "S20" ); }
		}

		public static string Add
		{
			get { return Instance.GetString( "S21" ); }
		}

		public static string ReturnedResults
		{
			get { return Instance.GetString( "S22" ); }
		}

		public static string Details
		{
			get { return Instance.GetString( "S23" ); }
		}

		public static string Review
		{
			get { return Instance.GetString( "S24" ); }
		}

		public static string NoStoriesExistMsg
		{
			get { return Instance.GetString( "S25" ); }
		}

		public static string UpdatedFormat
		{
			get { return Instance.GetString( "S26" ); }
		}

		public static string NoResultsFound
		{
			get { return Instance.GetString( "S27" ); }
		}

		public static string PostalCodeRequired
		{
			get { return Instance.GetString( "S29" ); }
		}

		/// <summary>
		/// Second selector tab in the astrology control, and its menu item text while the horoscope
		/// list or a single horoscope is shown.
		/// </summary>
		public static string Birthdays
		{
			get { return Instance.GetString( "S30" ); }
		}

		public static string AddToContacts
		{
			get { return Instance.GetString( "S31" ); }
		}

		public static string MovieSearch
		{
			get { return Instance.GetString( "S32" ); }
		}

		public static string MyTheaters
		{
			get { return Instance.GetString( "S33" ); }
		}

		public static string BoxOffice
		{
			get { return Instance.GetString( "S34" ); }
		}

		public static string MovieNews
		{
			get { return Instance.GetString( "S35" ); }
		}

		public static string AddTheaters
		{
			get { return Instance.GetString( "S36" ); }
		}

		/// <summary>
		/// First selector tab in the astrology control, and its menu item text while birthdays are
		/// shown.
		/// </summary>
		public static string Horoscopes
		{
			get { return Instance.GetString( "S37" ); }
		}

		/// <summary>
		/// The ticket header draws this as a bold label with the movie's rating right-aligned on
		/// the same line.
		/// </summary>
		public static string Rating
		{
			get { return Instance.GetString( "S38" ); }
		}

		/// <summary>
		/// Separate from RunningTime (key S9); the ticket header uses this one beside the movie's
		/// runtime.
		/// </summary>
		public static string Runtime
		{
			get { return Instance.GetString( "S39" ); }
		}

		public static string MovieLine
		{
			get { return Instance.GetString( "S40" ); }
		}

		/// <summary>
		/// Drawn only in the ticket header's standard layout; the reduced layout puts the date
		/// beside the theater name instead.
		/// </summary>
		public static string TicketDate
		{
			get { return Instance.GetString( "S41" ); }
		}

		/// <summary>
		/// Always drawn last in the ticket header, whether or not a movie or theater is set.
		/// </summary>
		public static string SelectDesiredTime
		{
			get { return Instance.GetString( "S42" ); }
		}

		public static string Advisory
		{
			get { return Instance.GetString( "S43" ); }
		}

		public static string Director
		{
			get { return Instance.GetString( "S44" ); }
		}

		public static string Producer
		{
			get { return Instance.GetString( "S45" ); }
		}

		public static string Writer
		{
			get { return Instance.GetString( "S46" ); }
		}

		public static string Cast
		{
			get { return Instance.GetString( "S47" ); }
		}

		public static string Distributor
		{
			get { return Instance.GetString( "S48" ); }
		}

		public static string ReleaseDate
		{
			get { return Instance.GetString( "S49" ); }
		}

		public static string Stars
		{
			get { return Instance.GetString( "S50" ); }
		}

		public static string Movie
		{
			get { return Instance.GetString( "S51" ); }
		}

		public static string Theater
		{
			get { return Instance.GetString( "S52" ); }
		}

		public static string or
		{
			get { return Instance.GetString( "S53" ); }
		}

		public static string AllMovies
		{
			get { return Instance.GetString( "S54" ); }
		}

		public static string ByName
		{
			get { return Instance.GetString( "S55" ); }
		}

		public static string ByLocation
		{
			get { return Instance.GetString( "S56" ); }
		}

		public static string TheaterSearch
		{
			get { return Instance.GetString( "S57" ); }
		}

		public static string MovieLineFormat
		{
			get { return Instance.GetString( "S58" ); }
		}

		public static string CityStateOrPostalRequired
		{
			get { return Instance.GetString( "S60" ); }
		}

		public static string CurrentLocation
		{
			get { return Instance.GetString( "S61" ); }
		}
	}
}
