/*
 * Shows a borderless first-run window, pre-filled from Settings.Default with the break interval,
 * the exercise count and the balloon setting, with English chosen. Finish writes these answers and
 * the language back to the settings and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolsaTor.Properties;

namespace SolsaTor
{
    /// <summary>
    /// First-run wizard. Its three questions set intervalMain, numExercise and the pre-alarm
    /// (visualNotify), and the language choice sets lang. Finish saves and closes it; MainForm
    /// then clears firstRun and starts the timer.
    /// </summary>
    public class ErgoWizardForm : Form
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

        private void InitializeComponent()
        {
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.intervalMain = new System.Windows.Forms.NumericUpDown();
            this.numExercise = new System.Windows.Forms.NumericUpDown();
            this.visualNotify = new System.Windows.Forms.CheckBox();
            this.langEng = new System.Windows.Forms.RadioButton();
            this.langSwe = new System.Windows.Forms.RadioButton();
            this.finishButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(12, 10);
            this.label8.Size = new System.Drawing.Size(436, 62);
            this.label8.Text = HardStrings.ErgoWizardFormLabel8;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(12, 76);
            this.label13.Size = new System.Drawing.Size(436, 30);
            this.label13.Text = HardStrings.ErgoWizardFormLabel13;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(12, 114);
            this.label10.Size = new System.Drawing.Size(340, 30);
            this.label10.Text = HardStrings.ErgoWizardFormLabel10;
            // 
            // intervalMain
            // 
            this.intervalMain.Location = new System.Drawing.Point(370, 116);
            this.intervalMain.Maximum = new decimal(new int[] { 240, 0, 0, 0 });
            this.intervalMain.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.intervalMain.Size = new System.Drawing.Size(64, 20);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 152);
            this.label9.Size = new System.Drawing.Size(340, 30);
            this.label9.Text = HardStrings.ErgoWizardFormLabel9;
            // 
            // numExercise
            // 
            this.numExercise.Location = new System.Drawing.Point(370, 154);
            this.numExercise.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numExercise.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numExercise.Size = new System.Drawing.Size(64, 20);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(12, 190);
            this.label11.Size = new System.Drawing.Size(340, 30);
            this.label11.Text = HardStrings.ErgoWizardFormLabel11;
            // 
            // visualNotify
            // 
            this.visualNotify.AutoSize = true;
            this.visualNotify.Location = new System.Drawing.Point(370, 192);
            this.visualNotify.Text = "On";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(12, 232);
            this.label12.Size = new System.Drawing.Size(436, 30);
            this.label12.Text = HardStrings.ErgoWizardFormLabel12;
            // 
            // langEng
            // 
            this.langEng.AutoSize = true;
            this.langEng.Location = new System.Drawing.Point(15, 266);
            this.langEng.Text = "English";
            // 
            // langSwe
            // 
            this.langSwe.AutoSize = true;
            this.langSwe.Location = new System.Drawing.Point(140, 266);
            this.langSwe.Text = "Svenska";
            // 
            // finishButton
            // 
            this.finishButton.Location = new System.Drawing.Point(373, 343);
            this.finishButton.Size = new System.Drawing.Size(75, 25);
            this.finishButton.Text = "Finish";
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // ErgoWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 380);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.intervalMain);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.numExercise);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.visualNotify);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.langEng);
            this.Controls.Add(this.langSwe);
            this.Controls.Add(this.finishButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ErgoWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = HardStrings.SolsaTorNameRegular;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown intervalMain;
        private System.Windows.Forms.NumericUpDown numExercise;
        private System.Windows.Forms.CheckBox visualNotify;
        private System.Windows.Forms.RadioButton langEng;
        private System.Windows.Forms.RadioButton langSwe;
        private System.Windows.Forms.Button finishButton;

        /// <summary>
        /// The position is half the primary screen size less half the window size, so a window 460
        /// pixels wide on a 1920-pixel screen starts at x 730.
        /// </summary>
        public ErgoWizardForm()
        {
            this.InitializeComponent();
            this.Icon = Resources.active_icon;
            // Centred on the primary screen, like its background form.
            this.Location = new Point(SystemInformation.PrimaryMonitorSize.Width / 2 - this.Width / 2,
                SystemInformation.PrimaryMonitorSize.Height / 2 - this.Height / 2);

            // The saved values must lie within 1 to 240 and 1 to 10, the ranges set in
            // InitializeComponent, or these assignments throw.
            intervalMain.Value = Settings.Default.intervalMain;
            numExercise.Value = Settings.Default.numExercise;
            visualNotify.Checked = Settings.Default.visualNotify;
            // Both radio buttons sit directly on the form, so they form one group, and Swedish
            // stays unchecked until the user picks it.
            langEng.Checked = true;
        }

        /// <summary>
        /// The answers are saved and the wizard closes, which runs MainForm's ErgoWiz_Disposed.
        /// </summary>
        private void finishButton_Click(object sender, EventArgs e)
        {
            Settings.Default.intervalMain = intervalMain.Value;
            Settings.Default.numExercise = (int)numExercise.Value;
            Settings.Default.visualNotify = visualNotify.Checked;
            // Any choice but Swedish stores the HardStrings default, so langEng itself is never
            // read here.
            Settings.Default.lang = langSwe.Checked ? "SWE" : HardStrings.ErgoWizardDefaultSetLanguage;
            Settings.Default.Save();
            this.Close();
        }
    }
}
