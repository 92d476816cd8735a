using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SolsaTor.Properties;


namespace SolsaTor
{
    /// <summary>
    /// Borderless background form for the about window, drawn from a bitmap.
    /// </summary>
    public class bgAboutForm : TransparentForm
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
            // bgAboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(324, 486);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "bgAboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "About";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public bgAboutForm()
        {
            newBitmap = SolsaTor.Properties.Resources.AboutForm_bg;
            this.SetBitmap(newBitmap, 255);
            this.InitializeComponent();

            this.Icon = Resources.active_icon;

            // The form sits 33 px up and left of the about window's saved position.
            this.Location = new Point(Settings.Default.abFormLoc.X - 33, Settings.Default.abFormLoc.Y - 33);
        }
    }
}
