namespace PEXShared.Data
{
	public class ShowbizMovieShowdate
	{
		/// <summary>
		/// The movie's ID.
		/// </summary>
		public string ID = string.Empty;
		/// <summary>
		/// MM/dd/yyyy
		/// </summary>
		public string Date = string.Empty;
		/// <summary>
		/// The show times, separated by commas.
		/// </summary>
		public string Time = string.Empty;
	}
}
