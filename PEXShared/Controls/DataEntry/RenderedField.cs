namespace PEXShared.Controls.DataEntry
{
	/// <summary>
	/// A labelled field of a RenderedControl; its editor is a text box.
	/// </summary>
	public class RenderedField
	{
		public string Name;
		public string StrFieldValue;
		public int IntFieldValue;
		public string Label;
		/// <summary>
		/// The most characters the editor takes; 0 for no limit.
		/// </summary>
		public int LimitText = 0;
		/// <summary>
		/// The editor takes digits only.
		/// </summary>
		public bool Numeric = false;

		public RenderedField( string name, string strValue, int intValue, string label )
		{
			Name = name;
			StrFieldValue = strValue;
			IntFieldValue = intValue;
			Label = label;
		}
	}

	/// <summary>
	/// A field whose editor is a drop-down list; IntFieldValue is the chosen row.
	/// </summary>
	public class RenderedComboBox : RenderedField
	{
		public RenderedComboBox( string name, string strValue, int intValue, string label )
			: base( name, strValue, intValue, label )
		{
		}
	}
}
