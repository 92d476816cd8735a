using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SolsaTor.Properties;


namespace SolsaTor
{
    /// <summary>
    /// Borderless background form for the exercise window, drawn from a bitmap.
    /// </summary>
    public class bgExForm : TransparentForm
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
            // bgExForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(630, 440);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "bgExForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Exercises";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public bgExForm()
        {
            newBitmap = SolsaTor.Properties.Resources.exerciseForm_bg;
            this.SetBitmap(newBitmap, 255);
            this.InitializeComponent();

            this.Icon = Resources.active_icon;

            // The form sits 33 px up and left of the exercise window's saved position.
            this.Location = new Point(Settings.Default.exFormLoc.X - 33, Settings.Default.exFormLoc.Y - 33);
        }
    }
}
