using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PEXShared.Miscellaneous;

namespace PEXShared.Handler_Support
{
	/// <summary>
	/// The rows of a RenderedListControl: what they are, how tall each is, which one is selected
	/// and how each draws. Subclasses draw a row in OnDrawItem.
	/// </summary>
	public class BaseListHandler
	{
		protected List<object> _Items = new List<object>();
		protected int _ItemSize = Constants.FontNormalHeight + Configuration.ScaleY( 2 );
		protected int _Index = 0;

		public int ItemSize
		{
			get { return _ItemSize; }
			set { _ItemSize = value; }
		}

		public int SelectedIndex
		{
			get { return _Index; }
		}

		public virtual int GetNumItems()
		{
			return _Items.Count;
		}

		public virtual int GetItemSize( int ndx )
		{
			return _ItemSize;
		}

		public virtual int GetTotalHeight()
		{
			int height = 0;
			for( int i = 0; i < GetNumItems(); i++ )
				height += GetItemSize( i );
			return height;
		}

		public virtual object GetSelectedItem()
		{
			if( _Index >= 0 && _Index < _Items.Count )
				return _Items[_Index];
			return null;
		}

		public virtual bool MoveDown()
		{
			if( _Index >= GetNumItems() - 1 )
				return false;
			_Index++;
			return true;
		}

		public virtual bool MoveUp()
		{
			if( _Index <= 0 )
				return false;
			_Index--;
			return true;
		}

		/// <summary>
		/// Returns true when the handler acted on the selected row itself; false lets the list
		/// raise ListItemSelected.
		/// </summary>
		public virtual bool Action()
		{
			return false;
		}

		/// <summary>
		/// Selects the row under the point (in content coordinates).
		/// </summary>
		public virtual void MouseDown( object sender, MouseEventArgs e )
		{
			int index = HitTarget( new Point( e.X, e.Y ) );
			if( index != -1 )
				_Index = index;
		}

		/// <summary>
		/// Shades the selected row, then draws the row.
		/// </summary>
		public virtual void DrawItem( Graphics g, Rectangle rc, int ndx, bool controlHasFocus )
		{
			if( ndx == _Index )
				g.FillRectangle( controlHasFocus ? Constants.ShadingBrush : Constants.InactiveShadingBrush, rc );
			OnDrawItem( g, rc, ndx, ndx );
		}

		protected virtual void OnDrawItem( Graphics g, Rectangle rc, int ndx, int OrigNdx )
		{
		}

		/// <summary>
		/// The index of the row at p (content coordinates), or -1.
		/// </summary>
		public int HitTarget( Point p )
		{
			int y = 0;
			for( int i = 0; i < GetNumItems(); i++ )
			{
				int height = GetItemSize( i );
				if( p.Y >= y && p.Y < y + height )
					return i;
				y += height;
			}
			return -1;
		}

		public void AddItem( object item )
		{
			_Items.Add( item );
		}

		public void Clear()
		{
			_Items.Clear();
			_Index = 0;
		}

		public void Reset()
		{
			_Index = 0;
		}

		public void SetSelectedIndex( int ndx )
		{
			_Index = ndx;
		}
	}
}
