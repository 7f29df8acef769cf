/*
 * Builds a test data file whose show dates are counted from today, so the listings are always
 * current. Load writes the file to a fresh temporary path, loads it through ShowbizSettings.Load
 * and returns the path, so tests can reload it after a save. The file has two movies, three
 * theaters, one theater chosen by the user, and two horoscope signs with one birthday.
 */
using System;
using System.IO;

using PEXShared.Data;

namespace Showbiz.Tests
{
	/// <summary>
	/// Writes a data file in the listing service's format, with show dates from today on, and
	/// loads it as the program does.
	/// </summary>
	public static class TestData
	{
		/// <summary>
		/// Formats today plus days as MM/dd/yyyy in the invariant culture, the same form the
		/// show-date keys use. Date(0) is today.
		/// </summary>
		public static string Date( int days )
		{
			return DateTime.Today.AddDays( days ).ToString( "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture );
		}

		public static string Xml()
		{
			// T1 and T2 share city and state and differ in ZIP, and T3 is elsewhere. Time lists
			// mix bare times with AM and PM times. M2 has no advisory. Only T1 is the user's
			// theater.
			return "<showbiz astrology=\"true\" dearabby=\"false\" weirdnews=\"true\" tvnews=\"false\" musicnews=\"true\" filmnews=\"false\">"
				+ "<movie id=\"M1\" name=\"Harbor Lights\" runtime=\"1 hr 52 min\" rating=\"PG-13\" stars=\"3.5\" advisory=\"Some language\" director=\"Ann Lee\" writer=\"Bo Park\" producer=\"Cy Dunn\" distributor=\"North Films\" release=\"11/20/2026\">"
				+ "<genre>Drama</genre><actor>Dee Ross</actor><actor>Eli Stone</actor><review>A quiet film.</review><fullreview> It stays with you.</fullreview></movie>"
				+ "<movie id=\"M2\" name=\"Alpine Run\" runtime=\"1 hr 40 min\" rating=\"PG\" stars=\"2\"><genre>Action</genre></movie>"
				+ "<theater id=\"T1\" name=\"Grand Cinema\" location=\"100 Main St\" city=\"Springfield\" state=\"WA\" zip=\"98101\" movieline=\"555-0100\" ticketing=\"Y\">"
				+ "<showdate movie=\"M1\" date=\"" + Date( 0 ) + "\" time=\"12:01 AM, 11:59 PM\"/>"
				+ "<showdate movie=\"M1\" date=\"" + Date( 1 ) + "\" time=\"10:45 AM, 1:30, 7:00, 12:05 AM\"/>"
				+ "<showdate movie=\"M2\" date=\"" + Date( 1 ) + "\" time=\"2:00, 5:00 PM\"/></theater>"
				+ "<theater id=\"T2\" name=\"Rex Theater\" location=\"5 Oak Ave\" city=\"Springfield\" state=\"WA\" zip=\"98102\" movieline=\"555-0101\" ticketing=\"N\">"
				+ "<showdate movie=\"M1\" date=\"" + Date( 1 ) + "\" time=\"3:00, 6:00 PM\"/></theater>"
				+ "<theater id=\"T3\" name=\"Bay Plaza\" location=\"9 Pier Rd\" city=\"Seaview\" state=\"OR\" zip=\"97001\" movieline=\"555-0102\" ticketing=\"Y\">"
				+ "<showdate movie=\"M2\" date=\"" + Date( 0 ) + "\" time=\"4:00, 8:00 PM\"/></theater>"
				+ "<mytheater id=\"T1\"/>"
				+ "<astrology celebritybirthdayheader=\"Born today\" happybirthdayheader=\"Happy birthday\" happybirthdaymessage=\"A good year ahead.\">"
				+ "<sign name=\"Aries\" date=\"Mar 21 - Apr 19\" stars=\"3\">Bold moves pay.</sign>"
				+ "<sign name=\"Taurus\" date=\"Apr 20 - May 20\" stars=\"2\">Rest.</sign>"
				+ "<birthday>Fay Moon (1970)</birthday></astrology></showbiz>";
		}

		/// <summary>
		/// Writes the file to a new temporary path, loads it and returns the path.
		/// </summary>
		public static string Load()
		{
			// A GUID name makes each call's file new. The files are left in the temporary folder
			// afterwards.
			string path = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) + ".xml" );
			File.WriteAllText( path, Xml() );
			ShowbizSettings.Load( path );
			return path;
		}
	}
}
