/*
 * Drives the list, check-box, data-entry form and settings-tab controls directly, without a main
 * form, and checks how they move, what Action does and which events they raise. Handlers for
 * ListItemSelected, CustomFormActivateItem and SettingsTabChanged store their arguments in fields,
 * and the tests assert on those fields. xUnit makes a new instance for each test, so each test
 * sees these fields unset.
 */
using System.Reflection;
using System.Windows.Forms;

using PEXShared.Controls;
using PEXShared.Controls.DataEntry;
using PEXShared.Handler_Support;
using Xunit;

namespace Showbiz.Tests
{
	public class ControlTests
	{
		/// <summary>
		/// Holds the last ListItemSelected arguments. It stays null when no event fires, and the
		/// check-box test relies on that.
		/// </summary>
		private RenderedListEventArgs selected;

		private void List_ListItemSelected( object sender, RenderedListEventArgs e )
		{
			selected = e;
		}

		[Fact]
		public void ListMovesStopAtTheEndsAndActionRaisesListItemSelected()
		{
			RenderedListControl list = new RenderedListControl();
			// With no handler assigned, MoveDown returns false rather than throwing.
			Assert.False( list.MoveDown() );
			DefaultListHandler handler = new DefaultListHandler();
			handler.AddItem( "1:00 PM" );
			handler.AddItem( "4:00 PM" );
			list.SupportRenderedListHandler = handler;
			list.ListItemSelected += new ListItemSelected( List_ListItemSelected );

			// Selection starts at row 0, so MoveUp fails. One MoveDown reaches row 1, the last
			// row, and the next MoveDown fails.
			Assert.False( list.MoveUp() );
			Assert.True( list.MoveDown() );
			Assert.False( list.MoveDown() );
			// Action on row 1 raises ListItemSelected with that row's text and index.
			Assert.True( list.Action() );
			Assert.Equal( "4:00 PM", selected.Item );
			Assert.Equal( 1, selected.Index );
		}

		[Fact]
		public void CheckBoxActionTogglesOnlyTheSelectedRow()
		{
			CheckBoxControlHandler handler = new CheckBoxControlHandler();
			handler.AddString( "Astrology" );
			handler.AddString( "Dear Abby" );
			// Row 0 is checked first so the test can show that Action leaves it alone.
			handler.SetItemChecked( 0, true );
			RenderedListControl list = new RenderedListControl();
			list.SupportRenderedListHandler = handler;
			list.ListItemSelected += new ListItemSelected( List_ListItemSelected );

			// Moves to row 1. The first Action checks it and the second Action unchecks it.
			list.MoveDown();
			Assert.True( list.Action() );
			Assert.True( handler.IsChecked( 0 ) );
			Assert.True( handler.IsChecked( 1 ) );
			list.Action();
			Assert.False( handler.IsChecked( 1 ) );
			// Toggling a check box does not raise ListItemSelected.
			Assert.Null( selected );
		}

		/// <summary>
		/// The control the form passed in its last CustomFormActivateItem event, which is the
		/// editor currently open.
		/// </summary>
		private Control editor;

		private void Form_ActivateItem( object sender, CustomFormEventArgs e )
		{
			editor = e.EditableControl;
			// A combo box gets two items so that index 1 is "WA", which the assertion on state's
			// value expects.
			ExpressComboBox cb = editor as ExpressComboBox;
			if( cb != null )
			{
				cb.Items.Add( "OR" );
				cb.Items.Add( "WA" );
			}
		}

		[Fact]
		public void EditorsWriteBackOnEndEditModeAndOnAMove()
		{
			RenderedControl form = new RenderedControl();
			RenderedField city = new RenderedField( "city", string.Empty, -1, "City:" );
			RenderedComboBox state = new RenderedComboBox( "state", string.Empty, -1, "State:" );
			RenderedField zip = new RenderedField( "zip", string.Empty, -1, "ZIP:" );
			zip.Numeric = true;
			form.AddField( city );
			// A static row sits between city and state. The MoveDown below must skip it, because
			// the cast that follows expects the state combo box.
			form.AddStatic( "or", true, System.Drawing.Color.Black );
			form.AddField( state );
			form.AddField( zip );
			form.CustomFormActivateItem += new CustomFormActivateItem( Form_ActivateItem );

			// Action on the first field opens its editor and raises CustomFormActivateItem, which
			// sets editor.
			Assert.True( form.Action() );
			editor.Text = "Springfield";
			form.EndEditMode();
			Assert.Equal( "Springfield", city.StrFieldValue );
			// EndEditMode copies the editor text into the field and removes the editor from the
			// form.
			Assert.Empty( form.Controls );

			Assert.True( form.MoveDown() );
			form.Action();
			((ExpressComboBox)editor).SelectedIndex = 1;
			// Moving away while editing also commits. StrFieldValue gets the item text and
			// IntFieldValue gets the index.
			Assert.True( form.MoveDown() );
			Assert.Equal( "WA", state.StrFieldValue );
			Assert.Equal( 1, state.IntFieldValue );

			form.Action();
			KeyPressEventArgs letter = new KeyPressEventArgs( 'a' );
			KeyPressEventArgs digit = new KeyPressEventArgs( '9' );
			// OnKeyPress is protected, so it is called through reflection to run the editor's key
			// filter without a window message.
			MethodInfo onKeyPress = typeof( Control ).GetMethod( "OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance );
			onKeyPress.Invoke( editor, new object[] { letter } );
			onKeyPress.Invoke( editor, new object[] { digit } );
			// The numeric field marks the letter handled, which blocks it, and lets the digit
			// through.
			Assert.True( letter.Handled );
			Assert.False( digit.Handled );
			// zip is the last field, so MoveDown fails. It still closes the editor.
			Assert.False( form.MoveDown() );
			Assert.Empty( form.Controls );
		}

		private SettingsTabEventArgs changed;

		private void Tab_SettingsTabChanged( object sender, SettingsTabEventArgs e )
		{
			changed = e;
		}

		[Fact]
		public void ChoosingFromTheMenuRaisesSettingsTabChanged()
		{
			SettingsTab tab = new SettingsTab();
			tab.Items.Add( "12/18/2026" );
			tab.Items.Add( "12/19/2026" );
			tab.SettingsTabChanged += new SettingsTabChanged( Tab_SettingsTabChanged );
			// Calls the menu's handler directly, as if row 1 had been picked, and expects
			// SettingsTabChanged with the same index.
			tab.menuControl_ListItemSelected( null, new RenderedListEventArgs( "12/19/2026", 1 ) );
			Assert.Equal( 1, changed.Index );
		}
	}
}
