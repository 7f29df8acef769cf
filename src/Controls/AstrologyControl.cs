/*
 * Hosts a two-tab selector above three docked views (a horoscope list, a single-horoscope viewer
 * and a birthday viewer), and SetViewType keeps exactly one of them visible. Keypad calls arrive
 * through ISupportTabbing and go to whichever child is ActiveControl. When a view declines an up
 * or left move, focus jumps to the selector. When the selector declines a down or right move,
 * focus returns to the current view. Picking a list item opens that horoscope, and OnBack returns
 * to the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PEXShared.Data;
using PEXShared.Controls;
using PEXShared.Miscellaneous;
using PEXShared.Interfaces;
using PEXShared.Handler_Support;
using Showbiz.Data;
using Showbiz.Forms;
using Showbiz.Handler_Support;

namespace Showbiz.Controls
{
	public class AstrologyControl : System.Windows.Forms.UserControl,  ISupportTabbing
	{
		#region Component / Initialization

		private System.ComponentModel.Container components = null;
		private PEXShared.Controls.SimpleSelector		simpleSelector1;
		private PEXShared.Controls.RenderedListControl	rlHoroscopes;
		private BirthdayViewerControl 					ctrlBirthdayViewer;
		private HoroscopeViewerControl 					ctrlHoroscopeViewer;
		/// <summary>
		/// Supplies the items the horoscope list renders; Reset sets its selection back to the
		/// first entry. Dispose disposes it whether or not disposing is true.
		/// </summary>
		private AstrologyListHandler        			handler = new AstrologyListHandler();

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(handler != null) handler.Dispose();

			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.simpleSelector1 = new PEXShared.Controls.SimpleSelector();
			this.rlHoroscopes = new PEXShared.Controls.RenderedListControl();
			this.ctrlBirthdayViewer = new BirthdayViewerControl();
			this.ctrlHoroscopeViewer = new HoroscopeViewerControl();
			this.SuspendLayout();
			//
			// simpleSelector1
			//
			this.simpleSelector1.Dock = System.Windows.Forms.DockStyle.Top;
			this.simpleSelector1.Name = "simpleSelector1";
			this.simpleSelector1.Size = new System.Drawing.Size(231, 24);
			this.simpleSelector1.TabIndex = 1;
			//
			// rlHoroscopes
			//
			this.rlHoroscopes.Visible = false;
			this.rlHoroscopes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rlHoroscopes.Name = "rlHoroscopes";
			this.rlHoroscopes.TabIndex = 2;
			//
			// ctrlBirthdayViewer
			//
			this.ctrlBirthdayViewer.Visible = false;
			this.ctrlBirthdayViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlBirthdayViewer.Name = "ctrlBirthdayViewer";
			this.ctrlBirthdayViewer.TabIndex = 3;
			//
			// ctrlHoroscopeViewer
			//
			this.ctrlHoroscopeViewer.Visible = false;
			this.ctrlHoroscopeViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlHoroscopeViewer.Name = "ctrlHoroscopeViewer";
			this.ctrlHoroscopeViewer.TabIndex = 4;
			//
			// AstrologyControl
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.ctrlHoroscopeViewer);
			this.Controls.Add(this.ctrlBirthdayViewer);
			this.Controls.Add(this.rlHoroscopes);
			this.Controls.Add(this.simpleSelector1);
			this.Name = "AstrologyControl";
			this.Size = new System.Drawing.Size(231, 172);
			this.ResumeLayout(false);

		}
		#endregion

		public AstrologyControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Setup Selector
			this.simpleSelector1.AddItem( Strings.Horoscopes );
			this.simpleSelector1.AddItem( Strings.Birthdays );
			this.simpleSelector1.SelectorItemSelected += new PEXShared.Controls.SelectorItemSelected(this.simpleSelector1_SelectorItemSelected);
			this.simpleSelector1.SupportSimpleSelector = new TypeASimpleSelectorHandler();
			// The selector's designer height of 24 is passed through Configuration.ScaleY once,
			// after the designer has set it.
			this.simpleSelector1.Height = Configuration.ScaleY(this.simpleSelector1.Height);

			// Setup RenderedList
			this.rlHoroscopes.SupportRenderedListHandler = this.handler;
			this.rlHoroscopes.ListItemSelected += new PEXShared.Controls.ListItemSelected( this.rlHoroscopes_ListItemSelected );
		}

		#endregion

		#region ISupportTabbing

		protected enum ViewTypes { None, Entry, Birthdays, Horoscope };
		protected ViewTypes ViewType;
		/// <summary>
		/// Switching ActiveControl gives the new child focus only while this flag is set, so view
		/// changes made while unfocused move no focus.
		/// </summary>
		protected bool ControlHasFocus = false;
		protected ISupportTabbing activeControl = null;

		protected ISupportTabbing ActiveControl
		{
			get { return this.activeControl; }
			// The old child always loses focus before the swap, so at most one child shows focus.
			set
			{
				if(this.activeControl != null) this.activeControl.LoseFocus();

				this.activeControl = value;

				if(ControlHasFocus) this.activeControl.SetFocus();
			}
		}

		protected void SetActiveControlByViewType()
		{
			switch( ViewType )
			{
				case ViewTypes.Entry: 		ActiveControl = this.rlHoroscopes;       break;
				case ViewTypes.Birthdays: 	ActiveControl = this.ctrlBirthdayViewer; break;
				case ViewTypes.Horoscope: 	ActiveControl = this.ctrlHoroscopeViewer; break;
			}
		}

		/// <summary>
		/// All three views are hidden first, so only the chosen one is visible afterwards; None
		/// leaves them all hidden and ActiveControl unchanged. The menu text names the view
		/// ToggleView would switch to: Birthdays in the list or single horoscope, Horoscopes in
		/// birthdays.
		/// </summary>
		protected void SetViewType( ViewTypes newViewType )
		{
			this.rlHoroscopes.Visible = false;
			this.ctrlHoroscopeViewer.Visible = false;
			this.ctrlBirthdayViewer.Visible = false;

			if( newViewType == ViewTypes.Entry )
			{
				MainForm.Instance.SetAstrologyMenuItemText( Strings.Birthdays );
				ActiveControl = this.rlHoroscopes;
				this.rlHoroscopes.Visible = true;
			}
			else if( newViewType == ViewTypes.Birthdays )
			{
				MainForm.Instance.SetAstrologyMenuItemText( Strings.Horoscopes );
				ActiveControl = this.ctrlBirthdayViewer;
				this.ctrlBirthdayViewer.Visible = true;
			}
			else if( newViewType == ViewTypes.Horoscope )
			{
				MainForm.Instance.SetAstrologyMenuItemText( Strings.Birthdays );
				ActiveControl = this.ctrlHoroscopeViewer;
				this.ctrlHoroscopeViewer.Visible = true;
			}

			ViewType = newViewType;
		}

		public void Reset()
		{
			this.simpleSelector1.SelectIndex( 0 );
			this.handler.SetSelectedIndex( 0 );
			ViewType = ViewTypes.None;
		}

		/// <summary>
		/// Any view other than birthdays, including a single horoscope or None, goes to birthdays;
		/// birthdays goes back to the list. The selector index is set alongside so its highlighted
		/// tab matches.
		/// </summary>
		public void ToggleView()
		{
			if( ViewType == ViewTypes.Birthdays )
			{
				this.simpleSelector1.SelectIndex( 0 );
				SetViewType( ViewTypes.Entry );
				this.simpleSelector1.Invalidate();
			}
			else
			{
				this.simpleSelector1.SelectIndex( 1 );
				SetViewType( ViewTypes.Birthdays );
				this.simpleSelector1.Invalidate();
			}
		}

		/// <summary>
		/// Indexes follow the order items were added in the constructor. The ViewType checks stop a
		/// reselect of the current tab from rebuilding the view, yet choosing Horoscopes while a
		/// single horoscope is open still returns to the list.
		/// </summary>
		private void simpleSelector1_SelectorItemSelected(object sender, int newIndex)
		{
			switch(newIndex)
			{
				case 0: // Horoscopes
					if(ViewType != ViewTypes.Entry)
					{
						this.SetViewType(ViewTypes.Entry);
					}
					break;

				case 1: // Birthdays
					if(ViewType != ViewTypes.Birthdays)
					{
						this.SetViewType(ViewTypes.Birthdays);
					}
					break;
			}
		}

		private void rlHoroscopes_ListItemSelected(object sender, PEXShared.Controls.RenderedListEventArgs e)
		{
			this.ctrlHoroscopeViewer.Item = e.Item as AstrologyItem;
			this.SetViewType( ViewTypes.Horoscope );
		}

		public bool OnBack()
		{
			if(this.ViewType == ViewTypes.Horoscope)
			{
				this.SetViewType(ViewTypes.Entry);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Example: the selector has focus and declines Down, so focus moves to the list (or the
		/// open viewer) and the key counts as handled.
		/// </summary>
		public bool MoveDown()
		{
			bool Handled = false;

			if(this.ActiveControl != null)
			{
				Handled = ActiveControl.MoveDown();

				if(!Handled && (ActiveControl == this.simpleSelector1))
				{
					SetActiveControlByViewType();
					Handled = true;
				}
			}

			return Handled;
		}

		/// <summary>
		/// When a view declines Up, focus climbs to the selector; if the selector itself declines,
		/// false goes back to the caller.
		/// </summary>
		public bool MoveUp()
		{
			bool Handled = false;

			if(this.ActiveControl != null)
			{
				Handled = ActiveControl.MoveUp();

				if(!Handled && (ActiveControl != this.simpleSelector1))
				{
					ActiveControl = this.simpleSelector1;
					Handled = true;
				}
			}

			return Handled;
		}

		public bool MoveLeft(bool bRocker)
		{
			bool Handled = false;
			if(this.ActiveControl != null)
			{
				Handled = ActiveControl.MoveLeft(bRocker);

				if(!Handled && (ActiveControl != this.simpleSelector1))
				{
					ActiveControl = this.simpleSelector1;
					Handled = true;
				}
			}

			return Handled;
		}

		public bool MoveRight(bool bRocker)
		{
			bool Handled = false;
			if(this.ActiveControl != null)
			{
				Handled = ActiveControl.MoveRight(bRocker);

				if(!Handled && (ActiveControl == this.simpleSelector1))
				{
					SetActiveControlByViewType();
					Handled = true;
				}
			}

			return Handled;
		}

		public bool Action()
		{
			bool Handled = false;
			if(this.ActiveControl != null)
			{
				Handled = ActiveControl.Action();
			}

			return Handled;
		}

		/// <summary>
		/// Always returns false. With ViewType None the list view is built, and since
		/// ControlHasFocus is already true the ActiveControl setter focuses the list.
		/// </summary>
		public bool SetFocus()
		{
			ControlHasFocus = true;

			if(this.ViewType == ViewTypes.None)
			{
				SetViewType( ViewTypes.Entry );
			}
			else
			{
				ActiveControl.SetFocus();
			}

			return false;
		}

		public bool LoseFocus()
		{
			ControlHasFocus = false;
			bool Handled = false;
			if(this.ActiveControl != null)
			{
				Handled = ActiveControl.LoseFocus();
			}

			return Handled;
		}

		public bool HandleKey(KeyEventArgs e)
		{
			bool Handled = false;

			if(this.ActiveControl != null)
			{
				Handled = ActiveControl.HandleKey(e);
			}

			return Handled;
		}

		#endregion
	}
}
