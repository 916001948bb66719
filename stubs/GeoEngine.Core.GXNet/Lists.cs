// Stand-ins for the SDK's CREG (key/value registry), CLST (two-column list), CVV (string vector),
// CSTR (string helpers) and CWA (text file writer); only what the plug-ins call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// Integer handles for SDK objects, as native code sees them.
    /// </summary>
    internal static class Handles
    {
        private static readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        private static int next = 1;

        public static int Register(object o)
        {
            lock (objects)
            {
                objects[next] = o;
                return next++;
            }
        }

        public static void Release(int handle)
        {
            lock (objects)
            {
                objects.Remove(handle);
            }
        }

        public static T Get<T>(int handle) where T : class
        {
            lock (objects)
            {
                object o;
                return objects.TryGetValue(handle, out o) ? o as T : null;
            }
        }
    }

    /// <summary>
    /// An ordered registry of "GROUP.KEY" entries.
    /// </summary>
    public class CREG : IDisposable
    {
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public static CREG Create(int maxLength)
        {
            return new CREG();
        }

        public void Clear()
        {
            entries.Clear();
        }

        public void Set(string key, string value)
        {
            int i = entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
            KeyValuePair<string, string> entry = new KeyValuePair<string, string>(key, value ?? string.Empty);
            if (i >= 0)
            {
                entries[i] = entry;
            }
            else
            {
                entries.Add(entry);
            }
        }

        public void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void SetReal(string key, double value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        /// <summary>The value of a key; an empty string if it is not set.</summary>
        public void Get(string key, ref string value)
        {
            int i = entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
            value = i >= 0 ? entries[i].Value : string.Empty;
        }

        public void GetOne(int i, ref string key, ref string value)
        {
            key = entries[i].Key;
            value = entries[i].Value;
        }

        public int iEntries()
        {
            return entries.Count;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A list of name/value items.
    /// </summary>
    public class CLST : IDisposable
    {
        private readonly List<string[]> items = new List<string[]>();

        public static CLST Create(int itemLength)
        {
            return new CLST();
        }

        public void AddItem(string name, string value)
        {
            items.Add(new[] { name ?? string.Empty, value ?? string.Empty });
        }

        /// <summary>Column 0 is the name, 1 the value.</summary>
        public void GtItem(int column, int index, ref string value)
        {
            value = items[index][column];
        }

        public void DelItem(int index)
        {
            items.RemoveAt(index);
        }

        public int iSize()
        {
            return items.Count;
        }

        /// <summary>Index of the first item whose column matches (case-insensitive), else -1.</summary>
        public int iFindItem(int column, string text)
        {
            return items.FindIndex(item => string.Equals(item[column], text, StringComparison.OrdinalIgnoreCase));
        }

        internal IEnumerable<string[]> Items
        {
            get { return items; }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A vector of strings.
    /// </summary>
    public class CVV : IDisposable
    {
        private readonly List<string> values = new List<string>();

        public static CVV CreateExt(int type, int n)
        {
            return new CVV();
        }

        public int iLength()
        {
            return values.Count;
        }

        public void SetLen(int length)
        {
            while (values.Count > length)
            {
                values.RemoveAt(values.Count - 1);
            }
            while (values.Count < length)
            {
                values.Add(string.Empty);
            }
        }

        public void IGetString(int i, ref string value)
        {
            value = values[i];
        }

        internal void Add(string value)
        {
            values.Add(value);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// String helpers.
    /// </summary>
    public static class CSTR
    {
        public static int iStrlen(string s)
        {
            return (s ?? string.Empty).Length;
        }

        public static void IStrcpy(ref string destination, string source)
        {
            destination = source ?? string.Empty;
        }

        public static void IStrcat(ref string destination, string source)
        {
            destination = (destination ?? string.Empty) + (source ?? string.Empty);
        }

        /// <summary>0 when equal; mode 0 is case-insensitive.</summary>
        public static int iStrcmp(string a, string b, int mode)
        {
            return string.Compare(a ?? string.Empty, b ?? string.Empty, mode == 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>Formats a decimal-year date as yyyy/mm/dd.</summary>
        public static void IFormatDate(double date, ref string text, int width, int format)
        {
            int year = (int)Math.Floor(date);
            double days = (date - year) * (DateTime.IsLeapYear(year) ? 366.0 : 365.0);
            text = new DateTime(year, 1, 1).AddDays(Math.Floor(days + 1e-6)).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }

        /// <summary>Formats decimal hours as hh:mm:ss.</summary>
        public static void IFormatTime(double time, ref string text, int width, int decimals, int format)
        {
            text = TimeSpan.FromHours(time).ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A text file being written.
    /// </summary>
    public class CWA : IDisposable
    {
        private StreamWriter writer;
        private int handle;

        /// <summary>Mode 0 starts a new file, anything else appends.</summary>
        public static CWA Create(string file, int mode)
        {
            CWA wa = new CWA();
            wa.writer = new StreamWriter(CSYS.LocalPath(file), mode != 0);
            wa.handle = Handles.Register(wa);
            return wa;
        }

        public int Handle
        {
            get { return handle; }
        }

        public void Puts(string text)
        {
            writer.Write(text);
        }

        public void NewLine()
        {
            writer.Write(Environment.NewLine);
        }

        public void Dispose()
        {
            if (writer != null)
            {
                writer.Dispose();
                writer = null;
                Handles.Release(handle);
            }
        }
    }
}
