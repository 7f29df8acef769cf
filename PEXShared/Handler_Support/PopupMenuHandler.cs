namespace PEXShared.Handler_Support
{
	/// <summary>
	/// The rows of a popup menu: one line of text each, as a DefaultListHandler draws them.
	/// </summary>
	public class PopupMenuHandler : DefaultListHandler
	{
	}
}
