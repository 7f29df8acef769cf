using System.Drawing;
using System.Windows.Forms;

using PEXShared.Interfaces;

namespace PEXShared.Forms
{
	/// <summary>
	/// A form whose keypad focus is one ISupportTabbing control; the form routes the keys to it.
	/// </summary>
	public class BaseForm : Form
	{
		private ISupportTabbing activeControl = null;

		/// <summary>
		/// The old control loses the keypad focus, the new one takes it and the window focus.
		/// </summary>
		public new ISupportTabbing ActiveControl
		{
			get { return activeControl; }
			set
			{
				if( activeControl != null )
					activeControl.LoseFocus();
				activeControl = value;
				if( activeControl == null )
					return;
				activeControl.SetFocus();
				Control c = activeControl as Control;
				if( c != null )
					c.Focus();
			}
		}

		/// <summary>
		/// While a keypad control is active, its arrow keys go to the form's key handler, not to focus moves.
		/// </summary>
		protected override bool ProcessDialogKey( Keys keyData )
		{
			if( activeControl != null && (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right) )
				return false;
			return base.ProcessDialogKey( keyData );
		}

		protected void InitializeTitleBarCommandBar( Icon icon, string title )
		{
			if( icon != null )
				this.Icon = icon;
			this.Text = title;
		}
	}
}
