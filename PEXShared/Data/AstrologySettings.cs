using System.Collections.Generic;

namespace PEXShared.Data
{
	/// <summary>
	/// The horoscopes and birthdays of the data file; ShowbizSettings.Load fills it.
	/// </summary>
	public class AstrologySettings
	{
		internal static AstrologySettings _Instance = null;

		public static AstrologySettings Instance
		{
			get
			{
				if( _Instance == null ) ShowbizSettings.Load( ShowbizSettings.DefaultFileName );
				return _Instance;
			}
		}

		public List<AstrologyItem> Items = new List<AstrologyItem>();
		public string CelebrityBirthdayHeader = string.Empty;
		public List<string> CelebrityBirthdays = new List<string>();
		public string HappyBirthdayHeader = string.Empty;
		public string HappyBirthdayMessage = string.Empty;
	}
}
