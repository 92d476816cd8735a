/*
 * Shows a borderless splash window built from a bitmap resource, centered on the primary monitor,
 * which closes and disposes itself when clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolsaTor
{
    public class Splashscreen : TransparentForm
    {
        private System.ComponentModel.IContainer components = null;
        private Bitmap newBitmap;

        public Int32 mid_X;
        public Int32 mid_Y;

        public Splashscreen()
        {
            mid_X = SystemInformation.PrimaryMonitorSize.Width / 2;
            mid_Y = SystemInformation.PrimaryMonitorSize.Height / 2;

            newBitmap = SolsaTor.Properties.Resources.splash;
            SetBitmap(newBitmap, 255);

            InitializeComponent();
           
            this.Icon = SolsaTor.Properties.Resources.active_icon;
            // Placed after InitializeComponent so the form's size is set. For example, a 1920x1080
            // monitor gives a center of (960, 540), and a 534x188 form is placed at (693, 446).
            this.Location = new Point(mid_X - this.Size.Width / 2, mid_Y - this.Size.Height / 2);
        }



        /// <summary>
        /// Disposing the form is what closes the splash on click.
        /// </summary>
        private void Splashscreen_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(534, 188);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splashscreen";
            this.Text = "Välkommen till SolsaTor";
            this.Click += new System.EventHandler(this.Splashscreen_Click);
            this.ResumeLayout(false);

        }

    }
}
