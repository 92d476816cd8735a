using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace SolsaTor.Tests
{
    /// <summary>
    /// The update check of Program.Main, run as a user starts the program: mono SolsaTor.exe in
    /// its output folder (beside wyupdate.exe and libwininet.so), with a HOME of its own so its
    /// settings start fresh. The windows are read from the X server's window tree.
    /// </summary>
    public class UpdateTests
    {
        // The test's own bin (xunit runs a shadow copy) has no libwininet.so; src's bin has all.
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "SolsaTor.Tests", "bin"), Path.Combine("src", "bin"));

        [Fact]
        public void UpdateFormOnlyForANewerVersionAndAtMostEveryTenDays()
        {
            string home = Path.Combine(Path.GetTempPath(), "solsator-upd-" + Guid.NewGuid());

            // Old date (the default), same version: no Update form, the date of the check is saved.
            string[] windows = Start(home, typeof(LicenseHandler).Assembly.GetName().Version.ToString(), 1);
            Assert.Equal(1, windows.Length);
            Assert.Equal(DateTime.Today, CheckDate(home));

            // Date of today: the updater is not asked, so a newer version shows nothing.
            windows = Start(home, "99.0", 1);
            Assert.Equal(1, windows.Length);

            // Old date, newer version: the Update form with its text, over the licence dialog.
            home += "-2";
            windows = Start(home, "99.0", 2);
            Assert.Equal(2, windows.Length);
            Assert.Contains(" \"SolsaTor Update\": ", windows[0].Split('\n')[0]);
            Assert.Contains("\"" + HardStrings.UpdateformUpdateAvailable + "\"", windows[0]);
            Assert.Equal(DateTime.Today, CheckDate(home));
            Directory.Delete(home, true);
            Directory.Delete(home.Remove(home.Length - 2), true);
        }

        /// <summary>
        /// Starts the program with the given answer of the update server, waits for its windows
        /// and returns each top-level window's part of the tree, top first.
        /// </summary>
        private static string[] Start(string home, string answer, int windowsAwaited)
        {
            string answerFile = Path.Combine(Dir, "update-version.txt");
            File.WriteAllText(answerFile, answer);
            ProcessStartInfo info = new ProcessStartInfo("mono", "SolsaTor.exe");
            info.WorkingDirectory = Dir;
            info.UseShellExecute = false;
            info.EnvironmentVariables["HOME"] = home;
            string[] others = Windows(new string[0]).Select(w => w.Split(' ')[0]).ToArray();
            Process p = Process.Start(info);
            try
            {
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!p.HasExited && DateTime.Now < end && Windows(others).Length < windowsAwaited)
                    Thread.Sleep(250);
                Thread.Sleep(1000);
                return Windows(others);
            }
            finally
            {
                if (!p.HasExited)
                    p.Kill();
                p.WaitForExit();
                File.Delete(answerFile);
            }
        }

        /// <summary>
        /// The named top-level windows but the others given by id (and Mono's hidden "mono"
        /// window), each as its line and its children's lines, in stacking order from the top.
        /// </summary>
        private static string[] Windows(string[] others)
        {
            ProcessStartInfo info = new ProcessStartInfo("xwininfo", "-root -tree");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Process x = Process.Start(info);
            string tree = x.StandardOutput.ReadToEnd();
            x.WaitForExit();
            return Regex.Split(tree, "^     (?=0x)", RegexOptions.Multiline).Skip(1)
                .Where(w => Regex.IsMatch(w, "^0x\\w+ \"(?!mono\")") && !others.Contains(w.Split(' ')[0])).ToArray();
        }

        private static DateTime CheckDate(string home)
        {
            string config = Directory.GetFiles(Path.Combine(home, ".local", "share"), "user.config", SearchOption.AllDirectories).Single();
            return DateTime.Parse(Regex.Match(File.ReadAllText(config), "lastUpdateCheckDate\"[^<]*<value>([^<]*)<").Groups[1].Value);
        }
    }
}
