// Stand-in for the updater program wyupdate.exe (see README.md). Program.Main starts it with
// "-quickcheck -justcheck -noerr" and reads only its exit code. The update server's answer is the
// version written in update-version.txt beside it; SolsaTor.exe beside it is the installed version.
using System;
using System.IO;
using System.Reflection;

namespace SolsaTor
{
    static class Wyupdate
    {
        /// <summary>
        /// Exit code 2 when the answer names a newer version than SolsaTor.exe's, 0 when it does
        /// not, 1 when it cannot tell (no check asked for, or a file missing or unreadable).
        /// </summary>
        static int Main(string[] args)
        {
            if (Array.IndexOf(args, "-quickcheck") < 0 || Array.IndexOf(args, "-justcheck") < 0)
                return 1;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Version installed = AssemblyName.GetAssemblyName(Path.Combine(dir, "SolsaTor.exe")).Version;
                Version offered = new Version(File.ReadAllText(Path.Combine(dir, "update-version.txt")).Trim());
                return offered > installed ? 2 : 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }
    }
}
