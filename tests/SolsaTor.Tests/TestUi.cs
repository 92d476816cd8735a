using System;
using System.Reflection;
using System.Windows.Forms;

namespace SolsaTor.Tests
{
    /// <summary>
    /// Reaches the program's private controls and handlers the way a click would, and pumps the
    /// Windows Forms message loop.
    /// </summary>
    internal static class TestUi
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        /// <summary>Calls a private handler such as ergoNow_Click.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }

        /// <summary>Clicks a private handler with (sender, EventArgs.Empty).</summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        /// <summary>Runs the message loop for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        /// <summary>
        /// Settings back to their defaults, past the first run. Under Mono, xunit's AppDomain has
        /// no closing '/' on BaseDirectory, which MainForm's exercise.xml path needs; the
        /// program's own domain has it, so it is added here.
        /// </summary>
        public static void FreshSettings()
        {
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", Any).Invoke(AppDomain.CurrentDomain, null);
            if (!setup.ApplicationBase.EndsWith("/"))
                setup.ApplicationBase += "/";
            Properties.Settings.Default.Reset();
            Properties.Settings.Default.firstRun = false;
            Properties.Settings.Default.showSplash = false;
        }

        /// <summary>
        /// Closes the windows (which may start the tick timer), stops MainForm's timers (they are
        /// no components of the context, so in a test they would outlive Quit and tick into the
        /// next test), then quits from the tray menu.
        /// </summary>
        public static void Quit(MainForm main)
        {
            CloseAll();
            Field<Timer>(main, "ergoTimer").Stop();
            Field<Timer>(main, "autoCloseTimer").Stop();
            Click(main, "ergoExit_Click");
        }

        /// <summary>Closes every open form, as the program's own closeOpen does.</summary>
        public static void CloseAll()
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i = Math.Min(i, Application.OpenForms.Count) - 1)
                Application.OpenForms[i].Dispose();
        }
    }
}
