namespace PEXShared.Data
{
	/// <summary>
	/// Display text shared by every module, from Resources/Shared.restext.
	/// </summary>
	public class SharedStrings : BaseStrings
	{
		static SharedStrings _Instance = null;

		static SharedStrings Instance
		{
			get
			{
				if( _Instance == null ) _Instance = new SharedStrings();
				return _Instance;
			}
		}

		private SharedStrings()
		{
			resourceProject = "Shared";
			LoadResources( ExpressSettings.Language );
		}

		public static string Cancel
		{
			get { return Instance.GetString( "Cancel" ); }
		}

		public static string Done
		{
			get { return Instance.GetString( "Done" ); }
		}

		public static string Name
		{
			get { return Instance.GetString( "Name" ); }
		}

		public static string City
		{
			get { return Instance.GetString( "City" ); }
		}

		public static string State
		{
			get { return Instance.GetString( "State" ); }
		}

		public static string ZIP
		{
			get { return Instance.GetString( "ZIP" ); }
		}

		public static string Back
		{
			get { return Instance.GetString( "Back" ); }
		}

		public static string Menu
		{
			get { return Instance.GetString( "Menu" ); }
		}
	}
}
