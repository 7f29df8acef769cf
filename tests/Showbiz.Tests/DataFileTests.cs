/*
 * Checks that the data file loads into the static ShowbizSettings.Instance and
 * AstrologySettings.Instance, and that it saves and reloads. Every Load replaces these shared
 * instances, which is why the assembly attribute turns off parallel test runs. UtilityTests covers
 * date parsing and word wrapping against a Graphics.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

using PEXShared.Data;
using PEXShared.Miscellaneous;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Showbiz.Tests
{
	public class DataFileTests
	{
		[Fact]
		public void LoadFillsMoviesTheatersMyTheatersAndAstrology()
		{
			// Writes a fresh temporary copy of the test data and loads it, so every test starts
			// from the same contents.
			TestData.Load();
			ShowbizSettings s = ShowbizSettings.Instance;

			Assert.True( s.Astrology );
			Assert.False( s.DearAbby );
			ShowbizMovie m1 = s.Movies["M1"];
			Assert.Equal( "Harbor Lights", m1.Name );
			// Stars stays a string as written in the file, not a number.
			Assert.Equal( "3.5", m1.Stars );
			Assert.Equal( new string[] { "Dee Ross", "Eli Stone" }, m1.Actors.ToArray() );
			Assert.Equal( "Drama", m1.Genres[0] );
			Assert.Equal( "A quiet film.", m1.Review );
			// M2 has no advisory attribute, and the missing attribute reads as an empty string
			// rather than null.
			Assert.Equal( string.Empty, s.Movies["M2"].Advisory );

			Assert.Equal( 3, s.Theaters.Count );
			// ShowDates is keyed by movie ID followed by the date in MM/dd/yyyy form. Date(1) is
			// tomorrow.
			ShowbizMovieShowdate sd = s.Theaters[0].ShowDates["M1" + TestData.Date( 1 )];
			Assert.Equal( "M1", sd.ID );
			// The time list is kept exactly as written, bare times without AM or PM included.
			Assert.Equal( "10:45 AM, 1:30, 7:00, 12:05 AM", sd.Time );
			Assert.Equal( new string[] { "T1" }, new List<string>( s.MyTheaters.Keys ).ToArray() );

			AstrologySettings a = AstrologySettings.Instance;
			Assert.Equal( 2, a.Items.Count );
			// Signs keep their file order, and a sign's stars are read as an integer.
			Assert.Equal( "Taurus", a.Items[1].Name );
			Assert.Equal( 2, a.Items[1].Stars );
			Assert.Equal( "Bold moves pay.", a.Items[0].Text );
			Assert.Equal( "Born today", a.CelebrityBirthdayHeader );
			Assert.Equal( "Fay Moon (1970)", a.CelebrityBirthdays[0] );
		}

		[Fact]
		public void SaveKeepsFlagsAndMyTheatersAndLeavesListingsIntact()
		{
			string path = TestData.Load();
			ShowbizSettings s = ShowbizSettings.Instance;
			s.Astrology = false;
			s.DearAbby = true;
			// T3 is added before T2 so the reload can show that saving keeps insertion order
			// instead of sorting by ID.
			s.MyTheaters.Remove( "T1" );
			s.MyTheaters.Add( "T3", s.Theaters[2] );
			s.MyTheaters.Add( "T2", s.Theaters[1] );
			s.Save();

			ShowbizSettings.Load( path );
			s = ShowbizSettings.Instance;
			Assert.False( s.Astrology );
			Assert.True( s.DearAbby );
			// weirdnews was never touched, and its true value from the file survives the save.
			Assert.True( s.WeirdNews );
			Assert.Equal( new string[] { "T3", "T2" }, new List<string>( s.MyTheaters.Keys ).ToArray() );
			// The listings and astrology data come back with the same counts, so Save writes them
			// back unchanged as well as the flags.
			Assert.Equal( 3, s.Theaters.Count );
			Assert.Equal( 2, s.Movies.Count );
			Assert.Equal( 2, AstrologySettings.Instance.Items.Count );
		}

		[Fact]
		public void MissingFileLoadsEmpty()
		{
			// A fresh GUID name means the file does not exist. Load then gives empty collections
			// and false flags instead of throwing.
			ShowbizSettings.Load( Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) + ".xml" ) );
			Assert.Empty( ShowbizSettings.Instance.Theaters );
			Assert.Empty( ShowbizSettings.Instance.MyTheaters );
			Assert.False( ShowbizSettings.Instance.Astrology );
			Assert.Empty( AstrologySettings.Instance.Items );
		}
	}

	public class UtilityTests
	{
		[Fact]
		public void ParseDateTimeReadsDatesAndBareTimesAndRefusesTheRest()
		{
			Assert.Equal( new DateTime( 2026, 12, 18 ), Utility.ParseDateTime( "12/18/2026", "MM/dd/yyyy" ) );
			// A time with no date resolves to today at that time: 7:30 PM gives Today plus 19
			// hours and 30 minutes.
			Assert.Equal( DateTime.Today.AddHours( 19 ).AddMinutes( 30 ), Utility.ParseDateTime( "7:30 PM" ) );
			// Text that cannot be parsed gives DateTime.MinValue rather than an exception.
			Assert.Equal( DateTime.MinValue, Utility.ParseDateTime( "later" ) );
			// Day-first text fails against MM/dd/yyyy because 18 is not a valid month.
			Assert.Equal( DateTime.MinValue, Utility.ParseDateTime( "18/12/2026", "MM/dd/yyyy" ) );
		}

		[Fact]
		public void SegmentStringAcrossLinesBreaksAtWordsWithinTheWidth()
		{
			// A small bitmap supplies a Graphics for measuring text without a window.
			using( Bitmap bmp = new Bitmap( 10, 10 ) )
			using( Graphics g = Graphics.FromImage( bmp ) )
			{
				string text = "the quick brown fox jumps over the lazy dog again and again";
				// The width is just over three short words, so the sentence has to wrap onto more
				// than two lines.
				int width = (int)g.MeasureString( "the quick brown", Constants.FontNormal ).Width + 1;
				List<string> lines = Utility.SegmentStringAcrossLines( g, Constants.FontNormal, text, width );

				Assert.True( lines.Count > 2 );
				// Joining the lines with single spaces gives back the text. So breaks only replace
				// spaces and no word is split or dropped.
				Assert.Equal( text, string.Join( " ", lines.ToArray() ) );
				foreach( string line in lines )
					Assert.True( g.MeasureString( line, Constants.FontNormal ).Width <= width, line );
			}
		}
	}
}
