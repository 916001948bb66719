// Stand-in for the host SDK's CSYS: the process-wide parameter store, the run state of the
// current GX (interactive, abort, cancel, error list), messages and file helpers. Not the host's
// code: written from what the plug-ins call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// System functions and the parameter store (groups of KEY=value text entries).
    /// </summary>
    public static partial class CSYS
    {
        /// <summary>Integer dummy.</summary>
        public const int iDUMMY = -2147483647;

        /// <summary>Real dummy.</summary>
        public const double rDUMMY = -1.0E32;

        private static readonly Dictionary<string, Dictionary<string, string>> store =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        private static readonly List<string> groupOrder = new List<string>();

        private static int interactive = 0;

        #region Parameter store

        /// <summary>
        /// Removes every group from the store.
        /// </summary>
        public static void ClearAll()
        {
            store.Clear();
            groupOrder.Clear();
        }

        /// <summary>
        /// Names of the groups in the store, in the order they were first written.
        /// </summary>
        public static IList<string> GroupNames()
        {
            return groupOrder.FindAll(g => store.ContainsKey(g));
        }

        private static Dictionary<string, string> Group(string group, bool create)
        {
            Dictionary<string, string> entries;
            if (!store.TryGetValue(group ?? string.Empty, out entries) && create)
            {
                entries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                store[group ?? string.Empty] = entries;
                groupOrder.Remove(group ?? string.Empty);
                groupOrder.Add(group ?? string.Empty);
            }
            return entries;
        }

        private static string Get(string group, string key)
        {
            Dictionary<string, string> entries = Group(group, false);
            string value;
            return (entries != null && entries.TryGetValue(key ?? string.Empty, out value)) ? value : null;
        }

        /// <summary>
        /// Reads a parameter as text; the string dummy (an empty string) if it is not set.
        /// </summary>
        public static void GtString(string group, string key, ref string value)
        {
            value = Get(group, key) ?? string.Empty;
        }

        /// <summary>
        /// Stores a text parameter.
        /// </summary>
        public static void SetString(string group, string key, string value)
        {
            Group(group, true)[key ?? string.Empty] = value ?? string.Empty;
        }

        /// <summary>
        /// Reads an integer parameter; the integer dummy if it is unset or not an integer.
        /// </summary>
        public static int iGetInt(string group, string key)
        {
            string stored = Get(group, key);
            int value;
            if (stored != null && int.TryParse(stored.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            double real;
            if (stored != null && double.TryParse(stored.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out real)
                && real >= int.MinValue && real <= int.MaxValue)
            {
                return (int)Math.Round(real);
            }
            return iDUMMY;
        }

        /// <summary>
        /// Stores an integer parameter.
        /// </summary>
        public static void SetInt(string group, string key, int value)
        {
            SetString(group, key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Stores an integer parameter only if it is not set yet.
        /// </summary>
        public static void DefaultInt(string group, string key, int value)
        {
            if (iGetInt(group, key) == iDUMMY)
            {
                SetInt(group, key, value);
            }
        }

        /// <summary>
        /// Reads a real parameter; the real dummy if it is unset or not a number.
        /// </summary>
        public static double rGetReal(string group, string key)
        {
            string stored = Get(group, key);
            double value;
            if (stored != null && double.TryParse(stored.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return rDUMMY;
        }

        /// <summary>
        /// Stores a real parameter.
        /// </summary>
        public static void SetReal(string group, string key, double value)
        {
            SetString(group, key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        /// <summary>1 if the parameter is set.</summary>
        public static int iExistString(string group, string key)
        {
            return Get(group, key) != null ? 1 : 0;
        }

        /// <summary>1 if the parameter is set.</summary>
        public static int iExistInt(string group, string key)
        {
            return Get(group, key) != null ? 1 : 0;
        }

        /// <summary>1 if the parameter is set.</summary>
        public static int iExistReal(string group, string key)
        {
            return Get(group, key) != null ? 1 : 0;
        }

        /// <summary>
        /// Removes one key (for the host's GX programs that consume their parameters).
        /// </summary>
        internal static void RemoveKey(string group, string key)
        {
            Dictionary<string, string> entries = Group(group, false);
            if (entries != null)
            {
                entries.Remove(key ?? string.Empty);
            }
        }

        /// <summary>
        /// Removes all keys of a group.
        /// </summary>
        public static void ClearGroup(string group)
        {
            store.Remove(group ?? string.Empty);
        }

        /// <summary>
        /// Copies a group into a REG under "GROUP.KEY" names; a ":w" style suffix on the group is
        /// ignored.
        /// </summary>
        public static void GetREG(CREG reg, string group)
        {
            string name = group.Split(':')[0];
            Dictionary<string, string> entries = Group(name, false);
            if (entries == null)
            {
                return;
            }
            foreach (KeyValuePair<string, string> entry in entries)
            {
                reg.Set(name + "." + entry.Key, entry.Value);
            }
        }

        /// <summary>
        /// Writes a group to a parameter file: mode 0 starts (overwrites) the file, 1 appends.
        /// </summary>
        public static void SaveParm(string file, int mode, string group)
        {
            StringBuilder text = new StringBuilder();
            text.Append('[').Append(group).Append(']').Append('\n');
            Dictionary<string, string> entries = Group(group, false);
            if (entries != null)
            {
                foreach (KeyValuePair<string, string> entry in entries)
                {
                    text.Append(entry.Key).Append('=').Append(entry.Value).Append('\n');
                }
            }
            if (mode == 0)
            {
                File.WriteAllText(file, text.ToString());
            }
            else
            {
                File.AppendAllText(file, text.ToString());
            }
        }

        /// <summary>
        /// Loads one group (or every group when <paramref name="group"/> is empty) from a
        /// parameter file into the store.
        /// </summary>
        public static void LoadParm(string file, string group)
        {
            string current = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    if (string.IsNullOrEmpty(group) || string.Equals(current, group, StringComparison.OrdinalIgnoreCase))
                    {
                        Group(current, true);
                    }
                    continue;
                }
                int equals = line.IndexOf('=');
                if (current == null || equals < 0)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(group) || string.Equals(current, group, StringComparison.OrdinalIgnoreCase))
                {
                    SetString(current, line.Substring(0, equals).Trim(), raw.Substring(raw.IndexOf('=') + 1).Trim());
                }
            }
        }

        #endregion

        #region Run state and messages

        /// <summary>1 when the GX may show dialogs, 0 in batch runs.</summary>
        public static int iInteractive()
        {
            return interactive;
        }

        /// <summary>Sets interactive (1) or batch (0) mode.</summary>
        public static void SetInteractive(int mode)
        {
            interactive = mode;
        }

        /// <summary>1 when run from a script; the host stand-in runs GX programs directly.</summary>
        public static int iScript()
        {
            return 0;
        }

        /// <summary>
        /// Aborts the running GX with a message: throws, and the host reports the message.
        /// </summary>
        public static void Abort(string message)
        {
            if (currentRun != null && currentRun.AbortMessage == null)
            {
                currentRun.AbortMessage = message ?? string.Empty;
            }
            throw new GxAbortException(message);
        }

        /// <summary>
        /// Aborts the GX when <paramref name="condition"/> is 0.
        /// </summary>
        public static void Assert(int condition)
        {
            if (condition == 0)
            {
                StackFrame caller = new StackFrame(1);
                Abort(string.Format("Assertion failed in {0}", caller.GetMethod() != null ? caller.GetMethod().DeclaringType.Name + "." + caller.GetMethod().Name : "GX"));
            }
        }

        /// <summary>
        /// Cancels the running GX: a quiet ApplicationException.
        /// </summary>
        public static void Cancel()
        {
            if (currentRun != null)
            {
                currentRun.Cancelled = true;
            }
            throw new ApplicationException(string.Empty);
        }

        /// <summary>
        /// Ends the running GX early and normally.
        /// </summary>
        public static void Exit()
        {
            throw new GxExitException();
        }

        /// <summary>Clears the GX error list; returns 0.</summary>
        public static int iClearErrAP()
        {
            errors.Clear();
            return 0;
        }

        /// <summary>Number of errors in the GX error list.</summary>
        public static int iNumErrorsAP()
        {
            return errors.Count;
        }

        /// <summary>
        /// Shows a message box when interactive; always logs the message.
        /// </summary>
        public static void DisplayMessage(string title, string message)
        {
            Trace.WriteLine(string.Format("Message: {0}: {1}", title, message));
            if (interactive == 1)
            {
                MessageBox.Show(message, title);
            }
        }

        /// <summary>
        /// Asks a yes/no question when interactive (1 = yes); a batch run answers no.
        /// </summary>
        public static int iDisplayQuestion(string title, string question)
        {
            Trace.WriteLine(string.Format("Question: {0}: {1}", title, question));
            if (interactive == 1)
            {
                return MessageBox.Show(question, title, MessageBoxButtons.YesNo) == DialogResult.Yes ? 1 : 0;
            }
            return 0;
        }

        /// <summary>Logs a message sent to the desktop's listeners.</summary>
        public static void SendGeneralMessage(string messageClass, string message)
        {
            Trace.WriteLine(string.Format("General message {0}: {1}", messageClass, message));
        }

        /// <summary>Logs the status line text.</summary>
        public static void SetInfoLine(string text)
        {
            Trace.WriteLine("Info: " + text);
        }

        /// <summary>Logs debugging text.</summary>
        public static void WriteDebugLog(string text)
        {
            Trace.WriteLine("Debug: " + text);
        }

        /// <summary>Progress bar caption; logged.</summary>
        public static void ProgName(string caption, int flag)
        {
            Trace.WriteLine("Progress: " + caption);
        }

        /// <summary>Progress bar position; no display here.</summary>
        public static void ProgUpdateL(int current, int total)
        {
        }

        /// <summary>Shows (1) or hides (0) the progress bar; no display here.</summary>
        public static void Progress(int on)
        {
        }

        /// <summary>Progress state: 0, no progress bar is cancelled here.</summary>
        public static int iProgState()
        {
            return 0;
        }

        /// <summary>Today's date as a decimal year.</summary>
        public static double rDate()
        {
            DateTime now = DateTime.Now;
            return now.Year + (now.DayOfYear - 1) / (DateTime.IsLeapYear(now.Year) ? 366.0 : 365.0);
        }

        /// <summary>Time of day in decimal hours.</summary>
        public static double rTime()
        {
            return DateTime.Now.TimeOfDay.TotalHours;
        }

        #endregion

        #region Files

        /// <summary>
        /// A file name without the qualifiers the host appends, such as "(GRD)" or "|gcz".
        /// </summary>
        public static string StripQualifiers(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name ?? string.Empty;
            }
            string path = name.Trim();
            int bar = path.IndexOf('|');
            if (bar >= 0)
            {
                path = path.Substring(0, bar);
            }
            if (path.EndsWith(")"))
            {
                int open = path.LastIndexOf('(');
                if (open > 0)
                {
                    path = path.Substring(0, open);
                }
            }
            return path.Trim();
        }

        /// <summary>
        /// A path in the form of this machine: backslashes become separators.
        /// </summary>
        public static string LocalPath(string name)
        {
            return StripQualifiers(name).Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>1 if the file exists.</summary>
        public static int iFileExist(string file)
        {
            return !string.IsNullOrEmpty(file) && File.Exists(LocalPath(file)) ? 1 : 0;
        }

        /// <summary>Deletes a file; 0 on success.</summary>
        public static int iDeleteFile(string file)
        {
            try
            {
                string path = LocalPath(file);
                if (!File.Exists(path))
                {
                    return 1;
                }
                File.Delete(path);
                return 0;
            }
            catch (IOException)
            {
                return 1;
            }
        }

        /// <summary>Deletes a grid file (the grid stand-in has no companion files); 0 on success.</summary>
        public static int iDeleteGridFile(string grid)
        {
            return iDeleteFile(grid);
        }

        /// <summary>
        /// Directories: 3 the temporary directory (GEOTEMP, else the system's), 111 the directory
        /// of the host's GX programs, anything else the current directory.
        /// </summary>
        public static void IGetDirectory(int id, ref string directory)
        {
            if (id == 3)
            {
                directory = TempDirectory();
            }
            else if (id == 111)
            {
                directory = HostDirectory();
            }
            else
            {
                directory = Directory.GetCurrentDirectory();
            }
        }

        /// <summary>
        /// A process-unique name in the temporary directory built from <paramref name="baseName"/>.
        /// </summary>
        public static void ITempFileName(string baseName, ref string path)
        {
            string name = Path.GetFileName(LocalPath(baseName));
            path = Path.Combine(TempDirectory(), string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", Process.GetCurrentProcess().Id, ++tempCounter, name));
        }

        /// <summary>
        /// A new process-unique name with the given extension in the temporary directory.
        /// </summary>
        public static void ITempFileExt(string extension, ref string path)
        {
            ITempFileName("temp." + extension.TrimStart('.'), ref path);
        }

        /// <summary>The absolute path of a file name.</summary>
        public static void IAbsoluteFileName(string name, ref string absolute)
        {
            absolute = Path.GetFullPath(LocalPath(name));
        }

        /// <summary>
        /// The path of a host GX program; 1 when the host has it.
        /// </summary>
        public static int iFindPathEx(string gx, int mode, int directories, ref string path)
        {
            path = Path.Combine(HostDirectory(), gx);
            return HasHostGx(gx) ? 1 : 0;
        }

        private static int tempCounter;

        private static string TempDirectory()
        {
            string geotemp = Environment.GetEnvironmentVariable("GEOTEMP");
            string directory = string.IsNullOrEmpty(geotemp) ? Path.GetTempPath() : geotemp;
            Directory.CreateDirectory(directory);
            return directory;
        }

        private static string HostDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        #endregion
    }
}
