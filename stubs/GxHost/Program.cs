// Stand-in for the desktop host: loads the parameter store from a settings file, runs one GX
// through CSYS.iRunGX, writes the store back and reports what the GX said.
using System;
using System.Diagnostics;
using System.IO;
using GeoEngine.Core.GXNet;

namespace GxHost
{
    /// <summary>
    /// GxHost.exe [-i] SETTINGS "gmsgxnet.dll(Namespace.Class;Method)"
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            bool interactive = args.Length == 3 && args[0] == "-i";
            if (args.Length != (interactive ? 3 : 2))
            {
                Console.Error.WriteLine("usage: GxHost.exe [-i] SETTINGS \"gmsgxnet.dll(Namespace.Class;Method)\"");
                return 2;
            }
            string settings = args[args.Length - 2];
            string gx = args[args.Length - 1];

            Trace.Listeners.Add(new ConsoleTraceListener(true));
            if (File.Exists(settings))
            {
                CSYS.LoadParm(settings, string.Empty);
            }
            CSYS.SetInteractive(interactive ? 1 : 0);

            int code = CSYS.iRunGX(gx);

            int mode = 0;
            foreach (string group in CSYS.GroupNames())
            {
                CSYS.SaveParm(settings, mode, group);
                mode = 1;
            }
            if (mode == 0)
            {
                File.WriteAllText(settings, string.Empty);
            }
            if (CSYS.LastAbortMessage != null)
            {
                Console.Error.WriteLine("GX aborted: " + CSYS.LastAbortMessage);
            }
            else if (code != 0)
            {
                string text = string.Empty;
                string name = string.Empty;
                int line = 0;
                while (CGXNETCore.sGetError(ref text, ref name, ref line) > 0)
                {
                    Console.Error.WriteLine("GX error: " + text);
                }
            }
            Console.WriteLine("{0}: {1}", gx, code == 0 ? "done" : code < 0 ? "cancelled" : "aborted");
            return code;
        }
    }
}
