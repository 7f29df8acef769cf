/*
 * Pairs a state or province abbreviation with its country code; ToString shows just the
 * abbreviation.
 */
namespace PEXShared.Data
{
	public class StateIdentifier
	{
		public string Abbreviation;
		public string Country;

		public StateIdentifier( string abbreviation, string country )
		{
			Abbreviation = abbreviation;
			Country = country;
		}

		public override string ToString()
		{
			return Abbreviation;
		}
	}
}
