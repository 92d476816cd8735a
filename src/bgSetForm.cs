/*
 * Shows the settings window's background as a frameless, layered form drawn from a bitmap resource
 * at full opacity. The constructor loads the bitmap and draws it, applies the designer layout and
 * icon, and then places the form 33 pixels left of and above the saved settings-window location.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SolsaTor.Properties;


namespace SolsaTor
{
    public class bgSetForm : TransparentForm
    {
        /// <summary>
        /// Keeps the background bitmap referenced after it has been passed to SetBitmap.
        /// </summary>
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
            // bgSetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(462, 561);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "bgSetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Inställningar";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public bgSetForm()
        {
            newBitmap = SolsaTor.Properties.Resources.setForm_bg;
            this.SetBitmap(newBitmap, 255);
            this.InitializeComponent();

            this.Icon = Resources.active_icon;

            // A saved location of (500, 300) puts this form at (467, 267).
            this.Location = new Point(Settings.Default.setFormLoc.X - 33,Settings.Default.setFormLoc.Y - 33);
            
        }
    }
}
