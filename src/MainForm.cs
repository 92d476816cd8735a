/*
 * Runs a tray-icon break reminder driven by a one-second timer and by global keyboard and mouse
 * events. The constructor builds the tray menu, starts the timer and fills exOrder with exercise
 * filenames and microOrder with short texts, both read from exercise.xml; on first run it instead
 * stops the timer and shows a wizard. Each tick checks the main deadline (ergoElapseMain) and
 * opens an ExerciseForm with one or more picks from exOrder, then checks the micro deadline and
 * opens a MicroForm; activity events push these deadlines back or restart the timer. Each dialog
 * has a background form that follows it 33 pixels up and to the left. The Disposed handlers save
 * window positions, refill lists, reset deadlines and restart the timer, and closeOpen runs before
 * most windows open so a new one replaces whatever is shown.
 */
namespace SolsaTor
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Media;
    using System.Threading;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Xml;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// As an ApplicationContext it has no main form of its own; the message loop lives as long as
    /// this object and ends through ExitThreadCore, reached from the Quit menu item.
    /// </summary>
    public class MainForm : ApplicationContext
    {
        #region ---------------- Required designer variable. ---------------- 

        /// <summary>
        /// Container handed to the NotifyIcon constructor; ExitThreadCore hides and disposes the
        /// icon itself directly.
        /// </summary>
        private System.ComponentModel.IContainer ergoComponents;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region ---------------- Variables ---------------- 

        private System.Windows.Forms.ContextMenuStrip ergoContextMenu;

        private System.Windows.Forms.NotifyIcon ergoIcon;

        private System.Windows.Forms.ToolStripMenuItem ergoActive;
        private System.Windows.Forms.ToolStripMenuItem ergoDiscreet;
        private System.Windows.Forms.ToolStripMenuItem ergoDisabled;
        private System.Windows.Forms.ToolStripMenuItem ergoNow;
        private System.Windows.Forms.ToolStripMenuItem ergoSettings;
        private System.Windows.Forms.ToolStripMenuItem ergoInvite;
        private System.Windows.Forms.ToolStripMenuItem ergoBuyNow;
        private System.Windows.Forms.ToolStripMenuItem ergoOnline;
        private System.Windows.Forms.ToolStripMenuItem ergoLicense;
        private System.Windows.Forms.ToolStripMenuItem ergoAbout;
        private System.Windows.Forms.ToolStripMenuItem ergoExit;
        private System.Windows.Forms.ToolStripMenuItem emptyLine;

        private System.Windows.Forms.Timer ergoTimer;

        /// <summary>
        /// Each dialog field below is paired with a bg form shown behind it; the LocationChanged
        /// handlers keep the pair in step, and the dialog's Disposed handler disposes the
        /// background.
        /// </summary>
        public ErgoSettingsForm setForm;
        public bgSetForm setFormBG;

        public ExerciseForm exForm;
        /// <summary>
        /// Static, unlike the other background fields; a new instance replaces it every time an
        /// exercise window opens.
        /// </summary>
        public static bgExForm exFormBG;
        public MicroForm mForm;
        public bgMicForm mFormBG;
        public LicenseForm licenseform;
        public ErgoWizardForm ergoWiz;
        public bgWizForm wizFormBG;
        public ErgoAboutForm aboutForm;
        public bgAboutForm aboutFormBG;


        /// <summary>
        /// Counts seconds of inactivity while an exercise window is open; ergoNow_Click and
        /// mainTimerHelper start it and exForm_Disposed stops it.
        /// </summary>
        private System.Windows.Forms.Timer autoCloseTimer;

        /// <summary>
        /// Moment the next exercise window is due. It is set to now plus intervalMain minutes at
        /// start, whenever an exercise window closes, when the settings change the interval, and
        /// when the user has been idle longer than mainSensitivity.
        /// </summary>
        private DateTime ergoElapseMain = new DateTime();
        /// <summary>
        /// Moment the next micro pause is due; microTimerHelper keeps pushing it forward while the
        /// user is idle and moves it past ergoElapseMain when it would fall after the main break.
        /// </summary>
        private DateTime ergoElapseMicro = new DateTime();
        /// <summary>
        /// Time of the last key or mouse event, written only while realTime is off; it stays at its
        /// initial minimum value otherwise, so every idle test against it passes when realTime is
        /// on.
        /// </summary>
        private DateTime ergoLastWork = new DateTime();
        /// <summary>
        /// Time of the last activity of the kinds enabled by keyControl and mouseControl;
        /// microTimerHelper measures micro idle time from it.
        /// </summary>
        private DateTime ergoMicroWork = new DateTime();
        private TimeSpan ergoNext = new TimeSpan();

        /// <summary>
        /// Seconds counted by autoCloseTimer_Tick; reset by any key or mouse event and while the
        /// exercise video plays or is paused.
        /// </summary>
        private int autoClose;

        public static Font boxFont;
        
        /// <summary>
        /// The fields from here to numKey feed only the debug view; the activity handlers update
        /// them only while debugForm is set.
        /// </summary>
        private System.Windows.Forms.Timer debugTimer;
        private DateTime lastMain = new DateTime();
        private DateTime lastMouse = new DateTime();
        private DateTime lastKey = new DateTime();
        private int sinceMouse;
        private int sinceKey;
        private int numMouse;
        private int numKey;

        private UserActivityHook ergoHook;
        public int plListIndex;
        public ergoDebug debugForm = null;
        public string nextEx = "";
        /// <summary>
        /// Pool of exercise filenames. A prioritized exercise is added four times so it is drawn
        /// four times as often, a draw removes all its copies, and the pool is rebuilt by
        /// set_exOrder once it is empty.
        /// </summary>
        ArrayList exOrder;
		/// <summary>
		/// Micro pause texts in the chosen language; each timed pick removes one entry by index and
		/// mForm_Disposed refills the list when it runs empty.
		/// </summary>
		ArrayList microOrder;
		/// <summary>
		/// baloon_showed and sound_played make each pre-notice fire once per main interval and are
		/// cleared in exForm_Disposed; microPause is true only while a micro window opened by the
		/// timer is up.
		/// </summary>
		bool baloon_showed, sound_played, microPause;

        /// <summary>
        /// Read by both set_exOrder and set_microOrder from the directory of the running program.
        /// </summary>
        private string xmlpath = AppDomain.CurrentDomain.BaseDirectory + "exercise.xml";
        public Splashscreen splash = null;
                
        /// <summary>
        /// Ticks since start; the splash screen is disposed on the third tick, about three seconds
        /// after the timer starts.
        /// </summary>
        int splashClose = 0;

        /// <summary>
        /// Default dialog positions computed from the primary screen centre and written to the
        /// settings on first run.
        /// </summary>
        private Point firstLocEx, firstLocM, firstLocS, firstLocA;
        private int mid_X, mid_Y;

        #endregion 

        /// <summary>
        /// Builds nothing beyond the empty InitializeComponent: no timers, icon, menu or lists are
        /// set up, so the working setup is in the other constructor.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        
        /// <summary> 
        /// Clean up any resources being used. 
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region ---------------- Component Designer generated code ---------------- 
 
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor. 
        /// </summary> 
        private void InitializeComponent()
        {

        }
        #endregion 

        /// <summary>
        /// Starts the timers and tray icon, builds the menu, runs first-run setup when needed and
        /// fills both pools; showRegMess only decides whether the buy item is added.
        /// </summary>
        public MainForm(Splashscreen s, bool showRegMess)
        {
            InitializeComponent();
            splash = s;
            
            // The main timer ticks once a second, and both deadlines start a full interval from
            // now, so nothing opens until intervalMain or intervalMicro minutes have passed.
            ergoTimer = new System.Windows.Forms.Timer();
            ergoTimer.Interval = 1000;
            ergoTimer.Tick += new System.EventHandler(this.ergoTimer_Tick);
            ergoElapseMain = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMain);
            ergoElapseMicro = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMicro);
            ergoTimer.Start();

            // Created but not started here; it only runs while an exercise window is open.
            autoCloseTimer = new System.Windows.Forms.Timer();
            autoCloseTimer.Tick += new System.EventHandler(this.autoCloseTimer_Tick);
            autoCloseTimer.Interval = 1000;
            autoClose = 0;

            baloon_showed = false;
            sound_played = false;

            //Hooksystem för att kunna detektera rörelser i både tangentbord och mus, utan att ha fokus. Funkar globalt
            //http://www.codeproject.com/KB/cs/globalmousekeyhook.aspx
            //http://blogs.msdn.com/b/toub/archive/2006/05/02/588337.aspx

            ergoHook = new UserActivityHook();
            // Every global mouse and key event goes to MyMouseMove and MyKeyDown, which track idle
            // time and can restart a stopped main timer.
            ergoHook.OnMouseActivity += new MouseEventHandler(MyMouseMove);
            ergoHook.KeyDown += new KeyEventHandler(MyKeyDown);

            //The icon that will be visible in the systray, and the 
            //context menu to show when the icon is right clicked 

            ergoComponents = new System.ComponentModel.Container();
            ergoIcon = new NotifyIcon(ergoComponents);
            ergoIcon.Icon = Properties.Resources.active_icon;
            ergoIcon.Visible = true;

            // Items appear in the menu in the order they are added below, not in the order they
            // are created here.
            ergoContextMenu = new ContextMenuStrip();
            ergoActive = new ToolStripMenuItem();
            ergoDiscreet = new ToolStripMenuItem();
            ergoDisabled = new ToolStripMenuItem();
            ergoNow = new ToolStripMenuItem();
            ergoSettings = new ToolStripMenuItem();
            ergoInvite = new ToolStripMenuItem();
            ergoBuyNow = new ToolStripMenuItem();
            ergoOnline = new ToolStripMenuItem();
            ergoAbout = new ToolStripMenuItem();
            ergoLicense = new ToolStripMenuItem();
            ergoExit = new ToolStripMenuItem();
            emptyLine = new ToolStripMenuItem();
            
            //Add the context menu to the Notifyicon 
            ergoIcon.ContextMenuStrip = ergoContextMenu;

            //ergoActive
            ergoActive.Text = HardStrings.ErgoMenuActive;
            ergoActive.Click += new EventHandler(ergoActive_Click);
            ergoActive.Image = Properties.Resources.menu_active;
            ergoContextMenu.Items.Add(ergoActive);

            //ergoDiscreet
            ergoDiscreet.Text = HardStrings.ErgoMenuDiscreet;
            ergoDiscreet.Click += new EventHandler(ergoDiscreet_Click);
            ergoDiscreet.Image = Properties.Resources.menu_discreet;
            ergoContextMenu.Items.Add(ergoDiscreet);

            //ergoDisabled
            ergoDisabled.Text = HardStrings.ErgoMenuDisabled;
            ergoDisabled.Click += new EventHandler(ergoDisabled_Click);
            ergoDisabled.Image = Properties.Resources.menu_inactive;
            ergoContextMenu.Items.Add(ergoDisabled);

            //ergoNow
            ergoNow.Text = HardStrings.ErgoMenuExerciseNow;
            ergoNow.Click += new EventHandler(ergoNow_Click);
            ergoContextMenu.Items.Add(ergoNow);

            // A "-" text makes the tool strip add a separator line.
            ergoContextMenu.Items.Add("-");
            
            //ergoSettings
            ergoSettings.Text = HardStrings.ErgoMenuSettings;
            ergoSettings.Click += new EventHandler(ergoSettings_Click);
            ergoContextMenu.Items.Add(ergoSettings);

            //ergoInvite
            ergoInvite.Text = HardStrings.ErgoMenuTip;
            ergoInvite.Click += new EventHandler(ergoInvite_Click);
            ergoContextMenu.Items.Add(ergoInvite);

            //ergoOnline
            ergoOnline.Text = HardStrings.ErgoMenuOnline;
            ergoOnline.Click += new EventHandler(ergoOnline_Click);
            ergoContextMenu.Items.Add(ergoOnline);

            ergoContextMenu.Items.Add("-");

            //ergoAbout
            ergoAbout.Text = HardStrings.ErgoMenuAbout;
            ergoAbout.Click += new EventHandler(ergoAbout_Click);
            ergoContextMenu.Items.Add(ergoAbout);

            // The buy item appears only when the caller asks for it, which Program does for a demo
            // key.
            if (showRegMess)
            {
                //ergoBuyNow
                ergoBuyNow.Text = HardStrings.ErgoMenuBuyNow;
                ergoBuyNow.Click += new EventHandler(ergoBuyNow_Click);
                ergoContextMenu.Items.Add(ergoBuyNow);
            }
            //ergoLicense
            ergoLicense.Text = HardStrings.ErgoMenuLicense;
            ergoLicense.Click += new EventHandler(ergoLicense_Click);
            ergoContextMenu.Items.Add(ergoLicense);

            //ergoExit
            ergoExit.Text = HardStrings.ErgoMenuQuit;
            ergoExit.Click += new EventHandler(ergoExit_Click); 
            ergoContextMenu.Items.Add(ergoExit);

            // On first run the timer stays stopped and the icon hidden until the wizard closes;
            // ErgoWiz_Disposed then clears firstRun, shows the icon, rebuilds the exercise list
            // and restarts the timer.
            if (Properties.Settings.Default.firstRun)
            {
                ergoTimer.Stop();
            
                // Reset puts every setting back to its default before the wizard collects new
                // choices.
                Properties.Settings.Default.Reset();
                ergoIcon.Visible = false;
                ergoWiz = new ErgoWizardForm();
                wizFormBG = new bgWizForm();
                ergoWiz.Disposed += new EventHandler(this.ErgoWiz_Disposed);
                ergoWiz.LocationChanged += new EventHandler(ergoWiz_LocationChanged);
                ergoWiz.Show();
                wizFormBG.Show();

                // Each position is an offset from the screen centre; on a 1920x1080 screen mid_X
                // is 960 and mid_Y 540, so the exercise window starts at (678, 353).
                mid_X = SystemInformation.PrimaryMonitorSize.Width / 2;
                mid_Y = SystemInformation.PrimaryMonitorSize.Height / 2;
                firstLocEx = new Point(mid_X - 282, mid_Y - 187);
                firstLocA = new Point(mid_X - 129, mid_Y - 210);
                firstLocM = new Point(mid_X - 110, mid_Y - 130);
                firstLocS = new Point(mid_X - 197, mid_Y - 247);
                Properties.Settings.Default.exFormLoc = firstLocEx;
                Properties.Settings.Default.abFormLoc = firstLocA;
                Properties.Settings.Default.mFormLoc = firstLocM;
                Properties.Settings.Default.setFormLoc = firstLocS;
                Properties.Settings.Default.Save();
            }

            // Both pools are filled even during first run, so they exist before the wizard closes;
            // set_exOrder may itself reset the settings when the lists do not match the XML.
            exOrder = new ArrayList();
            microOrder = new ArrayList();

            set_exOrder();
            set_microOrder();
            
        }



        /// <summary>
        /// Mode 1 is the only mode in which microTimerHelper opens timed micro windows.
        /// </summary>
        private void ergoActive_Click(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.mode = 1;
            Properties.Settings.Default.Save();
            if (!ergoTimer.Enabled) ergoTimer.Start();
            ergoIcon.Icon = Properties.Resources.active_icon;
        }

        /// <summary>
        /// Mode 2 keeps the main exercises but no timed micro pauses. Clearing microPause stops
        /// mForm_Disposed from switching a chosen mode 2 back to 1.
        /// </summary>
        private void ergoDiscreet_Click(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.mode = 2;
            microPause = false;
            Properties.Settings.Default.Save();
            if (!ergoTimer.Enabled) ergoTimer.Start();
            ergoIcon.Icon = Properties.Resources.discreet_icon;
        }

        /// <summary>
        /// Mode 0 stops the timer, and the activity handlers and Disposed handlers restart it only
        /// when the mode is not 0, so it stays stopped until another mode is picked.
        /// </summary>
        private void ergoDisabled_Click(object sender, System.EventArgs e)
        {
            Properties.Settings.Default.mode = 0;
            Properties.Settings.Default.Save();
            ergoTimer.Stop();
            ergoIcon.Icon = Properties.Resources.inactive_icon;
        }

        /// <summary>
        /// Opens an exercise window at once, in the same way mainTimerHelper does when the deadline
        /// passes, and also sets both the window and its background TopMost.
        /// </summary>
        private void ergoNow_Click(object sender, System.EventArgs e)
        {
            closeOpen();
            // The timer stays stopped while the exercise is shown; exForm_Disposed restarts it and
            // sets a new main deadline.
            if (ergoTimer.Enabled) ergoTimer.Stop();
            
            // More than one exercise per break: numExercise distinct names are drawn one after
            // another into an array for a multi-exercise window.
            if (Properties.Settings.Default.numExercise != 1)
            {
                string[] exRandom = new string[Properties.Settings.Default.numExercise];
                Random rnd = new Random();
                int nextone = 0;
                for (int k = 0; k < Properties.Settings.Default.numExercise; k++)
                {
                    nextone = rnd.Next(exOrder.Count);
                    exRandom[k] = exOrder[nextone].ToString();

                    // Removing every copy takes a prioritized name out in one draw. Example: with
                    // exOrder [a,a,a,a,b,c] and numExercise 3, drawing index 2 gives a and leaves
                    // [b,c]; the next two draws empty it.
                    while (exOrder.Contains(exRandom[k]))
                        exOrder.Remove(exRandom[k]);
                    
                    // Refilling inside the loop lets the remaining draws of the same break take
                    // from a full pool again, so a name can return after a refill.
                    if (exOrder.Count < 1) set_exOrder();
               
                }
                // nextEx is only shown in the debug view.
                nextEx = string.Join(",", exRandom);
                
                if (exForm == null || exForm.IsDisposed)
                {
                    exForm = new ExerciseForm(exRandom);
                    exForm.Disposed += new EventHandler(this.exForm_Disposed);
                }
                else
                {
                    exForm.Dispose();
                    exForm = new ExerciseForm(exRandom);
                    exForm.Disposed += new EventHandler(this.exForm_Disposed);
                }
            }
            else
            {
                if (exOrder.Count < 1) set_exOrder();
                int nextone = rndIndex(exOrder.Count);
                nextEx = exOrder[nextone].ToString();

                while (exOrder.Contains(nextEx))
                    exOrder.Remove(nextEx);

                    if (exForm == null || exForm.IsDisposed)
                    {
                        exForm = new ExerciseForm(nextEx);
                        exForm.Disposed += new EventHandler(this.exForm_Disposed);
                    }
                    else
                    {
                        exForm.Dispose();
                        exForm = new ExerciseForm(nextEx);
                        exForm.Disposed += new EventHandler(this.exForm_Disposed);
                    }

                }

            // A new background is made for every exercise; its Resize handler hides and shows the
            // exercise with it. autoCloseTimer then starts counting idle seconds, and lastMain is
            // shown in the debug view.
            exFormBG = new bgExForm();
            exForm.LocationChanged += new EventHandler(exForm_LocationChanged);
            exForm.Show();
            exFormBG.Resize += new EventHandler(exFormBG_Resize);
            exFormBG.Show();
            exFormBG.TopMost = true;
            exForm.TopMost = true;
            autoCloseTimer.Start();        
            lastMain = DateTime.Now;       
        }

        /// <summary>
        /// The settings window also stops the timer; setForm_Disposed restarts it unless the mode
        /// is 0.
        /// </summary>
        private void ergoSettings_Click(object sender, System.EventArgs e)
        {
            
            //Se till att bara en setForm kan öppnas samtidigt. 
            closeOpen();
            if (ergoTimer.Enabled) ergoTimer.Stop();
            if (setForm == null || setForm.IsDisposed)
            {
                setForm = new ErgoSettingsForm();
                setForm.Disposed += new EventHandler(this.setForm_Disposed);
                setForm.Show();
            }
            else
            {
                setForm.Dispose();
                setForm = new ErgoSettingsForm();
                setForm.Disposed += new EventHandler(this.setForm_Disposed);
                setForm.Show();
            }
            // The move handler and a new background are attached after Show, for whichever
            // instance the branches above created.
            setForm.LocationChanged += new EventHandler(setForm_LocationChanged);
            setFormBG = new bgSetForm();
            setFormBG.Show();
            setFormBG.TopMost = true;
            setForm.TopMost = true;
            
        }

        /// <summary>
        /// The address is built from SolsaTorUrl plus a path and handed to the shell to open.
        /// </summary>
        private void ergoInvite_Click(object sender, System.EventArgs e)
        {
            Process.Start(HardStrings.SolsaTorUrl + HardStrings.SolsaTorUrlPermalinkTips);
        }

        private void ergoBuyNow_Click(object sender, System.EventArgs e)
        {
            Process.Start(HardStrings.SolsaTorUrl + HardStrings.SolsaTorUrlPermalinkBuyNow);
        }

        /// <summary>
        /// Unlike the other link handlers, the address here is the permalink value alone, without
        /// the SolsaTorUrl prefix.
        /// </summary>
        private void ergoSignNow_Click(object sender, System.EventArgs e)
        {
            Process.Start(HardStrings.SolsaTorUrlPermalinkSignNow);
        }

        private void ergoOnline_Click(object sender, System.EventArgs e)
        {
            // With Shift held the item shows a micro window right away. Unlike a timed pause it
            // calls no closeOpen, leaves the timer and mode alone and does not remove the text
            // from microOrder.
            if (Control.ModifierKeys == Keys.Shift)
            {
                int nextone = rndIndex(microOrder.Count);
                mForm = new MicroForm(microOrder[nextone].ToString());
                mForm.Disposed += new EventHandler(this.mForm_Disposed);
                mFormBG = new bgMicForm();
                mForm.LocationChanged += new EventHandler(mForm_LocationChanged);
                mFormBG.Show();
                mForm.Show();

            }
            else
            {
                Process.Start(HardStrings.SolsaTorUrl + HardStrings.SolsaTorUrlPermalinkOnline);
            }
        }

        private void ergoLicense_Click(object sender, System.EventArgs e)
        {
            //Show the license form
            LicenseHandler lh = new LicenseHandler();
            // The license is validated before the handler is passed by reference to the form that
            // shows it.
            lh.ValidateLicense();
            licenseform = new LicenseForm(ref lh);
            
            licenseform.Show();
        }

        private void ergoAbout_Click(object sender, System.EventArgs e)
        {
            //Se till att bara en aboutForm kan öppnas samtidigt. 
            if (Control.ModifierKeys == Keys.Shift)
            {
                // An earlier debug view is closed first; its Disposed handler stops its timer.
                if (debugForm != null && !debugForm.IsDisposed) debugForm.Dispose();
                // Counters and seconds start from zero so the debug view counts from the moment it
                // opens; debugTimer refreshes it once a second until debugForm_Disposed stops it.
                numKey = 0;
                numMouse = 0;
                plListIndex = 0;
                debugTimer = new System.Windows.Forms.Timer();
                debugTimer.Tick += new EventHandler(debugTimer_Tick);
                debugTimer.Interval = 1000;
                debugTimer.Start();
                sinceMouse = 0;
                sinceKey = 0;
                debugForm = new ergoDebug();
                debugForm.button1.Click += new EventHandler(debugbutton1_Click);
                debugForm.Disposed += new EventHandler(debugForm_Disposed);
                debugForm.Show();
            }
            else
            {
                // A plain click closes every open window before showing the About window and its
                // background.
                closeOpen();
                aboutForm = new ErgoAboutForm();
                aboutForm.Disposed += new EventHandler(this.aboutForm_Disposed);
                aboutFormBG = new bgAboutForm();
                aboutForm.LocationChanged += new EventHandler(aboutForm_LocationChanged);

                aboutForm.Show();
                aboutFormBG.Show();
            }
        }



        private void ergoExit_Click(object sender, System.EventArgs e)
        {
            ExitThreadCore();
        }

        /// <summary>
        /// Settings are saved first. The icon is hidden and disposed before the base call ends the
        /// message loop, so the tray entry goes away with the program.
        /// </summary>
        protected override void ExitThreadCore()
        {
            Properties.Settings.Default.Save();
            ergoIcon.Visible = false;
            ergoIcon.Dispose();
            ergoIcon = null;
            this.Dispose();
            base.ExitThreadCore();
        }

        /// <summary>
        /// Each tick checks the main deadline first, then the micro deadline only when key or mouse
        /// tracking is enabled, then updates the tooltip countdown.
        /// </summary>
        private void ergoTimer_Tick(object sender, System.EventArgs e)
        {
            mainTimerHelper();
            if (Properties.Settings.Default.keyControl || Properties.Settings.Default.mouseControl)
            {
                microTimerHelper();
            }
            notifyIconUpdate();
            splashClose++;

            // The count keeps rising, so the splash is disposed only once, on the third tick.
            if (splashClose == 3)
            {
                if (splash != null)
                {
                    splash.Dispose();
                    splash = null;
                }
            }
        }

        private void autoCloseTimer_Tick(object sender, System.EventArgs e)
        {
            autoClose = autoClose + 1;
            
            // Checks and disposal happen only while the exercise window still exists; once it is
            // disposed the tick only raises the counter.
            if (!exForm.IsDisposed)
            {
                // A playing or paused video keeps the window open by resetting the count each
                // second.
                if (exForm.axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying || exForm.axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPaused)
                    autoClose = 0;
                // After 60 ticks with no activity and no video, about one minute, the player and
                // window are disposed; exForm_Disposed then resets the main deadline and restarts
                // the timer.
                if (autoClose >= 60)
                {
                    exForm.axWindowsMediaPlayer1.Dispose();
                    exForm.Dispose();
                    autoClose = 0;
                    autoCloseTimer.Stop();
                }
            }
        }


        /// <summary>
        /// Called by the hook for every mouse event. Besides idle tracking it can restart a main
        /// timer that was left stopped.
        /// </summary>
        public void MyMouseMove(object sender, EventArgs e)
        {
            // Restart rule: the timer is stopped, the last activity is more than 4 minutes old and
            // the mode is not 0. Example: after an exercise window stopped the timer and the user
            // was away 5 minutes, the first move starts a fresh intervalMain.
            if (!ergoTimer.Enabled && DateTime.Now.Subtract(ergoLastWork).TotalMinutes > 4 && Properties.Settings.Default.mode != 0)
            {
                ergoElapseMain = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMain);
                ergoTimer.Start();
            }
            
            // With realTime on, activity is not tracked, so the main deadline runs by the clock
            // and never moves back because of idle time.
            if (!Properties.Settings.Default.realTime)
                ergoLastWork = DateTime.Now;
            // Only mouse activity counts for micro pauses, and only when mouseControl is on.
            if (Properties.Settings.Default.mouseControl)
                ergoMicroWork = DateTime.Now;
            // Any movement keeps an open exercise window from closing on its own.
            if (autoCloseTimer.Enabled)
                autoClose = 0;
            if (debugForm != null)
            {
                numMouse++;
                lastMouse = DateTime.Now;
                if (sinceMouse != 0)
                {
                    sinceMouse = 0;
                }
            }
                        
        }

        /// <summary>
        /// Key counterpart of MyMouseMove, with the same restart rule; micro activity counts here
        /// only when keyControl is on.
        /// </summary>
        public void MyKeyDown(object sender, EventArgs e)
        {
            if (!ergoTimer.Enabled && DateTime.Now.Subtract(ergoLastWork).TotalMinutes > 4 && Properties.Settings.Default.mode != 0)
            {
                ergoElapseMain = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMain);
                ergoTimer.Start();
            }
            if (!Properties.Settings.Default.realTime)
                ergoLastWork = DateTime.Now;
            if (Properties.Settings.Default.keyControl)
                ergoMicroWork = DateTime.Now;
            if (autoCloseTimer.Enabled)
                autoClose = 0;
            if (debugForm != null)
            {
                numKey++;
                lastKey = DateTime.Now;
                if (sinceKey != 0) sinceKey = 0;
            }
        }

        //Hjälpmetoder

        private void mainTimerHelper()
        {
            // Runs once per tick. Past the deadline it opens an exercise window as ergoNow_Click
            // does; within the last minute it gives one balloon notice and one beep; otherwise it
            // restarts the interval after long idle time.
            int nextone;

            // A deadline equal to or earlier than now counts as reached.
            if (ergoElapseMain.CompareTo(DateTime.Now) <= 0)
            {
                closeOpen();
                // Stopping the timer matters: the deadline stays in the past until exForm_Disposed
                // resets it, so further ticks would open another window every second.
                if (ergoTimer.Enabled) ergoTimer.Stop();
                if (Properties.Settings.Default.numExercise != 1)
                {
                    string[] exRandom = new string[Properties.Settings.Default.numExercise];
                    Random rnd = new Random();
                    for (int k = 0; k < Properties.Settings.Default.numExercise; k++)
                    {
                        nextone = rnd.Next(exOrder.Count);
                        exRandom[k] = exOrder[nextone].ToString();

                        while (exOrder.Contains(exRandom[k]))
                            exOrder.Remove(exRandom[k]);
                        
                        if (exOrder.Count < 1) set_exOrder();
               
                    }
                    nextEx = string.Join(",", exRandom);
                    if (exForm == null || exForm.IsDisposed)
                    {
                        exForm = new ExerciseForm(exRandom);
                        exForm.Disposed += new EventHandler(this.exForm_Disposed);
                    }
                    else
                    {
                        exForm.Dispose();
                        exForm = new ExerciseForm(exRandom);
                        exForm.Disposed += new EventHandler(this.exForm_Disposed);
                    }

                }
                else
                {
                    if (exOrder.Count < 1) set_exOrder();
                    nextone = rndIndex(exOrder.Count);
                    nextEx = exOrder[nextone].ToString();

                    while (exOrder.Contains(nextEx))
                        exOrder.Remove(nextEx);

                    if (exForm == null || exForm.IsDisposed)
                    {
                        exForm = new ExerciseForm(nextEx);
                        exForm.Disposed += new EventHandler(this.exForm_Disposed);
                    }
                    else
                    {
                        exForm.Dispose();
                        exForm = new ExerciseForm(nextEx);
                        exForm.Disposed += new EventHandler(this.exForm_Disposed);
                    }
                }
                
                exFormBG = new bgExForm();
                exForm.LocationChanged += new EventHandler(exForm_LocationChanged);
                exForm.Show();
                exFormBG.Resize += new EventHandler(exFormBG_Resize);
                exFormBG.Show();
                autoCloseTimer.Start();
                lastMain = DateTime.Now;
            }
            else
            {
                // The balloon, when enabled, comes first, on the first tick within a minute of the
                // deadline.
                if (ergoElapseMain.Subtract(DateTime.Now).TotalMinutes <= 1 && !baloon_showed && Properties.Settings.Default.visualNotify)
                {
                    ergoIcon.ShowBalloonTip(10000, "SolsaTor", HardStrings.ErgoFormPreNotification, ToolTipIcon.Info);
                    baloon_showed = true;
                }
                else if (ergoElapseMain.Subtract(DateTime.Now).TotalMinutes <= 1 && !sound_played && Properties.Settings.Default.soundNotify)
                {
                    SystemSounds.Beep.Play();
                    sound_played = true;
                }
                else
                {
                    // The idle reset only runs on ticks when no notice fires. Example:
                    // intervalMain 50 and mainSensitivity 5 with the user away 6 minutes sets the
                    // deadline 50 minutes from now and closes any open exercise or micro window.
                    if (!Properties.Settings.Default.realTime && DateTime.Now.Subtract(ergoLastWork).TotalMinutes > Properties.Settings.Default.mainSensitivity)
                    {
                        ergoElapseMain = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMain);
                        if (exForm != null && !exForm.IsDisposed) exForm.Dispose();
                        if (mForm != null && !mForm.IsDisposed) mForm.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Runs once per tick when key or mouse tracking is on. It keeps pushing the micro deadline
        /// forward while the user is idle, keeps it after the main deadline and opens a micro
        /// window when due in mode 1.
        /// </summary>
        private void microTimerHelper()
        {
            int nextone;
            TimeSpan since = DateTime.Now.Subtract(ergoMicroWork);

            // Idle longer than microSensitivity seconds counts as a pause already taken, so a
            // fresh micro interval starts from now on every idle tick.
            if (since.TotalSeconds > Properties.Settings.Default.microSensitivity)
                ergoElapseMicro = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMicro);

            // A micro pause never falls after the main break. Example: main due at 10:50 with
            // intervalMicro 10 and micro due at 10:55 moves micro to 11:00; on later ticks it
            // stays there.
            if (ergoElapseMicro.CompareTo(ergoElapseMain) > 0)
                ergoElapseMicro = ergoElapseMain.AddMinutes((double)Properties.Settings.Default.intervalMicro);

            // Only mode 1 opens timed micro windows; the mode is changed to 2 just below.
            if (ergoElapseMicro.CompareTo(DateTime.Now) <= 0 && Properties.Settings.Default.mode == 1)
            {
                closeOpen();
                
                // The mode is switched to 2 while the micro window is open, so later ticks do not
                // open another one. mForm_Disposed sets it back to 1 unless the user picked a mode.
                Properties.Settings.Default.mode = 2;
                microPause = true;
                
                // The index is drawn before the form is built because the text is read from that
                // index; RemoveAt below then drops exactly that entry.
                nextone = rndIndex(microOrder.Count);
                if (mForm == null || mForm.IsDisposed)
                {
                    mForm = new MicroForm(microOrder[nextone].ToString());
                    mForm.Disposed += new EventHandler(this.mForm_Disposed);
                }
                else
                {
                    mForm.Dispose();
                    mForm = new MicroForm(microOrder[nextone].ToString());
                    mForm.Disposed += new EventHandler(this.mForm_Disposed);
                }

                // Removing only after construction keeps the index valid; when the list empties,
                // mForm_Disposed refills it.
                microOrder.RemoveAt(nextone);
                
                mFormBG = new bgMicForm();
                mForm.LocationChanged += new EventHandler(mForm_LocationChanged);
                mFormBG.Show();
                mForm.Show();
               
            }
        }

        /// <summary>
        /// The tooltip shows time to the next exercise as hh:mm:ss. Example: 1 hour 5 minutes 30
        /// seconds left shows 01:05:30.
        /// </summary>
        private void notifyIconUpdate()
        {
                ergoNext = ergoElapseMain.Subtract(DateTime.Now);
                ergoIcon.Text = HardStrings.ErgoFormTimeToExercise + " " + formatTime(ergoNext);
        }

        /// <summary>
        /// Rebuilds exOrder from exercise.xml and the exercise and priority settings, clearing it
        /// first.
        /// </summary>
        private void set_exOrder()
        {

            int exid;
            string[] exlist = null;
            string[] priolist = null;
            int nodeCount;
            string filename = null;

            // The first attribute of the first mpeg element gives the exercise count; the
            // comma-separated exercise and priority setting lists must have that many entries.
            XmlReader reader = XmlReader.Create(xmlpath);
            reader.ReadToFollowing("mpeg");
            reader.MoveToFirstAttribute();
            nodeCount = reader.ReadContentAsInt();

            exlist = Properties.Settings.Default.exerciseListString.Split(',');
            priolist = Properties.Settings.Default.prioListString.Split(',');
            
            // A list of the wrong length is replaced by the default lists through a full settings
            // reset, after which firstRun is set false.
            if (!nodeCount.Equals(exlist.Length) || !nodeCount.Equals(priolist.Length))
            {
                Properties.Settings.Default.Reset();
                Properties.Settings.Default.firstRun = false;
                exlist = Properties.Settings.Default.exerciseListString.Split(',');
                priolist = Properties.Settings.Default.prioListString.Split(',');
            }

            // Going back to the element lets ReadSubtree walk the whole mpeg element with its
            // movie children.
            reader.MoveToElement();

            XmlReader inner = reader.ReadSubtree();

            exid = 0;
            exOrder.Clear();

            while (inner.Read())
            {
                exid = exid + 1;
                if (inner.NodeType == XmlNodeType.Element && inner.Name.Equals("movie"))
                {
                    // ReadToFollowing only moves forward, so in each movie the exid, modelid and
                    // filename elements are read in that order.
                    inner.ReadToFollowing("exid");
                    // The exid value is used as an index into exlist and priolist, so exids must
                    // run from 0 to nodeCount - 1.
                    exid = inner.ReadElementContentAsInt();

                    // Only the exact text "true" turns an exercise on or marks it prioritized.
                    // Example: exercises "true,false,true", priorities "false,false,true" and a
                    // matching model for both gives [f0,f2,f2,f2,f2], so f2 is drawn with odds 4
                    // in 5.
                    if (exlist[exid].Equals("true"))
                    {
                        inner.ReadToFollowing("modelid");
                        if (inner.ReadElementContentAsInt().Equals(Properties.Settings.Default.modelList))
                        {
                            inner.ReadToFollowing("filename");
                            filename = inner.ReadElementContentAsString();
                            if (priolist[exid].Equals("true"))
                            {
                                exOrder.Add(filename);
                                exOrder.Add(filename);
                                exOrder.Add(filename);
                                exOrder.Add(filename);
                                //Denna kod lägger till onödigt många element i vektorn, främst för programmerande
                                //ändamål, detta görs för att kunna hantera "prioriterings-logik" enklare
                            } else {
                                //Om filen inte är prioriterad
                                exOrder.Add(filename);
                            }

                        }
                    }
                }
            }
            
                // The subtree reader is closed before the reader that owns it.
                inner.Close();
                reader.Close();
            
        }
        /// <summary>
        /// Appends, without clearing, the text of each txtfile whose first attribute equals the
        /// lang setting; it runs at start and whenever microOrder is empty.
        /// </summary>
        private void set_microOrder()
        {
            XmlReader reader = XmlReader.Create(xmlpath);
            string message = null;
            while (reader.Read() && !(reader.EOF))
            {
                // Jumps to the next microtxt element; at the end of the file the reader is no
                // longer on an element and the loop ends.
                reader.ReadToFollowing("microtxt");
                if (reader.NodeType == XmlNodeType.Element)
                {
                    XmlReader inner = reader.ReadSubtree();
                    while (inner.Read() && !inner.EOF)
                    {

                        // Text is read only from txtfile elements whose language attribute matches
                        // the lang setting.
                        if (inner.NodeType == XmlNodeType.Element && inner.Name.Equals("txtfile"))
                        {
                            inner.MoveToFirstAttribute();
                            if (inner.Value.Equals(Properties.Settings.Default.lang))
                            {
                                inner.MoveToElement();
                                message = inner.ReadElementContentAsString();
                                microOrder.Add(message);
                                // Closing the inner reader after a match ends this microtxt, so at
                                // most one text per microtxt element is added.
                                inner.Close();
                            }

                        }
                    }

                }

            }
                reader.Close();
            
        }

        /// <summary>
        /// Applies what the settings window changed: the exercise pool is rebuilt when the choice
        /// changed, the main deadline restarts when the interval changed, and the timer stopped in
        /// ergoSettings_Click starts again unless the mode is 0.
        /// </summary>
        private void setForm_Disposed(object sender, EventArgs e)
        {
            // Reads flags from the form after it is disposed; the handler relies on the setForm
            // field still pointing to it.
            if (setForm.exChanged) set_exOrder();
            if (setForm.intMainChanged)
                ergoElapseMain = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMain);
            if (!ergoTimer.Enabled && Properties.Settings.Default.mode != 0) ergoTimer.Start();
            Properties.Settings.Default.setFormLoc = setForm.Location;
            Properties.Settings.Default.Save();
            setFormBG.Dispose();
 
        }
        /// <summary>
        /// This closes the background form, refills the exercise list if it is empty, clears the
        /// balloon and beep flags and starts a new full main interval. The window position is
        /// saved so it is used again next time.
        /// </summary>
        private void exForm_Disposed(object sender, EventArgs e)
        {
            exFormBG.Dispose(); 
            autoClose = 0;
            autoCloseTimer.Stop();
            if (exOrder.Count < 1) set_exOrder();
            baloon_showed = false;
            sound_played = false;
            // Pairs with the stop in mainTimerHelper and ergoNow_Click; in mode 0 the timer stays
            // stopped.
            if (!ergoTimer.Enabled && Properties.Settings.Default.mode != 0) ergoTimer.Start();
            ergoElapseMain = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMain);
            Properties.Settings.Default.exFormLoc = exForm.Location;
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// A new micro interval starts when the micro window closes. A micro pause's mode 2 goes
        /// back to 1.
        /// </summary>
        private void mForm_Disposed(object sender, EventArgs e)
        {
            // Refilling only when empty means every text is shown once before any repeats.
            if (microOrder.Count < 1) set_microOrder();
            if (microPause && Properties.Settings.Default.mode == 2) Properties.Settings.Default.mode = 1;
            microPause = false;

            // The timer restarts here too, since a timed micro window may have come with a stopped
            // timer; the micro deadline then starts a full interval from the close.
            mFormBG.Dispose();
            if (!ergoTimer.Enabled && Properties.Settings.Default.mode != 0) ergoTimer.Start();
            ergoElapseMicro = DateTime.Now.AddMinutes((double)Properties.Settings.Default.intervalMicro);
            Properties.Settings.Default.mFormLoc = mForm.Location;
            Properties.Settings.Default.Save();
 
        }

        /// <summary>
        /// Only the position is kept; the About window does not touch timers or deadlines.
        /// </summary>
        private void aboutForm_Disposed(object sender, EventArgs e)
        {
            Properties.Settings.Default.abFormLoc = aboutForm.Location;
            Properties.Settings.Default.Save();
            aboutFormBG.Dispose();
            
        }
        /// <summary>
        /// Ends first-run setup. firstRun is cleared and saved so the wizard does not return, and
        /// the exercise pool is rebuilt because the constructor filled it before the wizard's
        /// choices were made.
        /// </summary>
        private void ErgoWiz_Disposed(object sender, EventArgs e)
        {
            Properties.Settings.Default.firstRun = false;
            ergoIcon.Visible = true;
            Properties.Settings.Default.Save();
            set_exOrder();
            wizFormBG.Dispose();
            if (!ergoTimer.Enabled && Properties.Settings.Default.mode != 0) ergoTimer.Start();
        }

        /// <summary>
        /// Only the hours, minutes and seconds parts are used, so whole days are dropped. Example:
        /// 01:05:30 for 1 h 5 min 30 s.
        /// </summary>
        private static String formatTime(TimeSpan span)
        {
            return span.Hours.ToString("00")
                    + ":" + span.Minutes.ToString("00")
                    + ":" + span.Seconds.ToString("00");
        }

        /// <summary>
        /// Keeps the background 33 pixels up and left of its window whenever the window moves; the
        /// handlers below do the same for the other pairs.
        /// </summary>
        private void exForm_LocationChanged(object sender, EventArgs e)
        {
            exFormBG.Location = new Point(exForm.Location.X - 33, exForm.Location.Y - 33);
            exFormBG.Refresh();
        }

        private void mForm_LocationChanged(object sender, EventArgs e)
        {
            mFormBG.Location = new Point(mForm.Location.X - 33, mForm.Location.Y - 33);
            mFormBG.Refresh();

        }

        private void setForm_LocationChanged(object sender, EventArgs e)
        {
            setFormBG.Location = new Point(setForm.Location.X - 33, setForm.Location.Y - 33);
            setFormBG.Refresh();
        }

        private void ergoWiz_LocationChanged(object sender, EventArgs e)
        {
            wizFormBG.Location = new Point(ergoWiz.Location.X - 33, ergoWiz.Location.Y - 33);
            wizFormBG.Refresh();
        }

        private void aboutForm_LocationChanged(object sender, EventArgs e)
        {
            aboutFormBG.Location = new Point(aboutForm.Location.X - 33, aboutForm.Location.Y - 33);
            aboutFormBG.Refresh();
        }

        /// <summary>
        /// Minimizing the background also hides the exercise window; restoring shows it again and
        /// places the background at the saved exFormLoc offset, not at the current window position.
        /// </summary>
        public void exFormBG_Resize(object sender, EventArgs e)
        {
            if (exFormBG.WindowState == FormWindowState.Minimized)
            {
                exFormBG.Flash(false);
                exForm.Visible = false;
            }
            else if (exFormBG.WindowState == FormWindowState.Normal)
            {
                if(!exForm.Visible)
                exForm.Visible = true;
                exFormBG.Location = new Point(Properties.Settings.Default.exFormLoc.X - 33, Properties.Settings.Default.exFormLoc.Y - 33);
                exFormBG.Flash(true);
            }

        }
        /// <summary>
        /// Returns a value from 0 to arrLenght - 1; with 0 it returns 0.
        /// </summary>
        private int rndIndex(int arrLenght)
        {
            Random rnd = new Random();
            return rnd.Next(arrLenght);
        }
        private void debugTimer_Tick(object sender, EventArgs e)
        {
            // showe test data to debugform
            sinceKey++;
            // Both counters grow by one each tick and the activity handlers set them back to 0, so
            // the view shows seconds since the last mouse and key event.
            sinceMouse++;
            debugForm.textBox1.Text = DateTime.Now.ToString("HH:mm:ss");
            debugForm.textBox2.Text = lastMain.ToString("HH:mm:ss");
            debugForm.textBox4.Text = lastMouse.ToString("HH:mm:ss");
            debugForm.textBox5.Text = lastKey.ToString("HH:mm:ss");
            debugForm.textBox6.Text = TimeSpan.FromSeconds(sinceMouse).ToString();
            debugForm.textBox7.Text = TimeSpan.FromSeconds(sinceKey).ToString();
            debugForm.textBox8.Text = ergoElapseMain.ToString("HH:mm:ss");
            debugForm.textBox9.Text = ergoElapseMicro.ToString("HH:mm:ss");
            debugForm.textBox11.Text = Properties.Settings.Default.intervalMain.ToString();
            debugForm.textBox12.Text = ergoMicroWork.ToString();
            debugForm.textBox13.Text = Properties.Settings.Default.intervalMicro.ToString();
            debugForm.textBox14.Text = Properties.Settings.Default.mainSensitivity.ToString();
            debugForm.textBox15.Text = Properties.Settings.Default.soundNotify.ToString();
            debugForm.textBox16.Text = Properties.Settings.Default.visualNotify.ToString();
            debugForm.textBox17.Text = Properties.Settings.Default.mouseControl.ToString();
            debugForm.textBox18.Text = Properties.Settings.Default.keyControl.ToString();
            debugForm.textBox19.Text = Properties.Settings.Default.modelList.ToString();
            debugForm.textBox21.Text = Properties.Settings.Default.microSensitivity.ToString();
            debugForm.textBox22.Text = Properties.Settings.Default.numExercise.ToString();
            debugForm.textBox23.Text = nextEx;
            if (Properties.Settings.Default.realTime)
                debugForm.textBox24.Text = "Efter klockan";
            else
                debugForm.textBox24.Text = "Efter arbete";
            debugForm.textBox25.Text = Properties.Settings.Default.firstRun.ToString();
            debugForm.textBox26.Text = Properties.Settings.Default.showSplash.ToString();
            debugForm.textBox27.Text = Properties.Settings.Default.mode.ToString();
            debugForm.textBox28.Text = ergoTimer.Enabled.ToString();
            debugForm.textBox30.Text = numMouse.ToString();
            debugForm.textBox31.Text = numKey.ToString();
           
        }

        /// <summary>
        /// Shows the current exercise pool, with prioritized names listed once for each copy.
        /// </summary>
        public void debugbutton1_Click(object sender, EventArgs e)
        {
            //border msgbox-listan
            string[] plist = new string[exOrder.Count];
            for (int br = 0; br < exOrder.Count; br++)
            plist[br] = exOrder[br].ToString();

            string plist2 = string.Join("\n", plist);
            MessageBox.Show(debugForm, plist2);

        }

        public void debugForm_Disposed(object sender, EventArgs e)
        {
            //stäng timern som visar data i debuddialogen
            debugTimer.Stop();
            // The timer is disposed as well as stopped; a new one is created the next time the
            // debug view opens.
            debugTimer.Dispose();
        }

        /// <summary>
        /// Called before most new windows open; the closed forms' Disposed handlers still run and
        /// save their positions. Example: with 5 forms, disposing index 4 also disposes its
        /// background, Count drops to 3, and the next index is min(4, 3) - 1 = 2.
        /// </summary>
        public void closeOpen()
        {
            // The loop runs backwards because disposing a form removes it from
            // Application.OpenForms, which would shift the later indexes. A window also disposes
            // its background form, so the index is kept inside the shorter list. This closes every
            // open form, including background forms and the splash screen.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i = Math.Min(i, Application.OpenForms.Count) - 1)
                Application.OpenForms[i].Dispose();
        }
   
  }
}
