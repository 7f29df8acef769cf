using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PEXShared.Controls;
using PEXShared.Miscellaneous;

namespace Showbiz.Controls
{
    public class MyTheatersControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TitleBar titleBar1;
        public RenderedListControl rlMyTheaters;

        public MyTheatersControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Here we set the size of the title control manually since the width is determined by its parent
            this.titleBar1.Height = Constants.FontTallHeight + Configuration.ScaleY(2);
            this.titleBar1.Title = Showbiz.Data.Strings.MyTheaters;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBar1 = new PEXShared.Controls.TitleBar();
            this.rlMyTheaters = new PEXShared.Controls.RenderedListControl();
            this.SuspendLayout();
            // 
            // titleBar1
            // 
            this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar1.Name = "titleBar1";
            this.titleBar1.TabIndex = 0;
            // 
            // rlMyTheaters
            // 
            this.rlMyTheaters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rlMyTheaters.Name = "rlMyTheaters";
            this.rlMyTheaters.TabIndex = 1;
            // 
            // MyTheatersControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.rlMyTheaters);
            this.Controls.Add(this.titleBar1);
            this.Name = "MyTheatersControl";
            this.Size = new System.Drawing.Size(240, 150);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
