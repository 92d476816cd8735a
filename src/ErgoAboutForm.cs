/*
 * Builds a borderless About window that shows the logo, the program name and the running
 * assembly's version, opened at the saved abFormLoc; its OK button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolsaTor.Properties;

namespace SolsaTor
{
    /// <summary>
    /// About window: the logo, the program's name and version, and a button that closes it.
    /// </summary>
    public class ErgoAboutForm : Form
    {
        private System.ComponentModel.IContainer components = null;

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
        /// No border is drawn, so the window has no title bar, and the OK button is its own way to
        /// close it.
        /// </summary>
        private void InitializeComponent()
        {
            this.logo = new System.Windows.Forms.PictureBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
            this.SuspendLayout();
            // 
            // logo
            // 
            this.logo.Image = SolsaTor.Properties.Resources.solsator_logo;
            this.logo.Location = new System.Drawing.Point(29, 40);
            this.logo.Size = new System.Drawing.Size(200, 60);
            // 
            // nameLabel
            // 
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.nameLabel.Location = new System.Drawing.Point(12, 130);
            this.nameLabel.Size = new System.Drawing.Size(234, 24);
            this.nameLabel.Text = HardStrings.SolsaTorNameRegular;
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(12, 160);
            this.versionLabel.Size = new System.Drawing.Size(234, 20);
            this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(91, 380);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // ErgoAboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 420);
            this.Controls.Add(this.logo);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ErgoAboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = HardStrings.ErgoMenuAbout;
            ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox logo;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.Button okButton;

        public ErgoAboutForm()
        {
            this.InitializeComponent();
            this.Icon = Resources.active_icon;
            this.versionLabel.Text = "Version " + typeof(ErgoAboutForm).Assembly.GetName().Version;
            // StartPosition is Manual, so the window opens at this saved point.
            this.Location = Settings.Default.abFormLoc;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
