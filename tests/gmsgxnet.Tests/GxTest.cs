using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GeoEngine.Core.GXNet;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// Base of the job tests: an empty parameter store, batch mode and a fresh working directory;
    /// jobs start through CSYS.iRunGX as the host starts them.
    /// </summary>
    public abstract class GxTest : IDisposable
    {
        protected readonly string Dir;
        private readonly string previous;
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        protected GxTest()
        {
            CSYS.ClearAll();
            CSYS.iClearErrAP();
            CSYS.SetInteractive(0);
            previous = Directory.GetCurrentDirectory();
            Dir = Path.Combine(Path.GetTempPath(), "gmsgxnet-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Directory.SetCurrentDirectory(Dir);
        }

        /// <summary>Runs "gmsgxnet.dll(Ixritra.GravityAndMagneticsModeling.{classAndMethod})".</summary>
        protected static int Run(string classAndMethod)
        {
            return CSYS.iRunGX("gmsgxnet.dll(Ixritra.GravityAndMagneticsModeling." + classAndMethod + ")");
        }

        protected static string Get(string group, string key)
        {
            string value = null;
            CSYS.GtString(group, key, ref value);
            return value;
        }

        /// <summary>Writes a grid file: rows from Y0 northwards, NaN for a dummy.</summary>
        protected static void WriteGrid(string file, int nx, int ny, double x0, double y0, double cell, params double[] values)
        {
            string header = string.Format(CultureInfo.InvariantCulture, "NX {0}\nNY {1}\nX0 {2}\nY0 {3}\nDX {4}\nDY {4}\nROT 0\nCS UTM33N m 1\n", nx, ny, x0, y0, cell);
            string rows = string.Join("\n", Enumerable.Range(0, ny).Select(r => string.Join(" ", values.Skip(r * nx).Take(nx).Select(v => double.IsNaN(v) ? "*" : v.ToString("R", CultureInfo.InvariantCulture)))));
            File.WriteAllText(file, header + rows + "\n");
        }

        /// <summary>A grid of ny rows by nx columns, every node the same value.</summary>
        protected static void WriteFlatGrid(string file, int nx, int ny, double cell, double value)
        {
            WriteGrid(file, nx, ny, 0, 0, cell, Enumerable.Repeat(value, nx * ny).ToArray());
        }

        /// <summary>The values of a grid file, row by row; NaN for a dummy.</summary>
        protected static double[] ReadGrid(string file)
        {
            return File.ReadAllLines(file)
                .Where(l => l.Length > 0 && !char.IsLetter(l[0]))
                .SelectMany(l => l.Split(' '))
                .Select(t => t == "*" ? double.NaN : double.Parse(t, CultureInfo.InvariantCulture))
                .ToArray();
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
            Directory.SetCurrentDirectory(previous);
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
