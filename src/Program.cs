/*
 * Starts the program as a single instance and decides, from the license state, which window runs.
 * A named mutex guards startup; if another process owns it, Main returns without doing anything.
 * While holding it, the license is validated once, and an update check runs when the last check is
 * over ten days old and the machine reports a connection. On the first run, or when the demo has
 * expired and the license is invalid or needs activation, the license form runs before anything
 * else. The license status read after that chooses between the main window and an exit message.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using SolsaTor.Properties;
using System.Runtime.InteropServices;

namespace SolsaTor
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the mutex stays referenced, and thus owned, for as long as the
        /// process runs.
        /// </summary>
        static Mutex s_Mutex;

        [Flags]
        private enum InternetConnectionState_e : int
        {
            INTERNET_CONNECTION_MODEM = 0x1,
            INTERNET_CONNECTION_LAN = 0x2,
            INTERNET_CONNECTION_PROXY = 0x4,
            INTERNET_RAS_INSTALLED = 0x10,
            INTERNET_CONNECTION_OFFLINE = 0x20,
            INTERNET_CONNECTION_CONFIGURED = 0x40
        }

        /// <summary>
        /// Its return value alone decides whether the update check below may start a process.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto)]
        private static extern bool InternetGetConnectedState(ref InternetConnectionState_e lpdwFlags, int dwReserved);


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            InternetConnectionState_e flags = 0;
            bool isConnected = InternetGetConnectedState(ref flags, 0);

            // Passing true asks for initial ownership; WaitOne(0) then tests ownership at once
            // without blocking.
            s_Mutex = new Mutex(true, "SolsaTor");
            if (s_Mutex.WaitOne(0, false))
            {




                LicenseHandler LH = new LicenseHandler();
                LH.ValidateLicense();

                // Runs only when more than ten days have passed: a check saved for the 1st is due
                // again only after midnight on the 11th.
                if (Settings.Default.lastUpdateCheckDate.AddDays(10) < DateTime.Now)
                {
                    // Any exception here is swallowed, and because the date is saved last, a
                    // failed check is retried at the next launch.
                    try
                    {
                        if (isConnected)
                        {
                            Process p = new Process();
                            p.StartInfo.UseShellExecute = false;
                            p.StartInfo.ErrorDialog = true;

                            p.StartInfo.FileName = "wyupdate.exe";
                            p.StartInfo.Arguments = "-quickcheck -justcheck -noerr";

                            p = Process.Start(p.StartInfo);
                            if (!p.HasExited)
                            {
                                p.Refresh();
                            }
                            // Startup waits until the checker process has finished.
                            p.WaitForExit();

                            // Only exit code 2 leads to the update notice; any other code just
                            // records the check date.
                            if (p.ExitCode == 2)
                            {
                                Update updateForm = new Update();

                                Rectangle r = Screen.PrimaryScreen.WorkingArea;
                                updateForm.StartPosition = FormStartPosition.Manual;
                                // Places the form in the bottom-right corner of the working area:
                                // with a right edge of 1920, a bottom of 1040 and a 300x120 form,
                                // it lands at (1620, 920).
                                updateForm.Location = new Point(r.Right - updateForm.Width, r.Bottom - updateForm.Height);
                                updateForm.Show();
                                updateForm.Checked();
                            }

                            // Stores midnight of today rather than the current time, so the
                            // ten-day interval counts from the start of the day.
                            Settings.Default.lastUpdateCheckDate = DateTime.Now.Date;
                            Settings.Default.Save();
                        }
                    }
                    catch { }
                }

                if (Settings.Default.firstRun)
                {
                    // LH is passed by ref, so the form may replace it, and the status checks below
                    // read whatever LH refers to after the form closes.
                    LicenseForm firstRunLF = new LicenseForm(ref LH);
                    Application.Run(firstRunLF);
                }
                else if (LH.DemoLicensestatus == LicenseStatus.Expired)
                {
                    switch (LH.Licensestatus)
                    {
                        case LicenseStatus.Invalid:
                        case LicenseStatus.NeedsActivation:
                            LicenseForm lf = new LicenseForm(ref LH);
                            Application.Run(lf);
                            break;
                        default:
                            break;
                    }
                }

                bool showRegMess = false;

                // The registration message is requested only for a demo key.
                if (LH.Licensestatus == LicenseStatus.DemoKey)
                {
                    showRegMess = true;
                }

                // Any status not listed falls to default, and Main then returns without opening a
                // window.
                switch (LH.Licensestatus)
                {
                    case LicenseStatus.DemoKey:
                    case LicenseStatus.LicenseOk:


                        Splashscreen splash = new Splashscreen();

                        // The splash is created either way and handed to MainForm; only its
                        // display depends on the setting.
                        if (Settings.Default.showSplash)
                        {
                            splash.Show();
                            MainForm mainScrf = new MainForm(splash, showRegMess);

                            Application.Run(mainScrf);
                        }
                        else
                        {
                            MainForm mainWithoutSplashscreenScrf = new MainForm(splash, showRegMess);
                            Application.Run(mainWithoutSplashscreenScrf);
                        }

                        
                        break;
                    case LicenseStatus.Expired:
                    case LicenseStatus.Invalid:
                        showRegMess = true;
                        // The process exits with code 0 right after the message, so nothing below
                        // runs.
                        MessageBox.Show(HardStrings.LicenseInvalid);
                        Environment.Exit(0);
                        break;
                    default:
                        break;
                }


            }
        }
    }
}
