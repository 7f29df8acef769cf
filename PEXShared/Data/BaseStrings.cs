using System.Globalization;
using System.Resources;

namespace PEXShared.Data
{
	/// <summary>
	/// Reads display text from the resource file named by resourceProject (Resources/NAME.restext,
	/// embedded as NAME.resources) in the assembly of the derived class.
	/// </summary>
	public class BaseStrings
	{
		protected string resourceProject;
		private ResourceManager resources;
		private CultureInfo culture = CultureInfo.InvariantCulture;

		protected void LoadResources( string language )
		{
			resources = new ResourceManager( resourceProject, this.GetType().Assembly );
			try
			{
				culture = CultureInfo.GetCultureInfo( language );
			}
			catch( CultureNotFoundException )
			{
				culture = CultureInfo.InvariantCulture;
			}
		}

		public string GetString( string key )
		{
			string s = resources.GetString( key, culture );
			return s == null ? key : s;
		}
	}
}
