// Stand-in for the SDK's grid file formats: one plain-text grid file (see README.md, "Grid file").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// A coordinate system: a name, a length unit with its factor to metres, and an orientation
    /// for voxels (the real coordinates of the origin of the voxel's own axes and the azimuth of
    /// its Y axis, degrees clockwise from north). An empty name is no coordinate system.
    /// </summary>
    internal sealed class CoordinateSystem
    {
        public string Name = string.Empty;
        public string Unit = "m";
        public double Factor = 1.0;
        public double Azimuth;
        public double OriginX;
        public double OriginY;

        public bool IsGeographic
        {
            get { return Unit == "deg"; }
        }

        public CoordinateSystem Clone()
        {
            return (CoordinateSystem)MemberwiseClone();
        }

        public bool SameAs(CoordinateSystem other)
        {
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Unit, other.Unit, StringComparison.OrdinalIgnoreCase)
                && Factor == other.Factor;
        }

        /// <summary>The "CS name unit factor" header line, or null for no coordinate system.</summary>
        public string HeaderLine()
        {
            return Name.Length == 0 ? null : string.Format(CultureInfo.InvariantCulture, "CS {0} {1} {2:R}", Name, Unit, Factor);
        }

        public static CoordinateSystem Parse(string[] tokens)
        {
            CoordinateSystem cs = new CoordinateSystem();
            cs.Name = tokens.Length > 1 ? tokens[1] : string.Empty;
            cs.Unit = tokens.Length > 2 ? tokens[2] : "m";
            cs.Factor = tokens.Length > 3 ? GridFile.ParseNumber(tokens[3]) : 1.0;
            return cs;
        }
    }

    /// <summary>
    /// A grid: header lines "NX n", "NY n", "X0 x", "Y0 y", "DX d", "DY d", "ROT degrees" and an
    /// optional "CS name unit factor", then NY rows of NX values from the row at Y0 northwards;
    /// "*" is a dummy.
    /// </summary>
    internal sealed class GridFile
    {
        public const double Dummy = -1.0E32;

        public int NX;
        public int NY;
        public double X0;
        public double Y0;
        public double DX = 1.0;
        public double DY = 1.0;
        public double Rotation;
        public CoordinateSystem Cs = new CoordinateSystem();

        /// <summary>Values by row (from Y0) then column: index row * NX + column.</summary>
        public double[] Values = new double[0];

        public static bool IsDummy(double value)
        {
            return value <= -9.9E31;
        }

        public static double ParseNumber(string text)
        {
            if (text == "*")
            {
                return Dummy;
            }
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static string FormatNumber(double value)
        {
            return IsDummy(value) ? "*" : value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>A grid of the same geometry with all values dummy.</summary>
        public GridFile EmptyCopy()
        {
            GridFile copy = (GridFile)MemberwiseClone();
            copy.Cs = Cs.Clone();
            copy.Values = new double[NX * NY];
            for (int i = 0; i < copy.Values.Length; i++)
            {
                copy.Values[i] = Dummy;
            }
            return copy;
        }

        public static GridFile Read(string name)
        {
            string path = CSYS.LocalPath(name);
            if (!File.Exists(path))
            {
                throw new CERROR(string.Format("Grid file \"{0}\" does not exist.", name));
            }
            GridFile grid = new GridFile();
            List<double> values = ReadHeaderAndValues(path, tokens => grid.SetHeader(tokens, name));
            if (grid.NX <= 0 || grid.NY <= 0 || values.Count != grid.NX * grid.NY)
            {
                throw new CERROR(string.Format("Grid file \"{0}\": expected {1} x {2} values, found {3}.", name, grid.NX, grid.NY, values.Count));
            }
            grid.Values = values.ToArray();
            return grid;
        }

        /// <summary>
        /// Reads a plain-text grid or voxel file: lines starting with a letter go to
        /// <paramref name="header"/> as tokens, the other lines are values; "#" starts a comment.
        /// </summary>
        internal static List<double> ReadHeaderAndValues(string path, Action<string[]> header)
        {
            List<double> values = new List<double>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string[] tokens = raw.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0 || tokens[0].StartsWith("#"))
                {
                    continue;
                }
                if (char.IsLetter(tokens[0][0]))
                {
                    header(tokens);
                    continue;
                }
                foreach (string token in tokens)
                {
                    values.Add(ParseNumber(token));
                }
            }
            return values;
        }

        private void SetHeader(string[] tokens, string name)
        {
            switch (tokens[0].ToUpperInvariant())
            {
                case "NX": NX = (int)ParseNumber(tokens[1]); break;
                case "NY": NY = (int)ParseNumber(tokens[1]); break;
                case "X0": X0 = ParseNumber(tokens[1]); break;
                case "Y0": Y0 = ParseNumber(tokens[1]); break;
                case "DX": DX = ParseNumber(tokens[1]); break;
                case "DY": DY = ParseNumber(tokens[1]); break;
                case "ROT": Rotation = ParseNumber(tokens[1]); break;
                case "CS": Cs = CoordinateSystem.Parse(tokens); break;
                default: throw new CERROR(string.Format("Grid file \"{0}\": unknown header \"{1}\".", name, tokens[0]));
            }
        }

        public void Write(string name)
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat(CultureInfo.InvariantCulture, "NX {0}\nNY {1}\nX0 {2:R}\nY0 {3:R}\nDX {4:R}\nDY {5:R}\nROT {6:R}\n", NX, NY, X0, Y0, DX, DY, Rotation);
            if (Cs.HeaderLine() != null)
            {
                text.Append(Cs.HeaderLine()).Append('\n');
            }
            for (int row = 0; row < NY; row++)
            {
                for (int col = 0; col < NX; col++)
                {
                    text.Append(col == 0 ? string.Empty : " ").Append(FormatNumber(Values[row * NX + col]));
                }
                text.Append('\n');
            }
            File.WriteAllText(CSYS.LocalPath(name), text.ToString());
        }
    }
}
