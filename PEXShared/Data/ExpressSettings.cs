using System.Configuration;

namespace PEXShared.Data
{
	/// <summary>
	/// Settings every module shares, read from the program's App.config appSettings when present.
	/// </summary>
	public class ExpressSettings
	{
		public static string Language = ReadSetting( "Language", "en" );
		public static bool AllowAlphaNumericPostalCodes = ReadSetting( "AllowAlphaNumericPostalCodes", "false" ).ToLower() == "true";

		private static string ReadSetting( string key, string defaultValue )
		{
			string value = ConfigurationManager.AppSettings[key];
			return value == null ? defaultValue : value;
		}
	}
}
