/*
 * Settings dialog with six checkboxes, Astrology through FilmNews, held in a
 * CheckBoxControlHandler and drawn by a rendered list. The constructor adds each label with its
 * current value from ShowbizSettings.Instance in a fixed order. When the form closes with
 * DialogResult.OK, the Closing handler reads the checks back by the same indexes and stores them.
 * Save and Cancel only set DialogResult, and key presses are routed to the active control's
 * navigation methods.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using PEXShared;
using PEXShared.Data;
using PEXShared.Miscellaneous;
using PEXShared.Handler_Support;
using PEXShared.Controls;

namespace Showbiz.Forms
{
	/// <summary>
	/// Summary description for ShowbizSettingsForm.
	/// </summary>
	public class ShowbizSettingsForm : PEXShared.Forms.BaseForm
	{
        private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuSave;
		private MenuItem menuCancel;
		private PEXShared.Controls.TitleBar titleBar1;
		private RenderedListControl renderedListControl1;

		/// <summary>
		/// Holds the labels and check states; created first in the constructor so the list can be
		/// bound to it.
		/// </summary>
		protected CheckBoxControlHandler handler;
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu1 = new MainMenu();
			this.menuSave = new MenuItem();
			this.menuCancel = new MenuItem();
			this.renderedListControl1 = new RenderedListControl();
			this.titleBar1 = new PEXShared.Controls.TitleBar();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuSave);
			this.mainMenu1.MenuItems.Add(this.menuCancel);
			// 
			// menuSave
			// 
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuCancel
			// 
			this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
			// 
			// renderedListControl1
			// 
			this.renderedListControl1.Dock = DockStyle.Fill;
			this.renderedListControl1.Name = "renderedListControl1";
			this.renderedListControl1.TabIndex = 1;
			// 
			// titleBar1
			// 
			this.titleBar1.Dock = DockStyle.Top;
			this.titleBar1.Name = "titleBar1";
			this.titleBar1.TabIndex = 0;
			// 
			// ShowbizSettingsForm
			// 
            this.AutoScaleMode = AutoScaleMode.None;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.renderedListControl1);
			this.Controls.Add(this.titleBar1);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "ShowbizSettingsForm";
			this.WindowState = FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ShowbizSettingsForm_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShowbizSettingsForm_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		public ShowbizSettingsForm()
		{
			handler = new CheckBoxControlHandler();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			LocalizeForm();
            
            // Indexes 0 to 5 follow the order of these AddString calls, and the Closing handler
            // relies on that same order. Any entry added, removed or moved must change in both
            // places.
            int nStart = 0;
			handler.AddString( Data.Strings.Astrology );
			handler.SetItemChecked( nStart++, ShowbizSettings.Instance.Astrology );
			
			handler.AddString( Data.Strings.DearAbby );
			handler.SetItemChecked( nStart++, ShowbizSettings.Instance.DearAbby );

			handler.AddString( Data.Strings.WeirdNews );
			handler.SetItemChecked( nStart++, ShowbizSettings.Instance.WeirdNews );

			handler.AddString( Data.Strings.TVNews );
			handler.SetItemChecked( nStart++, ShowbizSettings.Instance.TVNews );

			handler.AddString( Data.Strings.MusicNews );
			handler.SetItemChecked( nStart++, ShowbizSettings.Instance.MusicNews );

			handler.AddString( Data.Strings.FilmNews );
			handler.SetItemChecked( nStart++, ShowbizSettings.Instance.FilmNews );

			renderedListControl1.SupportRenderedListHandler = handler;

			titleBar1.Height = Constants.FontTallHeight + Configuration.ScaleY( 2 );
			
			InitializeTitleBarCommandBar( null, Data.Strings.ExpressEntertain );

			// Focus starts on the list so that the key handler's calls through ActiveControl reach
			// the checkboxes.
			this.ActiveControl = renderedListControl1;
		}

		private void LocalizeForm()
		{
			titleBar1.Title = Data.Strings.EntertainSettings;
			this.Text = Data.Strings.EntertainSettings;

			this.menuCancel.Text = SharedStrings.Cancel;
			this.menuSave.Text = SharedStrings.Done;
		}


		private void ShowbizSettingsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel, or any close without OK, leaves ShowbizSettings unchanged.
			if( DialogResult == DialogResult.OK )
			{
                // Map the indexes to the actual item...
                int nStart = 0;
				ShowbizSettings.Instance.Astrology = handler.IsChecked( nStart++ );
				ShowbizSettings.Instance.DearAbby = handler.IsChecked( nStart++ );
				ShowbizSettings.Instance.WeirdNews = handler.IsChecked( nStart++ );
				ShowbizSettings.Instance.TVNews = handler.IsChecked( nStart++ );
				ShowbizSettings.Instance.MusicNews = handler.IsChecked( nStart++ );
				ShowbizSettings.Instance.FilmNews = handler.IsChecked( nStart++ );
			}
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			// On a modal form, setting DialogResult closes it, which raises Closing and saves the
			// checks.
			DialogResult = DialogResult.OK;
		}

		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void ShowbizSettingsForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Make sure that the activecontrol is a supportTabbing control...
			if( e.KeyCode == Keys.Up )
				ActiveControl.MoveUp();
			else if( e.KeyCode == Keys.Down )
				ActiveControl.MoveDown();
			else if( e.KeyCode == Keys.Left )
				ActiveControl.MoveLeft(false);
			else if( e.KeyCode == Keys.Right )
				ActiveControl.MoveRight(false);
			else if( e.KeyCode == Keys.Enter )
				ActiveControl.Action();
			else 
				ActiveControl.HandleKey( e );
		}
	}
}
