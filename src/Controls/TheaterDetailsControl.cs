/*
 * Shows one theater: a header with its details above a rendered list of movies supplied by a
 * TheaterDetailHandler. Setting Theater pushes the value to both the header and the handler, so
 * they show the same theater. Selecting a movie opens its details through MainForm. The
 * ISupportTabbing members forward to the list, and SetFocus first resizes the header.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using PEXShared;
using PEXShared.Controls;
using PEXShared.Data;
using PEXShared.Handler_Support;
using PEXShared.Miscellaneous;
using PEXShared.Interfaces;

using Showbiz.Forms;
using Showbiz.Handler_Support;

namespace Showbiz.Controls
{
	/// <summary>
	/// Summary description for TheaterDetailsControl.
	/// </summary>
	public class TheaterDetailsControl : System.Windows.Forms.UserControl, ISupportTabbing
	{
        private PEXShared.Data.ShowbizTheater _Theater;
		public PEXShared.Data.ShowbizTheater Theater
		{
			get{ return _Theater; }
			// The handler exists from field initialization and the header from
			// InitializeComponent, so this setter works any time after construction.
			set 
			{ 
				_Theater = value;
                theaterDetailsHeader1.Theater = value;
				handler.Theater = value;
			}
		}

        private System.ComponentModel.IContainer components;
		private TheaterDetailsHeader theaterDetailsHeader1;
        private RenderedListControl rlMovies;
        private TheaterDetailHandler handler = new TheaterDetailHandler();

		public TheaterDetailsControl()
		{
			InitializeComponent();

			// The list draws and selects through this handler, which is how the selection handler
			// below can ask it for the chosen item.
			rlMovies.SupportRenderedListHandler = handler;
			rlMovies.ListItemSelected += new ListItemSelected( rlMovies_ListItemSelected );
		}

		private void rlMovies_ListItemSelected(object sender, RenderedListEventArgs e)
		{
			// Selections that are not a ShowbizMovie are ignored.
			ShowbizMovie movie = handler.GetSelectedItem() as ShowbizMovie;
			if( movie != null )
                MainForm.Instance.ShowMovieDetails( movie, null );
		}

		public bool MoveDown()
		{
			return rlMovies.MoveDown();
		}

		public bool MoveUp()
		{
			return rlMovies.MoveUp();
		}

		public bool MoveLeft( bool bRocker )
		{
			return rlMovies.MoveLeft( bRocker );
		}
	
		public bool MoveRight( bool bRocker )
		{
			return rlMovies.MoveRight( bRocker );
		}

		public bool Action()
		{
			return rlMovies.Action();
		}

		public bool SetFocus()
		{
            // Header height is 80 scaled pixels, one bold line shorter when
            // Configuration.UseMotoQLogic is set.
            int nHeight = Configuration.ScaleY( 80 );
            if( Configuration.UseMotoQLogic )
                nHeight -= Constants.FontBoldHeight;
            theaterDetailsHeader1.Height = nHeight;
            return rlMovies.SetFocus();
		}

		public bool LoseFocus()
		{
			return rlMovies.LoseFocus();
		}

		public bool HandleKey( KeyEventArgs e )
		{
			return rlMovies.HandleKey( e );
		}

		#region Control Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.rlMovies = new RenderedListControl();
            this.theaterDetailsHeader1 = new TheaterDetailsHeader();
            this.SuspendLayout();
            // 
            // rlMovies
            // 
            this.rlMovies.Dock = DockStyle.Fill;
            this.rlMovies.Name = "rlMovies";
            this.rlMovies.TabIndex = 0;
            // 
            // theaterDetailsHeader1
            // 
            this.theaterDetailsHeader1.Dock = DockStyle.Top;
            this.theaterDetailsHeader1.Name = "theaterDetailsHeader1";
            this.theaterDetailsHeader1.TabIndex = 1;
            // 
            // TheaterDetailsControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.rlMovies);
            this.Controls.Add(this.theaterDetailsHeader1);
            this.Name = "TheaterDetailsControl";
            this.Size = new System.Drawing.Size(240, 265);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
