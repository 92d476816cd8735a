/*
 * Plays a list of exercise movies one at a time through an embedded Windows Media Player control,
 * in a borderless window opened at the saved exFormLoc. The index current marks the file to play.
 * The Start button loads that file or toggles pause, and the play-state handler moves to the next
 * file when one ends and keeps the button text in step with the player.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolsaTor.Properties;

namespace SolsaTor
{
    /// <summary>
    /// The exercise window: plays the chosen exercise movies in order, started and paused by the
    /// user.
    /// </summary>
    public class ExerciseForm : Form
    {
        private string[] files;
        /// <summary>
        /// Index into files of the file playing or next to play; it starts at 0 and returns to 0
        /// after the last file.
        /// </summary>
        private int current;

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
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(12, 12);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(540, 304);
            this.axWindowsMediaPlayer1.TabIndex = 0;
            this.axWindowsMediaPlayer1.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.axWindowsMediaPlayer1_PlayStateChange);
            this.axWindowsMediaPlayer1.MediaError += new AxWMPLib._WMPOCXEvents_MediaErrorEventHandler(this.axWindowsMediaPlayer1_MediaError);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 330);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(140, 30);
            this.button1.TabIndex = 1;
            this.button1.Text = HardStrings.ExerciseFormButton1TextStart;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(160, 338);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(290, 20);
            this.label1.TabIndex = 2;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(452, 330);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 30);
            this.button2.TabIndex = 3;
            this.button2.Text = "Close";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ExerciseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(564, 374);
            this.Controls.Add(this.axWindowsMediaPlayer1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ExerciseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Exercises";
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        public AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;

        public ExerciseForm(string file)
            : this(new string[] { file })
        {
        }

        /// <summary>
        /// The files are named as in exercise.xml and lie beside it.
        /// </summary>
        public ExerciseForm(string[] files)
        {
            // The list must hold at least one name, because Start reads files[current] whenever
            // nothing is playing or paused.
            this.files = files;
            this.InitializeComponent();
            this.Icon = Resources.active_icon;
            this.Location = Settings.Default.exFormLoc;
        }

        /// <summary>
        /// Start plays the current file (from the first), or goes on after a pause; Pause pauses it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
                axWindowsMediaPlayer1.Ctlcontrols.pause();
            else if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPaused)
                axWindowsMediaPlayer1.Ctlcontrols.play();
            else
            {
                // Clears an earlier media error message before the next file loads.
                label1.Text = "";
                axWindowsMediaPlayer1.URL = AppDomain.CurrentDomain.BaseDirectory + files[current];
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// When a file ends the next one plays; after the last, Start begins again from the first.
        /// </summary>
        private void axWindowsMediaPlayer1_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {
            if (e.newState == (int)WMPLib.WMPPlayState.wmppsMediaEnded)
            {
                // With three files, the end of file 2 makes current 3, so it wraps to 0 and
                // nothing more plays until Start is pressed.
                current++;
                if (current < files.Length)
                    axWindowsMediaPlayer1.URL = AppDomain.CurrentDomain.BaseDirectory + files[current];
                else
                    current = 0;
            }
            // The text follows the player's present playState rather than e.newState, so it reads
            // Pause only while a file is playing.
            if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
                button1.Text = HardStrings.ExerciseFormButton1TextPaus;
            else
                button1.Text = HardStrings.ExerciseFormButton1TextStart;
        }

        private void axWindowsMediaPlayer1_MediaError(object sender, AxWMPLib._WMPOCXEvents_MediaErrorEvent e)
        {
            // The message stays until the next Start press clears it.
            label1.Text = HardStrings.ExerciseFormMediaError;
        }
    }
}
