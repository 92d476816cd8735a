/*
 * Drives MainForm's tray behaviour by calling its private timer, hook and click handlers directly
 * instead of waiting on real timers. Tick stands for one tick of the break timer, AutoCloseTicks
 * for seconds of the exercise window's auto-close timer, and Work for input reported by the hook.
 * Tests move the deadlines ergoElapseMain and ergoElapseMicro into the past or the near future, so
 * warnings, breaks and micro-pauses come due at once. Windows that MainForm opens are found
 * through Application.OpenForms, and most tests end with TestUi.Quit so that the timers stop
 * before the next test.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SolsaTor.Properties;
using Xunit;

namespace SolsaTor.Tests
{
    /// <summary>
    /// The tray program behind the licence, started as Program starts it.
    /// </summary>
    public class TrayTests
    {
        /// <summary>
        /// Settings are not reset here. Each test calls FreshSettings itself, so it can change
        /// settings before MainForm reads them.
        /// </summary>
        private static MainForm Start()
        {
            return new MainForm(new Splashscreen(), false);
        }

        private static void Tick(MainForm main)
        {
            // A direct call counts as one tick whatever the timer's interval is; the sender is
            // null.
            TestUi.Call(main, "ergoTimer_Tick", null, EventArgs.Empty);
        }

        /// <summary>Seconds of the exercise window's auto-close timer.</summary>
        private static void AutoCloseTicks(MainForm main, int count)
        {
            for (int i = 0; i < count; i++) TestUi.Call(main, "autoCloseTimer_Tick", null, EventArgs.Empty);
        }

        /// <summary>Input as the hook reports it.</summary>
        private static void Work(MainForm main)
        {
            // Stands for pointer movement. The idle part of the timed-break test moves
            // ergoLastWork back instead.
            TestUi.Call(main, "MyMouseMove", null, EventArgs.Empty);
        }

        private static bool Shows(NotifyIcon icon, Icon expected)
        {
            // Compared by one middle pixel rather than by reference, so a copy of the resource
            // icon still matches.
            return icon.Icon.ToBitmap().GetPixel(16, 16) == expected.ToBitmap().GetPixel(16, 16);
        }

        private static T Open<T>() where T : Form
        {
            // Single throws unless exactly one form of that type is open, so each lookup also
            // checks that no window was left over or opened twice.
            return Application.OpenForms.OfType<T>().Single();
        }

        [Fact]
        public void Splash_GoesOnTheThirdTickOrAtAClick()
        {
            TestUi.FreshSettings();
            Splashscreen splash = new Splashscreen();
            splash.Show();
            MainForm main = new MainForm(splash, false);
            // Ticks are handler calls, not seconds: the splash survives two of them and is
            // disposed on the third.
            Tick(main);
            Tick(main);
            Assert.True(splash.Visible);
            Tick(main);
            Assert.True(splash.IsDisposed);

            Splashscreen clicked = new Splashscreen();
            clicked.Show();
            // Clicking the splash closes it by itself, with no help from MainForm.
            TestUi.Click(clicked, "Splashscreen_Click");
            Assert.True(clicked.IsDisposed);
            TestUi.Quit(main);
        }

        [Fact]
        public void Tray_MenuAndTooltipCountdown()
        {
            TestUi.FreshSettings();
            // Turned on before start, because the tooltip countdown below is checked with it on.
            Settings.Default.realTime = true;
            MainForm main = Start();
            NotifyIcon icon = TestUi.Field<NotifyIcon>(main, "ergoIcon");
            Assert.True(icon.Visible);
            // Separators and blank texts are dropped, so the ten named items are compared in menu
            // order.
            string[] texts = icon.ContextMenuStrip.Items.Cast<ToolStripItem>()
                .Select(i => i.Text).Where(t => t != "-" && t != "").ToArray();
            Assert.Equal(new[] { HardStrings.ErgoMenuActive, HardStrings.ErgoMenuDiscreet, HardStrings.ErgoMenuDisabled,
                HardStrings.ErgoMenuExerciseNow, HardStrings.ErgoMenuSettings, HardStrings.ErgoMenuTip,
                HardStrings.ErgoMenuOnline, HardStrings.ErgoMenuAbout, HardStrings.ErgoMenuLicense,
                HardStrings.ErgoMenuQuit }, texts);

            // 3723.5 seconds is 1 h 2 min 3.5 s. The extra half second keeps the value above
            // 01:02:03 while the tick runs, so the tooltip shows 01:02:03.
            TestUi.SetField(main, "ergoElapseMain", DateTime.Now.AddSeconds(3723.5));
            Tick(main);
            Assert.Equal("Time to take a break: 01:02:03", icon.Text);
            TestUi.Quit(main);
        }

        [Fact]
        public void Modes_SetModeIconAndTimer()
        {
            TestUi.FreshSettings();
            MainForm main = Start();
            NotifyIcon icon = TestUi.Field<NotifyIcon>(main, "ergoIcon");
            Timer timer = TestUi.Field<Timer>(main, "ergoTimer");

            // Disabled is mode 0 and stops the timer. Discreet is 2 and active is 1, and both keep
            // the timer running.
            TestUi.Click(main, "ergoDisabled_Click");
            Assert.Equal(0, Settings.Default.mode);
            Assert.True(Shows(icon, Resources.inactive_icon));
            Assert.False(timer.Enabled);

            TestUi.Click(main, "ergoDiscreet_Click");
            Assert.Equal(2, Settings.Default.mode);
            Assert.True(Shows(icon, Resources.discreet_icon));
            Assert.True(timer.Enabled);

            // Disabled first, so the test shows that active turns the timer back on and does not
            // merely leave it running.
            TestUi.Click(main, "ergoDisabled_Click");
            TestUi.Click(main, "ergoActive_Click");
            Assert.Equal(1, Settings.Default.mode);
            Assert.True(Shows(icon, Resources.active_icon));
            Assert.True(timer.Enabled);
            TestUi.Quit(main);
        }

        [Fact]
        public void ExerciseNow_DrawsFromEnabledPlaysInOrderAndStartsNewInterval()
        {
            TestUi.FreshSettings();
            // Two exercises are enabled, and the first of them is also prioritised.
            Settings.Default.exerciseListString = "true,true,false,false,false";
            Settings.Default.prioListString = "true,false,false,false,false";
            Settings.Default.exFormLoc = new Point(200, 150);
            MainForm main = Start();
            ArrayList exOrder = TestUi.Field<ArrayList>(main, "exOrder");
            // The prioritised exercise is in the list four times, the plain one once.
            Assert.Equal(new[] { "neck_0.wmv", "neck_0.wmv", "neck_0.wmv", "neck_0.wmv", "shoulder_0.wmv" }, exOrder.Cast<string>());

            TestUi.Click(main, "ergoNow_Click");
            ExerciseForm ex = Open<ExerciseForm>();
            // The drawn file is gone from exOrder entirely, so drawing removes every copy of it,
            // including all four copies of a prioritised file.
            Assert.Contains(main.nextEx, new[] { "neck_0.wmv", "shoulder_0.wmv" });
            Assert.DoesNotContain(main.nextEx, exOrder.Cast<string>());
            Assert.Equal(new Point(200, 150), ex.Location);
            // The background sits 33 pixels up and to the left of the exercise window: 200,150
            // gives 167,117.
            Assert.Equal(new Point(167, 117), Open<bgExForm>().Location);
            // The break timer is off while the exercise window is open.
            Assert.False(TestUi.Field<Timer>(main, "ergoTimer").Enabled);

            // Restoring the background brings back the exercise window a minimise hid. (Xvfb has
            // no window manager, so the background cannot be minimised there.)
            ex.Visible = false;
            MainForm.exFormBG.Location = Point.Empty;
            // The resize handler, called by hand, shows the exercise window again and moves the
            // background back to its 33-pixel offset.
            main.exFormBG_Resize(null, EventArgs.Empty);
            Assert.True(ex.Visible);
            Assert.Equal(new Point(167, 117), MainForm.exFormBG.Location);

            // From a full list, a batch as large as the enabled list holds each exercise once.
            TestUi.Call(main, "set_exOrder");
            // With numExercise at 2, one draw takes two files, which are joined by commas in
            // nextEx.
            Settings.Default.numExercise = 2;
            TestUi.Click(main, "ergoNow_Click");
            string[] batch = main.nextEx.Split(',');
            Assert.Equal(new[] { "neck_0.wmv", "shoulder_0.wmv" }, batch.OrderBy(f => f));
            Assert.Equal(5, exOrder.Count);

            // The files play in the order drawn.
            ex = Open<ExerciseForm>();
            TestUi.Click(ex, "button1_Click");
            // The start button plays the first file of the batch.
            Assert.Equal(WMPLib.WMPPlayState.wmppsPlaying, ex.axWindowsMediaPlayer1.playState);
            Assert.EndsWith(batch[0], ex.axWindowsMediaPlayer1.URL);
            // The end of a file as the player reports it (no pumping: other tests' timers may be left).
            TestUi.Call(ex, "axWindowsMediaPlayer1_PlayStateChange", null, new AxWMPLib._WMPOCXEvents_PlayStateChangeEvent(8));
            // After the media-ended state (8), the player has moved on to the batch's second file.
            Assert.EndsWith(batch[1], ex.axWindowsMediaPlayer1.URL);

            // Moved before closing, to show that closing through button2 stores the window's last
            // location.
            ex.Location = new Point(220, 170);
            TestUi.Click(ex, "button2_Click");
            Assert.True(ex.IsDisposed && MainForm.exFormBG.IsDisposed);
            Assert.Equal(new Point(220, 170), Settings.Default.exFormLoc);
            Assert.True(TestUi.Field<Timer>(main, "ergoTimer").Enabled);
            // Closing restarts the countdown at the default interval of 20 minutes.
            Assert.InRange(TestUi.Field<DateTime>(main, "ergoElapseMain"), DateTime.Now.AddMinutes(19.9), DateTime.Now.AddMinutes(20));
            TestUi.Quit(main);
        }

        [Fact]
        public void ExerciseWindow_ClosesAfter60TicksWithoutPlaybackOrInput()
        {
            TestUi.FreshSettings();
            MainForm main = Start();
            TestUi.Click(main, "ergoNow_Click");
            ExerciseForm ex = Open<ExerciseForm>();
            TestUi.Click(ex, "button1_Click");
            // While a file plays, 70 ticks leave the window open, because the count toward closing
            // needs the player to be idle.
            AutoCloseTicks(main, 70);
            Assert.False(ex.IsDisposed);

            ex.axWindowsMediaPlayer1.Ctlcontrols.stop();
            // Once stopped, the window counts toward closing. Input after 59 ticks restarts the
            // count, so 59 more still leave it open and the 60th closes it.
            AutoCloseTicks(main, 59);
            Work(main);
            AutoCloseTicks(main, 59);
            Assert.False(ex.IsDisposed);
            AutoCloseTicks(main, 1);
            Assert.True(ex.IsDisposed);
            // Closing on timeout turns the break timer back on.
            Assert.True(TestUi.Field<Timer>(main, "ergoTimer").Enabled);

            // A window closed by hand leaves no count behind: a minute later, the timed break's
            // window still gets its full 60 ticks.
            TestUi.Click(main, "ergoNow_Click");
            TestUi.Click(Open<ExerciseForm>(), "button2_Click");
            // If the timer is still running after a window was closed by hand, 61 ticks use up any
            // count it holds before the next window opens.
            if (TestUi.Field<Timer>(main, "autoCloseTimer").Enabled)
                AutoCloseTicks(main, 61);
            // A deadline one second in the past makes the next tick open the timed break.
            TestUi.SetField(main, "ergoElapseMain", DateTime.Now.AddSeconds(-1));
            Tick(main);
            ex = Open<ExerciseForm>();
            AutoCloseTicks(main, 59);
            Assert.False(ex.IsDisposed);
            AutoCloseTicks(main, 1);
            Assert.True(ex.IsDisposed);
            TestUi.Quit(main);
        }

        [Fact]
        public void ExerciseWindow_ShowsMediaError()
        {
            TestUi.FreshSettings();
            // No such file exists, so pressing start raises the media error: the label shows it
            // and the button goes back to its start text.
            ExerciseForm ex = new ExerciseForm("missing.wmv");
            ex.Show();
            TestUi.Click(ex, "button1_Click");
            Assert.Equal(HardStrings.ExerciseFormMediaError, TestUi.Field<Label>(ex, "label1").Text);
            Assert.Equal(HardStrings.ExerciseFormButton1TextStart, TestUi.Field<Button>(ex, "button1").Text);
            TestUi.CloseAll();
        }

        [Fact]
        public void TimedBreak_WarnsThenOpensAndIdleRestartsCountdown()
        {
            TestUi.FreshSettings();
            MainForm main = Start();
            // Recent input, so the countdown is not restarted for idleness before the warnings
            // below.
            Work(main);
            TestUi.SetField(main, "ergoElapseMain", DateTime.Now.AddSeconds(50));
            // With 50 seconds left, the first tick shows the balloon and the second plays the
            // sound.
            Tick(main);
            Assert.True(TestUi.Field<bool>(main, "baloon_showed"));
            Tick(main);
            Assert.True(TestUi.Field<bool>(main, "sound_played"));

            TestUi.SetField(main, "ergoElapseMain", DateTime.Now.AddSeconds(-1));
            Tick(main);
            // At the deadline, the exercise window opens with its background and the break timer
            // stops.
            Assert.Single(Application.OpenForms.OfType<ExerciseForm>());
            Assert.Single(Application.OpenForms.OfType<bgExForm>());
            Assert.False(TestUi.Field<Timer>(main, "ergoTimer").Enabled);
            TestUi.CloseAll();
            // Closing the windows clears the sound flag, so the next break gives its warning
            // again.
            Assert.False(TestUi.Field<bool>(main, "sound_played"));

            // Idle longer than mainSensitivity (5) minutes: the countdown starts over.
            TestUi.SetField(main, "ergoLastWork", DateTime.Now.AddMinutes(-6));
            // Ten minutes are left, but the last input was six minutes ago, past the limit, so the
            // tick resets the countdown to the full 20 minutes.
            TestUi.SetField(main, "ergoElapseMain", DateTime.Now.AddMinutes(10));
            Tick(main);
            Assert.InRange(TestUi.Field<DateTime>(main, "ergoElapseMain"), DateTime.Now.AddMinutes(19.9), DateTime.Now.AddMinutes(20));
            TestUi.Quit(main);
        }

        [Fact]
        public void MicroPause_ShowsEachTipOfTheLanguageOnce()
        {
            TestUi.FreshSettings();
            Settings.Default.lang = "SWE";
            Settings.Default.mFormLoc = new Point(300, 200);
            MainForm main = Start();
            // One round for each of the language's six tips; six distinct texts show that no tip
            // repeats before all of them have been shown.
            string[] tips = new string[6];
            for (int i = 0; i < 6; i++)
            {
                Work(main);
                TestUi.SetField(main, "ergoElapseMicro", DateTime.Now.AddSeconds(-1));
                Tick(main);
                MicroForm micro = Open<MicroForm>();
                // The same 33-pixel offset as for exercises: 300,200 gives 267,167.
                Assert.Equal(new Point(267, 167), Open<bgMicForm>().Location);
                // The mode reads 2 while a tip is open, and closing the tip gives back active mode
                // 1.
                Assert.Equal(2, Settings.Default.mode);
                tips[i] = TestUi.Field<Label>(micro, "label1").Text;
                TestUi.Click(micro, "button1_Click");
                Assert.True(micro.IsDisposed);
                Assert.Equal(1, Settings.Default.mode);
                // Closing the tip starts a new ten-minute countdown to the next micro-pause.
                Assert.InRange(TestUi.Field<DateTime>(main, "ergoElapseMicro"), DateTime.Now.AddMinutes(9.9), DateTime.Now.AddMinutes(10));
            }
            Assert.Equal(6, tips.Distinct().Count());
            Assert.Contains("Vila händerna i knät en stund.", tips);
            Assert.Equal(6, TestUi.Field<ArrayList>(main, "microOrder").Count);

            // A mode picked while a tip is open stays when the tip closes.
            foreach (string pick in new[] { "ergoDisabled_Click", "ergoDiscreet_Click" })
            {
                // Active first in each round so that a tip can come due. Disabled should then
                // leave mode 0 with the timer off, and discreet mode 2 with it on.
                TestUi.Click(main, "ergoActive_Click");
                Work(main);
                TestUi.SetField(main, "ergoElapseMicro", DateTime.Now.AddSeconds(-1));
                Tick(main);
                TestUi.Click(main, pick);
                TestUi.Click(Open<MicroForm>(), "button1_Click");
                Assert.Equal(pick == "ergoDisabled_Click" ? 0 : 2, Settings.Default.mode);
                Assert.Equal(pick != "ergoDisabled_Click", TestUi.Field<Timer>(main, "ergoTimer").Enabled);
            }

            // A break that comes due while a tip is open closes the tip and its background.
            TestUi.Click(main, "ergoActive_Click");
            Work(main);
            TestUi.SetField(main, "ergoElapseMicro", DateTime.Now.AddSeconds(-1));
            Tick(main);
            // The break comes due while the tip is still open; the tick closes the tip and opens
            // the exercise window instead.
            TestUi.SetField(main, "ergoElapseMain", DateTime.Now.AddSeconds(-1));
            Tick(main);
            Assert.Empty(Application.OpenForms.OfType<MicroForm>());
            Assert.Single(Application.OpenForms.OfType<ExerciseForm>());
            TestUi.Quit(main);
        }
    }
}
