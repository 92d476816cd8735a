using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SolsaTor.Properties;


namespace SolsaTor
{
    /// <summary>
    /// Borderless background form for the first-run wizard, drawn from a bitmap.
    /// </summary>
    public class bgWizForm : TransparentForm
    {
        private System.Drawing.Bitmap newBitmap;

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // bgWizForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(526, 446);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "bgWizForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Welcome";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public bgWizForm()
        {
            newBitmap = SolsaTor.Properties.Resources.wizForm_bg;
            this.SetBitmap(newBitmap, 255);
            this.InitializeComponent();

            this.Icon = Resources.active_icon;

            // The wizard has no saved position: like the wizard, the form is centred on the primary
            // screen, so it frames the wizard by 33 px on every side.
            this.Location = new Point(SystemInformation.PrimaryMonitorSize.Width / 2 - newBitmap.Width / 2, SystemInformation.PrimaryMonitorSize.Height / 2 - newBitmap.Height / 2);
        }
    }
}
