using System.Collections.Generic;

namespace PEXShared.Data
{
	public class ShowbizTheater
	{
		public string ID = string.Empty;
		public string Name = string.Empty;
		public string Location = string.Empty;
		public string City = string.Empty;
		public string State = string.Empty;
		public string ZIP = string.Empty;
		public string MovieLine = string.Empty;
		public string Ticketing = string.Empty;
		/// <summary>
		/// Keyed by the movie's ID followed by the show date.
		/// </summary>
		public Dictionary<string, ShowbizMovieShowdate> ShowDates = new Dictionary<string, ShowbizMovieShowdate>();
	}
}
