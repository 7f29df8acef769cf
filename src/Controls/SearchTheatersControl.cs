/*
 * Theater search form with name, city, state and postal code inputs, drawn by a RenderedControl
 * under a title bar. The fields exist only after CreateControls builds them once, lays them out
 * and hooks the form's events; until then the four read-only properties return empty strings.
 * UpdateZipCodeField sets the postal field's length and digit rule from ExpressSettings and can be
 * called again. Activating the state item fills its combo box with US and CA entries, and every
 * ISupportTabbing call is forwarded to the rendered form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using PEXShared;
using PEXShared.Controls;
using PEXShared.Data;
using PEXShared.Controls.DataEntry;
using PEXShared.Miscellaneous;
using PEXShared.Interfaces;

namespace Showbiz.Controls
{
	/// <summary>
	/// Summary description for SearchTheatersControl.
	/// </summary>
	public class SearchTheatersControl : System.Windows.Forms.UserControl, ISupportTabbing
	{
        private System.ComponentModel.IContainer components;
		private TitleBar titleBar1;
		private PEXShared.Controls.DataEntry.RenderedControl rcSearchTheaters;
        protected PEXShared.Controls.DataEntry.RenderedField rfName;
        protected PEXShared.Controls.DataEntry.RenderedField rfCity;
        /// <summary>
        /// The only combo box; CustomFormActivateItem fills it when it is activated.
        /// </summary>
        protected PEXShared.Controls.DataEntry.RenderedComboBox rfState;
        protected PEXShared.Controls.DataEntry.RenderedField rfZIP;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.titleBar1 = new TitleBar();
            this.rcSearchTheaters = new RenderedControl();
            this.SuspendLayout();
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = DockStyle.Top;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.TabIndex = 1;
            // 
            // rcSearchTheaters
            // 
            this.rcSearchTheaters.Dock = DockStyle.Fill;
            this.rcSearchTheaters.Name = "rcSearchTheaters";
            this.rcSearchTheaters.TabIndex = 2;
            // 
            // SearchTheatersControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.rcSearchTheaters);
            this.Controls.Add(this.titleBar1);
            this.Name = "SearchTheatersControl";
            this.Size = new System.Drawing.Size(240, 150);
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Each getter checks its field, so callers can read it before CreateControls and get an
		/// empty string.
		/// </summary>
		public string TheaterName
		{
			get
			{
				if( rfName != null )
					return rfName.StrFieldValue;
				return string.Empty;
			}
		}

		public string City
		{
			get
			{
				if( rfCity != null )
					return rfCity.StrFieldValue;
				return string.Empty;
			}
		}

		public string State
		{
			get
			{
				if( rfState != null )
					return rfState.StrFieldValue;
				return string.Empty;
			}
		}

		public string ZIP
		{
			get
			{
				if( rfZIP != null )
					return rfZIP.StrFieldValue;
				return string.Empty;
			}
		}

		

		public SearchTheatersControl()
		{
			InitializeComponent();

			// One tall-font line plus 2 scaled pixels.
			titleBar1.Height = Constants.FontTallHeight + Configuration.ScaleY( 2 );
			titleBar1.Title = Data.Strings.TheaterSearch;
		}

		public void EndEditMode()
		{
			rcSearchTheaters.EndEditMode();
		}

		public void CreateControls()
		{
			// A non-null rfName means the form is already built, and returning keeps a second call
			// from adding every field and event handler again.
			if( rfName != null )
				return;

			// 0 = name
			rfName = new RenderedField( "name", string.Empty, -1, SharedStrings.Name + ":" );
			// 1 = city
			rfCity = new RenderedField( "city", string.Empty, -1, SharedStrings.City + ":" );
            // 2 = state
            rfState = new RenderedComboBox( "state", string.Empty, -1, SharedStrings.State + ":" );
			// 3 = zip
			rfZIP = new RenderedField( "zip", string.Empty, -1, SharedStrings.ZIP + ":" );

			// Screens taller than 240 pixels get half-line gaps around the centered separator;
			// shorter screens leave them out to save height.
			bool bNormalRes = (Screen.PrimaryScreen.Bounds.Height > 240);

			rcSearchTheaters.AddField( rfName );
			rcSearchTheaters.AddField( rfCity );
			rcSearchTheaters.AddField( rfState );
			if( bNormalRes )
				rcSearchTheaters.AddHalfLine();
			rcSearchTheaters.AddStaticCentered( Data.Strings.or, true );
			if( bNormalRes )
				rcSearchTheaters.AddHalfLine();
			// The postal field comes after the separator, apart from the name, city and state
			// group.
			rcSearchTheaters.AddField( rfZIP );
			rcSearchTheaters.AddStatic( Data.Strings.CityStateOrPostalRequired, true, System.Drawing.Color.Red );
			
			rcSearchTheaters.CustomFormActivateItem += new CustomFormActivateItem(CustomFormActivateItem);
			rcSearchTheaters.CustomFormChangeFocus += new CustomFormChangeFocus( CustomFormChangeFocus );
            rcSearchTheaters.ShowScrollbars = false;
            
            // Done last because UpdateZipCodeField does nothing while rfZIP is still null.
            UpdateZipCodeField();
        }

        public void UpdateZipCodeField()
        {
            // Nothing to change before CreateControls has built the field.
            if( rfZIP == null )
                return;
            
            // Numeric field will only allow digits and enter so postal Codes
            // will have to handle alpha text manually.
            if( ExpressSettings.AllowAlphaNumericPostalCodes )
            {
                // New logic - allow for a maximum of 10 characters beyond
                //  the line because a lot of postal codes now use letters
                rfZIP.LimitText = 10;
                rfZIP.Numeric = false;
            }
            else
            {
                // Otherwise five digits only, the length of a US ZIP code.
                rfZIP.LimitText = 5;
                rfZIP.Numeric = true;
            }
        }

		private void CustomFormChangeFocus( object sender, PEXShared.Controls.CustomFormChangeFocusArgs e )
		{
			// Lets the main form track which item of this form has focus.
			Showbiz.Forms.MainForm.Instance.SetActiveControl( e.Item );
		}

		private void CustomFormActivateItem( object sender, PEXShared.Controls.CustomFormEventArgs e )
		{
			ExpressComboBox cb = null;
			switch( e.Item.Name )
			{
                // Only the state combo needs work on activation: entries from Utility.States are
                // kept when their Country is US or CA.
                case "state":
                    cb = e.EditableControl as ExpressComboBox;
                    foreach( StateIdentifier si in Utility.States )
                    {
                        if( si.Country.Equals("US") || si.Country.Equals("CA") )
                            cb.Items.Add( si );
                    }

                    // -1 means nothing chosen yet; it becomes 0 so the combo opens on the first
                    // entry instead of with no selection.
                    if( rfState.IntFieldValue == -1 )
                        rfState.IntFieldValue = 0;
                    cb.SelectedIndex = rfState.IntFieldValue;
                    break;
			}
		}

		/// <summary>
		/// Each navigation member below passes the call to the rendered form and returns its
		/// result.
		/// </summary>
		public bool MoveDown()
		{
			return rcSearchTheaters.MoveDown();
		}

		public bool MoveUp()
		{
			return rcSearchTheaters.MoveUp();
		}

		public bool MoveLeft( bool bRocker )
		{
			return rcSearchTheaters.MoveLeft( bRocker );
		}
	
		public bool MoveRight( bool bRocker )
		{
			return rcSearchTheaters.MoveRight( bRocker );
		}

		public bool Action()
		{
			return rcSearchTheaters.Action();
		}

		public bool SetFocus()
		{
			return rcSearchTheaters.SetFocus();
		}

		public bool LoseFocus()
		{
			return rcSearchTheaters.LoseFocus();
		}

		public bool HandleKey( KeyEventArgs e )
		{
			return rcSearchTheaters.HandleKey( e );
		}
	}
}
