using System.Windows.Forms;

namespace PEXShared.Interfaces
{
	/// <summary>
	/// Keypad navigation: each call returns true when the control handled the move, so its
	/// container can pass focus on when it returns false.
	/// </summary>
	public interface ISupportTabbing
	{
		bool MoveDown();
		bool MoveUp();
		bool MoveLeft( bool bRocker );
		bool MoveRight( bool bRocker );
		bool Action();
		bool SetFocus();
		bool LoseFocus();
		bool HandleKey( KeyEventArgs e );
	}
}
