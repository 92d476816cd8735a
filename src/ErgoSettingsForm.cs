/*
 * Builds the settings window from Settings.Default: fixed rows for the timing numbers and
 * checkboxes, then one row of On and Priority checkboxes for each exercise counted in
 * exercise.xml. The exercise rows live in exOn and exPrio. Their index matches the exid in the XML
 * and the position in the comma-separated exerciseListString and prioListString. Save turns the
 * rows back into that comma form, sets the flags MainForm reads, writes every value and closes,
 * while Cancel closes without writing. Application.Idle is hooked once so the window raises itself
 * when the message loop first goes idle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SolsaTor.Properties;

namespace SolsaTor
{
    /// <summary>
    /// Settings window. It edits every setting the program reads, and for each exercise in
    /// exercise.xml whether it is on and prioritised. MainForm reads exChanged and intMainChanged
    /// when the window has closed.
    /// </summary>
    public class ErgoSettingsForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>True after a save that changed the exercise list, the priorities or the model.</summary>
        public bool exChanged;
        /// <summary>True after a save that changed intervalMain.</summary>
        public bool intMainChanged;

        /// <summary>
        /// Entry i is exercise i's box. Its Checked state becomes item i of exerciseListString, and
        /// exPrio does the same for prioListString.
        /// </summary>
        private List<CheckBox> exOn = new List<CheckBox>();
        private List<CheckBox> exPrio = new List<CheckBox>();

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Application.Idle is a static event that holds a reference to this form, so the
            // handler is also removed here in case the window closes before the first idle.
            Application.Idle -= new EventHandler(this.Application_Idle);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the window once the message loop first runs, that is above bgSetForm, which
        /// MainForm shows after it: under Mono with no window manager, TopMost alone keeps no
        /// window on top.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            // Unhooking first means the window is raised only once, not on every idle.
            Application.Idle -= new EventHandler(this.Application_Idle);
            this.BringToFront();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Each AddRow call sets its box's range: 1 to 240 minutes for both intervals, 1 to 10
        /// exercises, 1 to 120 idle minutes and 1 to 3600 idle seconds.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.intervalMain = new System.Windows.Forms.NumericUpDown();
            this.intervalMicro = new System.Windows.Forms.NumericUpDown();
            this.numExercise = new System.Windows.Forms.NumericUpDown();
            this.mainSensitivity = new System.Windows.Forms.NumericUpDown();
            this.microSensitivity = new System.Windows.Forms.NumericUpDown();
            this.soundNotify = new System.Windows.Forms.CheckBox();
            this.visualNotify = new System.Windows.Forms.CheckBox();
            this.mouseControl = new System.Windows.Forms.CheckBox();
            this.keyControl = new System.Windows.Forms.CheckBox();
            this.realTime = new System.Windows.Forms.CheckBox();
            this.showSplash = new System.Windows.Forms.CheckBox();
            this.modelList = new System.Windows.Forms.ComboBox();
            this.lang = new System.Windows.Forms.ComboBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(12, 8);
            this.groupBox1.Size = new System.Drawing.Size(370, 150);
            this.groupBox1.Text = "Breaks";
            this.AddRow(this.groupBox1, "Minutes between exercise breaks:", this.intervalMain, 20, 1, 240);
            this.AddRow(this.groupBox1, "Minutes between micro pauses:", this.intervalMicro, 46, 1, 240);
            this.AddRow(this.groupBox1, "Exercises in each break:", this.numExercise, 72, 1, 10);
            this.AddRow(this.groupBox1, "Idle minutes that restart the break countdown:", this.mainSensitivity, 98, 1, 120);
            this.AddRow(this.groupBox1, "Idle seconds that restart the micro countdown:", this.microSensitivity, 124, 1, 3600);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(12, 164);
            this.groupBox2.Size = new System.Drawing.Size(370, 94);
            this.groupBox2.Text = "Notification and activity";
            this.AddCheck(this.groupBox2, "Beep before a break", this.soundNotify, 10, 20);
            this.AddCheck(this.groupBox2, "Balloon before a break", this.visualNotify, 190, 20);
            this.AddCheck(this.groupBox2, "Watch the mouse", this.mouseControl, 10, 44);
            this.AddCheck(this.groupBox2, "Watch the keyboard", this.keyControl, 190, 44);
            this.AddCheck(this.groupBox2, "Count clock time, not work", this.realTime, 10, 68);
            this.AddCheck(this.groupBox2, "Show the splash screen", this.showSplash, 190, 68);
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(12, 264);
            this.groupBox3.Size = new System.Drawing.Size(370, 186);
            this.groupBox3.Text = "Exercises";
            this.modelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modelList.Items.AddRange(new object[] { "Sitting", "Standing" });
            this.modelList.Location = new System.Drawing.Point(60, 18);
            this.modelList.Size = new System.Drawing.Size(100, 21);
            this.lang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lang.Items.AddRange(new object[] { "ENG", "SWE" });
            this.lang.Location = new System.Drawing.Point(260, 18);
            this.lang.Size = new System.Drawing.Size(90, 21);
            this.groupBox3.Controls.Add(this.NewLabel("Model:", 10, 21));
            this.groupBox3.Controls.Add(this.modelList);
            this.groupBox3.Controls.Add(this.NewLabel("Tips in:", 190, 21));
            this.groupBox3.Controls.Add(this.lang);
            this.groupBox3.Controls.Add(this.NewLabel("On", 200, 46));
            this.groupBox3.Controls.Add(this.NewLabel("Priority", 270, 46));
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(226, 460);
            this.saveButton.Size = new System.Drawing.Size(75, 25);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(307, 460);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ErgoSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 494);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ErgoSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = HardStrings.ErgoMenuSettings;
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.NumericUpDown intervalMain;
        private System.Windows.Forms.NumericUpDown intervalMicro;
        private System.Windows.Forms.NumericUpDown numExercise;
        private System.Windows.Forms.NumericUpDown mainSensitivity;
        private System.Windows.Forms.NumericUpDown microSensitivity;
        private System.Windows.Forms.CheckBox soundNotify;
        private System.Windows.Forms.CheckBox visualNotify;
        private System.Windows.Forms.CheckBox mouseControl;
        private System.Windows.Forms.CheckBox keyControl;
        private System.Windows.Forms.CheckBox realTime;
        private System.Windows.Forms.CheckBox showSplash;
        private System.Windows.Forms.ComboBox modelList;
        private System.Windows.Forms.ComboBox lang;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;

        public ErgoSettingsForm()
        {
            this.InitializeComponent();
            this.Icon = Resources.active_icon;
            this.Location = Settings.Default.setFormLoc;
            Application.Idle += new EventHandler(this.Application_Idle);

            // One row per exercise: the display name is the name of its first movie in exercise.xml.
            XmlDocument doc = new XmlDocument();
            // exercise.xml is read from the program's own folder, not from the working directory.
            doc.Load(AppDomain.CurrentDomain.BaseDirectory + "exercise.xml");
            XmlNode mpeg = doc.SelectSingleNode("//mpeg");
            // The count is the value of the first attribute on the first mpeg element. The loop
            // expects a movie with a matching exid child element for every index from 0 to count
            // minus 1.
            int count = int.Parse(mpeg.Attributes[0].Value);
            string[] on = Settings.Default.exerciseListString.Split(',');
            string[] prio = Settings.Default.prioListString.Split(',');
            for (int i = 0; i < count; i++)
            {
                XmlNode movie = mpeg.SelectSingleNode("movie[exid='" + i + "']");
                // Rows are 22 pixels apart, so exercise 2 sits at y 110 and its name label at 113,
                // the same 3-pixel drop AddRow uses.
                int y = 66 + i * 22;
                this.groupBox3.Controls.Add(this.NewLabel(movie.Attributes["name"].Value, 10, y + 3));
                exOn.Add(new CheckBox());
                exPrio.Add(new CheckBox());
                this.AddCheck(this.groupBox3, "", exOn[i], 205, y);
                this.AddCheck(this.groupBox3, "", exPrio[i], 285, y);
                // A stored list shorter than the count leaves the extra rows off: with
                // "true,false" and three exercises, only the first is on.
                exOn[i].Checked = i < on.Length && on[i] == "true";
                exPrio[i].Checked = i < prio.Length && prio[i] == "true";
            }

            // Each assignment must fall inside the range set in InitializeComponent; a stored
            // intervalMain of 300, for example, throws here.
            intervalMain.Value = Settings.Default.intervalMain;
            intervalMicro.Value = Settings.Default.intervalMicro;
            numExercise.Value = Settings.Default.numExercise;
            mainSensitivity.Value = Settings.Default.mainSensitivity;
            microSensitivity.Value = Settings.Default.microSensitivity;
            soundNotify.Checked = Settings.Default.soundNotify;
            visualNotify.Checked = Settings.Default.visualNotify;
            mouseControl.Checked = Settings.Default.mouseControl;
            keyControl.Checked = Settings.Default.keyControl;
            realTime.Checked = Settings.Default.realTime;
            showSplash.Checked = Settings.Default.showSplash;
            // SelectedIndex accepts 0 (Sitting), 1 (Standing) or -1 for none; any other stored
            // value throws.
            modelList.SelectedIndex = Settings.Default.modelList;
            lang.SelectedItem = Settings.Default.lang;
        }

        private Label NewLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Text = text;
            return label;
        }

        /// <summary>
        /// Puts the number box in the right-hand column at x 290, with its label 3 pixels below the
        /// box's top.
        /// </summary>
        private void AddRow(GroupBox box, string text, NumericUpDown number, int y, int min, int max)
        {
            number.Minimum = min;
            number.Maximum = max;
            number.Location = new Point(290, y);
            number.Size = new Size(64, 20);
            box.Controls.Add(this.NewLabel(text, 10, y + 3));
            box.Controls.Add(number);
        }

        private void AddCheck(GroupBox box, string text, CheckBox check, int x, int y)
        {
            check.AutoSize = true;
            check.Location = new Point(x, y);
            check.Text = text;
            box.Controls.Add(check);
        }

        /// <summary>
        /// Writes the boxes in index order in the form the constructor splits, so boxes that are
        /// on, off, on give "true,false,true".
        /// </summary>
        private static string Join(List<CheckBox> boxes)
        {
            string[] values = new string[boxes.Count];
            for (int i = 0; i < boxes.Count; i++)
                values[i] = boxes[i].Checked ? "true" : "false";
            return string.Join(",", values);
        }

        /// <summary>
        /// With no exercise on, the message is shown and nothing is saved. Otherwise the settings
        /// are stored, the change flags set and the window closed.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            string exList = Join(exOn);
            string prioList = Join(exPrio);
            // At least one exercise has to stay on; the check looks for any "true" in the joined
            // list.
            if (!exList.Contains("true"))
            {
                MessageBox.Show(this, HardStrings.ErgoSettingsMustChooseOneExcercize, HardStrings.SolsaTorNameRegular);
                return;
            }
            Settings s = Settings.Default;
            // Both flags compare the new values with the stored ones, so they must be computed
            // before the settings are overwritten; a change of lang alone does not set exChanged.
            exChanged = exList != s.exerciseListString || prioList != s.prioListString || modelList.SelectedIndex != s.modelList;
            intMainChanged = intervalMain.Value != s.intervalMain;
            s.exerciseListString = exList;
            s.prioListString = prioList;
            s.modelList = modelList.SelectedIndex;
            // With nothing selected in lang, this stores null.
            s.lang = (string)lang.SelectedItem;
            s.intervalMain = intervalMain.Value;
            s.intervalMicro = intervalMicro.Value;
            s.numExercise = (int)numExercise.Value;
            s.mainSensitivity = (int)mainSensitivity.Value;
            s.microSensitivity = (int)microSensitivity.Value;
            s.soundNotify = soundNotify.Checked;
            s.visualNotify = visualNotify.Checked;
            s.mouseControl = mouseControl.Checked;
            s.keyControl = keyControl.Checked;
            s.realTime = realTime.Checked;
            s.showSplash = showSplash.Checked;
            s.Save();
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
