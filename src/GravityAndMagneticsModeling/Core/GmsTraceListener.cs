using System;
using System.Diagnostics;
using System.IO;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Core
{
    /// <summary>
    /// Writes the trace of the GMS calculations to a log file. The log can be shared with the
    /// NGA_3CALCF log (group NGA_3CALCF, key LOGFILE) and handed to the host's GX programs while
    /// they run, so that they append to it.
    /// </summary>
    public class GmsTraceListener : TraceListener
    {
        private StreamWriter writer;
        private string logFile;
        private string oldGxLogGroup;

        public static GmsTraceListener GetGmsTraceListener()
        {
            foreach (TraceListener listener in Trace.Listeners)
            {
                if (listener is GmsTraceListener)
                {
                    return (GmsTraceListener)listener;
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the log of a calculation is to be shared: SHARELOG = 1 in the group named by the
        /// key (as ModelG3D.ShareLog sets it).
        /// </summary>
        /// <param name="key">The calculation's group, e.g. "DRAPEDFORWARDCALCS".</param>
        public bool SharingRequestedFor(string key)
        {
            return CSYS.iGetInt(key, "SHARELOG") == 1;
        }

        /// <summary>
        /// Appends from now on to the shared log named by NGA_3CALCF/LOGFILE.
        /// </summary>
        public void Use_NGA_3CALCF_LogFile()
        {
            string file = string.Empty;
            CSYS.GtString("NGA_3CALCF", "LOGFILE", ref file);
            Open(file, true);
        }

        /// <summary>
        /// Starts a new log file, overwriting an older one.
        /// </summary>
        /// <param name="file">The log file.</param>
        public void StartNewLogFile(string file)
        {
            Open(file, false);
        }

        /// <summary>
        /// Lets a GX program append to this log while it runs: the log is closed, the GX's group
        /// gets SHARELOG = 1, and the log group LOGFILE (this log) and INDENT (the current indent).
        /// </summary>
        /// <param name="gxGroup">The GX program's parameter group.</param>
        /// <param name="logGroup">The group the GX program reads its log settings from.</param>
        public void HandOffToOldGx(string gxGroup, string logGroup)
        {
            if (logFile == null)
            {
                return;
            }
            Flush();
            CloseWriter();
            Model.ModelG3D.ShareLog(gxGroup, logGroup, logFile);
            CSYS.SetString(logGroup, "INDENT", new string(' ', IndentLevel * IndentSize));
            oldGxLogGroup = logGroup;
        }

        /// <summary>
        /// Takes the log back after a GX program has run: clears the indent handed to it and
        /// reopens the log for appending.
        /// </summary>
        public void ResetOldGxIndentString()
        {
            if (oldGxLogGroup != null)
            {
                CSYS.SetString(oldGxLogGroup, "INDENT", string.Empty);
                oldGxLogGroup = null;
            }
            if (logFile != null && writer == null)
            {
                Open(logFile, true);
            }
        }

        public override void Write(string message)
        {
            if (writer == null)
            {
                return;
            }
            if (NeedIndent)
            {
                WriteIndent();
            }
            writer.Write(message);
        }

        public override void WriteLine(string message)
        {
            Write(message);
            if (writer != null)
            {
                writer.WriteLine();
            }
            NeedIndent = true;
        }

        public override void Flush()
        {
            if (writer != null)
            {
                writer.Flush();
            }
        }

        public override void Close()
        {
            CloseWriter();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseWriter();
            }
            base.Dispose(disposing);
        }

        private void Open(string file, bool append)
        {
            CloseWriter();
            logFile = string.IsNullOrEmpty(file) ? null : file;
            if (logFile != null)
            {
                writer = new StreamWriter(logFile, append) { AutoFlush = true };
                NeedIndent = true;
            }
        }

        private void CloseWriter()
        {
            if (writer != null)
            {
                writer.Dispose();
                writer = null;
            }
        }
    }
}
