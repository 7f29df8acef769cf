using System.Windows.Forms;

namespace PEXShared.Controls
{
	/// <summary>
	/// A drop-down list to pick a field's value from.
	/// </summary>
	public class ExpressComboBox : ComboBox
	{
		public ExpressComboBox()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}
	}
}
