/*
 * Calls MainForm's private tray-menu handlers through TestUi, then checks the windows they open,
 * the settings they save and the state of the timer afterwards. Settings.Default is reloaded after
 * a handler saves, so the assertions read what was written and not what is held in memory. Every
 * test ends by stopping MainForm's timers, through TestUi.Quit or by hand, so they cannot tick
 * into a later test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolsaTor.Properties;
using Xunit;

namespace SolsaTor.Tests
{
    /// <summary>
    /// Settings, first run, About, web links and Quit, each through MainForm as Program starts it
    /// once the licence is good.
    /// </summary>
    public class MenuTests
    {
        private static MainForm Start()
        {
            TestUi.FreshSettings();
            return new MainForm(new Splashscreen(), false);
        }

        /// <summary>
        /// Minutes from now to the next break. Right after a save with an interval of 7, this is a
        /// little under 7, which is why the ranges are 6.9 to 7.0.
        /// </summary>
        private static double MinutesToBreak(MainForm main)
        {
            return (TestUi.Field<DateTime>(main, "ergoElapseMain") - DateTime.Now).TotalMinutes;
        }

        [Fact]
        public void Settings_SaveRestartsCountdownAndDropsExercise_NoExerciseOnShowsMessage()
        {
            MainForm main = Start();
            TestUi.Click(main, "ergoSettings_Click");
            ErgoSettingsForm form = main.setForm;
            // Settings opens together with its background window, at the location stored in
            // settings.
            Assert.True(form.Visible && main.setFormBG.Visible);
            Assert.Equal(Settings.Default.setFormLoc, form.Location);
            TestUi.Field<NumericUpDown>(form, "intervalMain").Value = 7;
            List<CheckBox> on = TestUi.Field<List<CheckBox>>(form, "exOn");
            Assert.Equal(5, on.Count);
            on[0].Checked = false;
            TestUi.Click(form, "saveButton_Click");
            TestUi.Pump(100);

            Assert.True(form.IsDisposed && main.setFormBG.IsDisposed);
            Assert.InRange(MinutesToBreak(main), 6.9, 7.0);
            ArrayList order = TestUi.Field<ArrayList>(main, "exOrder");
            Assert.DoesNotContain("neck_0.wmv", order.Cast<string>());
            Assert.Contains("shoulder_0.wmv", order.Cast<string>());

            // Every exercise off: the message shows, nothing is saved and the window stays.
            TestUi.Click(main, "ergoSettings_Click");
            form = main.setForm;
            foreach (CheckBox box in TestUi.Field<List<CheckBox>>(form, "exOn"))
                box.Checked = false;
            // When no exercise is ticked, saving opens a modal message box and does not return
            // from saveButton_Click until the box closes. A timer on the same message loop finds
            // the box, records its text and closes it, which lets the click return.
            string shown = null;
            Timer closer = new Timer();
            closer.Interval = 200;
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        shown = TestUi.Field<string>(f, "msgbox_text");
                        closer.Stop();
                        f.Close();
                        break;
                    }
            };
            closer.Start();
            TestUi.Click(form, "saveButton_Click");
            Assert.Equal(HardStrings.ErgoSettingsMustChooseOneExcercize, shown);
            Assert.False(form.IsDisposed);
            // Reloaded so the check reads the stored value. The first save turned the first
            // exercise off, and the refused save must have written nothing over it.
            Settings.Default.Reload();
            Assert.Equal("false,true,true,true,true", Settings.Default.exerciseListString);
            TestUi.Quit(main);
        }

        [Fact]
        public void FirstRun_WizardFinishShowsIconAndStartsTimerWithItsInterval()
        {
            // Reset here instead of through Start, so that the first run can be switched back on
            // before MainForm is built.
            TestUi.FreshSettings();
            Settings.Default.firstRun = true;
            MainForm main = new MainForm(new Splashscreen(), false);
            NotifyIcon icon = TestUi.Field<NotifyIcon>(main, "ergoIcon");
            Timer timer = TestUi.Field<Timer>(main, "ergoTimer");
            Assert.True(main.ergoWiz.Visible && main.wizFormBG.Visible);
            Assert.False(icon.Visible || timer.Enabled);

            TestUi.Field<NumericUpDown>(main.ergoWiz, "intervalMain").Value = 7;
            TestUi.Field<NumericUpDown>(main.ergoWiz, "numExercise").Value = 2;
            TestUi.Field<CheckBox>(main.ergoWiz, "visualNotify").Checked = false;
            TestUi.Field<RadioButton>(main.ergoWiz, "langSwe").Checked = true;
            TestUi.Click(main.ergoWiz, "finishButton_Click");
            TestUi.Pump(1500);

            Assert.True(main.ergoWiz.IsDisposed && main.wizFormBG.IsDisposed);
            Settings.Default.Reload();
            Assert.False(Settings.Default.firstRun);
            Assert.Equal(2, Settings.Default.numExercise);
            Assert.False(Settings.Default.visualNotify);
            Assert.Equal("SWE", Settings.Default.lang);
            // Finishing the wizard shows the icon and starts the timer. The countdown uses the
            // wizard's interval of 7, not the default.
            Assert.True(icon.Visible && timer.Enabled);
            Assert.InRange(MinutesToBreak(main), 6.9, 7.0);
            TestUi.Quit(main);
        }

        [Fact]
        public void About_OpensAtSavedPlaceAndCloses_DebugViewTakesEveryValue()
        {
            MainForm main = Start();
            TestUi.Click(main, "ergoAbout_Click");
            // About opens with its background at the stored location, and its OK button disposes
            // both windows.
            Assert.True(main.aboutForm.Visible && main.aboutFormBG.Visible);
            Assert.Equal(Settings.Default.abFormLoc, main.aboutForm.Location);
            TestUi.Click(main.aboutForm, "okButton_Click");
            Assert.True(main.aboutForm.IsDisposed && main.aboutFormBG.IsDisposed);

            // Shift cannot be held in a test: the debug view gets one tick of MainForm's own fill.
            main.debugForm = new ergoDebug();
            main.debugForm.Show();
            // One call of the fill handler through reflection. The debug form is created first
            // because the handler writes into main.debugForm.
            TestUi.Call(main, "debugTimer_Tick", main, EventArgs.Empty);
            Assert.Equal("20", main.debugForm.textBox11.Text);
            Assert.Equal("Efter arbete", main.debugForm.textBox24.Text);
            TestUi.Quit(main);
        }

        [Fact]
        public void WebLinks_OpenSiteAddressPlusPermalink_BuyNowOnlyForTrue()
        {
            // Mono 6.8 hands a URL to no opener (its xdg-open fallback is never reached); it only
            // looks the string up as a program on PATH. A folder named like the expected address
            // is found there and refused with Access denied (5); any other string is not found (2).
            string dir = Path.Combine(Path.GetTempPath(), "solsator-links");
            // Each handler is checked against its own folder, so a handler that builds the wrong
            // address fails the assertion with code 2 instead of 5.
            string[] links = { HardStrings.SolsaTorUrlPermalinkTips, HardStrings.SolsaTorUrlPermalinkOnline, HardStrings.SolsaTorUrlPermalinkBuyNow };
            foreach (string link in links)
                Directory.CreateDirectory(dir + "/" + HardStrings.SolsaTorUrl + link);
            string path = Environment.GetEnvironmentVariable("PATH");
            // Entries are separated by colons, as on Unix. The temporary folder goes first, so it
            // is searched before the real PATH entries.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);

            MainForm plain = Start();
            Assert.DoesNotContain(TestUi.Field<ContextMenuStrip>(plain, "ergoContextMenu").Items.Cast<ToolStripItem>(),
                i => i.Text == HardStrings.ErgoMenuBuyNow);
            TestUi.Quit(plain);

            // Built directly rather than through Start, so the settings are not reset a second
            // time; true adds the buy-now item.
            MainForm main = new MainForm(new Splashscreen(), true);
            Assert.Contains(TestUi.Field<ContextMenuStrip>(main, "ergoContextMenu").Items.Cast<ToolStripItem>(),
                i => i.Text == HardStrings.ErgoMenuBuyNow);
            try
            {
                foreach (string handler in new[] { "ergoInvite_Click", "ergoOnline_Click", "ergoBuyNow_Click" })
                {
                    // Reflection wraps the handler's exception in a TargetInvocationException, so
                    // the error code is read from the inner Win32Exception.
                    Exception e = Assert.Throws<TargetInvocationException>(() => TestUi.Click(main, handler));
                    Assert.Equal(5, ((Win32Exception)e.InnerException).NativeErrorCode);
                }
            }
            finally
            {
                // Restored in finally, so later tests and any processes they start see the
                // original PATH even after a failure.
                Environment.SetEnvironmentVariable("PATH", path);
                TestUi.Quit(main);
            }
        }

        [Fact]
        public void Quit_SavesSettingsRemovesIconAndEnds()
        {
            MainForm main = Start();
            bool ended = false;
            // ThreadExit is the application context's signal that its message loop should end, so
            // ended shows that Quit ended the program.
            main.ThreadExit += delegate { ended = true; };
            // Changed in memory only, so reading 2 after Reload proves that Quit saved the
            // settings.
            Settings.Default.mode = 2;
            TestUi.Click(main, "ergoExit_Click");
            Assert.True(ended);
            Assert.Null(TestUi.Field<NotifyIcon>(main, "ergoIcon"));
            Settings.Default.Reload();
            Assert.Equal(2, Settings.Default.mode);
            // A setting left as it was is saved too, not as an empty value.
            Assert.Equal("ENG", Settings.Default.lang);
            // Stopped, and the forms closed, by hand, because TestUi.Quit would click exit a
            // second time on a context whose icon is already gone.
            TestUi.Field<Timer>(main, "ergoTimer").Stop();
            TestUi.CloseAll();
        }
    }
}
