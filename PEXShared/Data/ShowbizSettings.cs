using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PEXShared.Data
{
	/// <summary>
	/// The listings, the user's theaters and the entertainment flags, read from one XML data file
	/// (the listing service's download). Save writes the flags and the user's theaters back into
	/// the same file and leaves the listings as they were.
	/// </summary>
	public class ShowbizSettings
	{
		public const string DefaultFileName = "Showbiz.xml";

		static ShowbizSettings _Instance = null;

		/// <summary>
		/// Loads the default data file if none has been loaded yet.
		/// </summary>
		public static ShowbizSettings Instance
		{
			get
			{
				if( _Instance == null ) Load( DefaultFileName );
				return _Instance;
			}
		}

		public bool Astrology;
		public bool DearAbby;
		public bool WeirdNews;
		public bool TVNews;
		public bool MusicNews;
		public bool FilmNews;

		public Dictionary<string, ShowbizMovie> Movies = new Dictionary<string, ShowbizMovie>();
		/// <summary>
		/// Every theater in the data file.
		/// </summary>
		public List<ShowbizTheater> Theaters = new List<ShowbizTheater>();
		/// <summary>
		/// The user's theaters, keyed by theater ID.
		/// </summary>
		public Dictionary<string, ShowbizTheater> MyTheaters = new Dictionary<string, ShowbizTheater>();

		private string fileName;
		private XmlDocument document = new XmlDocument();

		private ShowbizSettings()
		{
			document.PreserveWhitespace = true;
		}

		/// <summary>
		/// Reads the data file into Instance and AstrologySettings.Instance; a missing file gives
		/// empty data.
		/// </summary>
		public static void Load( string fileName )
		{
			ShowbizSettings settings = new ShowbizSettings();
			AstrologySettings astrology = new AstrologySettings();
			settings.fileName = fileName;
			if( File.Exists( fileName ) )
			{
				settings.document.Load( fileName );
				settings.Read( astrology );
			}
			_Instance = settings;
			AstrologySettings._Instance = astrology;
		}

		private void Read( AstrologySettings astrology )
		{
			XmlElement root = document.DocumentElement;
			Astrology = root.GetAttribute( "astrology" ) == "true";
			DearAbby = root.GetAttribute( "dearabby" ) == "true";
			WeirdNews = root.GetAttribute( "weirdnews" ) == "true";
			TVNews = root.GetAttribute( "tvnews" ) == "true";
			MusicNews = root.GetAttribute( "musicnews" ) == "true";
			FilmNews = root.GetAttribute( "filmnews" ) == "true";

			foreach( XmlElement e in root.SelectNodes( "movie" ) )
			{
				ShowbizMovie movie = new ShowbizMovie();
				movie.ID = e.GetAttribute( "id" );
				movie.Name = e.GetAttribute( "name" );
				movie.Runtime = e.GetAttribute( "runtime" );
				movie.Rating = e.GetAttribute( "rating" );
				movie.Stars = e.GetAttribute( "stars" );
				movie.Advisory = e.GetAttribute( "advisory" );
				movie.Director = e.GetAttribute( "director" );
				movie.Writer = e.GetAttribute( "writer" );
				movie.Producer = e.GetAttribute( "producer" );
				movie.Distributor = e.GetAttribute( "distributor" );
				movie.Release = e.GetAttribute( "release" );
				movie.Review = ChildText( e, "review" );
				movie.FullReview = ChildText( e, "fullreview" );
				foreach( XmlElement genre in e.SelectNodes( "genre" ) )
					movie.Genres.Add( genre.InnerText );
				foreach( XmlElement actor in e.SelectNodes( "actor" ) )
					movie.Actors.Add( actor.InnerText );
				Movies[movie.ID] = movie;
			}

			foreach( XmlElement e in root.SelectNodes( "theater" ) )
			{
				ShowbizTheater theater = new ShowbizTheater();
				theater.ID = e.GetAttribute( "id" );
				theater.Name = e.GetAttribute( "name" );
				theater.Location = e.GetAttribute( "location" );
				theater.City = e.GetAttribute( "city" );
				theater.State = e.GetAttribute( "state" );
				theater.ZIP = e.GetAttribute( "zip" );
				theater.MovieLine = e.GetAttribute( "movieline" );
				theater.Ticketing = e.GetAttribute( "ticketing" );
				foreach( XmlElement sd in e.SelectNodes( "showdate" ) )
				{
					ShowbizMovieShowdate showdate = new ShowbizMovieShowdate();
					showdate.ID = sd.GetAttribute( "movie" );
					showdate.Date = sd.GetAttribute( "date" );
					showdate.Time = sd.GetAttribute( "time" );
					theater.ShowDates[showdate.ID + showdate.Date] = showdate;
				}
				Theaters.Add( theater );
			}

			foreach( XmlElement e in root.SelectNodes( "mytheater" ) )
			{
				foreach( ShowbizTheater theater in Theaters )
				{
					if( theater.ID == e.GetAttribute( "id" ) )
						MyTheaters[theater.ID] = theater;
				}
			}

			XmlElement a = root.SelectSingleNode( "astrology" ) as XmlElement;
			if( a == null )
				return;
			astrology.CelebrityBirthdayHeader = a.GetAttribute( "celebritybirthdayheader" );
			astrology.HappyBirthdayHeader = a.GetAttribute( "happybirthdayheader" );
			astrology.HappyBirthdayMessage = a.GetAttribute( "happybirthdaymessage" );
			foreach( XmlElement e in a.SelectNodes( "sign" ) )
			{
				AstrologyItem item = new AstrologyItem();
				item.Name = e.GetAttribute( "name" );
				item.Date = e.GetAttribute( "date" );
				int.TryParse( e.GetAttribute( "stars" ), out item.Stars );
				item.Text = e.InnerText;
				astrology.Items.Add( item );
			}
			foreach( XmlElement e in a.SelectNodes( "birthday" ) )
				astrology.CelebrityBirthdays.Add( e.InnerText );
		}

		private static string ChildText( XmlElement e, string name )
		{
			XmlNode child = e.SelectSingleNode( name );
			return child == null ? string.Empty : child.InnerText;
		}

		/// <summary>
		/// Writes the six flags and the user's theaters into the loaded document and saves it.
		/// </summary>
		public void Save()
		{
			XmlElement root = document.DocumentElement;
			if( root == null )
				root = (XmlElement)document.AppendChild( document.CreateElement( "showbiz" ) );
			root.SetAttribute( "astrology", Astrology ? "true" : "false" );
			root.SetAttribute( "dearabby", DearAbby ? "true" : "false" );
			root.SetAttribute( "weirdnews", WeirdNews ? "true" : "false" );
			root.SetAttribute( "tvnews", TVNews ? "true" : "false" );
			root.SetAttribute( "musicnews", MusicNews ? "true" : "false" );
			root.SetAttribute( "filmnews", FilmNews ? "true" : "false" );

			foreach( XmlNode old in root.SelectNodes( "mytheater" ) )
				root.RemoveChild( old );
			foreach( string id in MyTheaters.Keys )
			{
				XmlElement e = document.CreateElement( "mytheater" );
				e.SetAttribute( "id", id );
				root.AppendChild( e );
			}
			document.Save( fileName );
		}
	}
}
