using System;
using System.Windows.Forms;

using PEXShared.Data;
using Showbiz.Forms;

namespace Showbiz
{
	static class Program
	{
		/// <summary>
		/// Loads the data file named by the first argument (Showbiz.xml by default), then runs the
		/// main form.
		/// </summary>
		[STAThread]
		static void Main( string[] args )
		{
			ShowbizSettings.Load( args.Length > 0 ? args[0] : ShowbizSettings.DefaultFileName );
			Application.Run( new MainForm() );
		}
	}
}
