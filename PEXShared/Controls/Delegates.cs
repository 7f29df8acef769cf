using System;
using System.Windows.Forms;

using PEXShared.Controls.DataEntry;

namespace PEXShared.Controls
{
	public delegate void ListItemSelected( object sender, RenderedListEventArgs e );
	public delegate void SelectorItemSelected( object sender, int newIndex );
	public delegate void CustomFormClickedNC( object sender );
	public delegate void SettingsTabClicked( object sender, SettingsTabEventArgs e );
	public delegate void SettingsTabChanged( object sender, SettingsTabEventArgs e );
	public delegate void CustomFormActivateItem( object sender, CustomFormEventArgs e );
	public delegate void CustomFormChangeFocus( object sender, CustomFormChangeFocusArgs e );

	public class RenderedListEventArgs : EventArgs
	{
		public object Item;
		public int Index;

		public RenderedListEventArgs( object item, int index )
		{
			Item = item;
			Index = index;
		}
	}

	public class SettingsTabEventArgs : EventArgs
	{
		public int Index;

		public SettingsTabEventArgs( int index )
		{
			Index = index;
		}
	}

	public class CustomFormEventArgs : EventArgs
	{
		/// <summary>
		/// The field being edited.
		/// </summary>
		public RenderedField Item;
		/// <summary>
		/// The editor opened over the field.
		/// </summary>
		public Control EditableControl;

		public CustomFormEventArgs( RenderedField item, Control editableControl )
		{
			Item = item;
			EditableControl = editableControl;
		}
	}

	public class CustomFormChangeFocusArgs : EventArgs
	{
		/// <summary>
		/// The editor control that should take the focus.
		/// </summary>
		public Control Item;

		public CustomFormChangeFocusArgs( Control item )
		{
			Item = item;
		}
	}
}
