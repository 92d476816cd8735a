using System;
using System.Windows.Forms;

namespace SolsaTor
{
    /// <summary>
    /// Small window that Program shows at the bottom right of the screen when the updater reports
    /// that a newer version is available.
    /// </summary>
    public class Update : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnClose;

        public Update()
        {
            InitializeComponent();
            this.Icon = SolsaTor.Properties.Resources.active_icon;
            Application.Idle += new EventHandler(this.Application_Idle);
        }

        /// <summary>
        /// Called once the updater has found a newer version: shows that an update is available.
        /// </summary>
        public void Checked()
        {
            this.lblMessage.Text = HardStrings.UpdateformUpdateAvailable;
        }

        /// <summary>
        /// Raises the window once the message loop first runs, that is above the licence dialog
        /// opened after it: under Mono with no window manager, TopMost alone keeps no window on top.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            Application.Idle -= new EventHandler(this.Application_Idle);
            this.BringToFront();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Application.Idle -= new EventHandler(this.Application_Idle);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(276, 80);
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(213, 105);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = HardStrings.UpdateformCloseButton;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Update
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 140);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Update";
            this.ShowInTaskbar = false;
            this.Text = "SolsaTor Update";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
