using System.Collections.Generic;

namespace PEXShared.Data
{
	public class ShowbizMovie
	{
		public string ID = string.Empty;
		public string Name = string.Empty;
		public string Runtime = string.Empty;
		public string Rating = string.Empty;
		public string Advisory = string.Empty;
		public string Director = string.Empty;
		public string Writer = string.Empty;
		public string Producer = string.Empty;
		public string Distributor = string.Empty;
		public string Release = string.Empty;
		public string Stars = string.Empty;
		public string Review = string.Empty;
		public string FullReview = string.Empty;
		public List<string> Actors = new List<string>();
		public List<string> Genres = new List<string>();
	}
}
