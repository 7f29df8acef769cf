namespace PEXShared.Data
{
	public class AstrologyItem
	{
		public string Name = string.Empty;
		public string Date = string.Empty;
		public int Stars;
		/// <summary>
		/// The horoscope.
		/// </summary>
		public string Text = string.Empty;
	}
}
