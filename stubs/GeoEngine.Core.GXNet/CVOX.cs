// Stand-in for the SDK's voxel class CVOX over a plain-text voxel file (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// An open voxel.
    /// </summary>
    public class CVOX : IDisposable
    {
        internal VoxelFile Voxel;

        public static CVOX Create(string voxel)
        {
            return new CVOX { Voxel = VoxelFile.Read(voxel) };
        }

        /// <summary>
        /// A new voxel file with the cell sizes, coordinate system and orientation of
        /// <paramref name="template"/>: origin in the template's own axes (as GetSimpleLocation
        /// gives it), values by layer from the bottom, then row, then column.
        /// </summary>
        public static CVOX CreateFromArray(string file, CVOX template, int nx, int ny, int nz, double ox, double oy, double oz, double[] values)
        {
            VoxelFile voxel = template.Voxel.Resized(nx, ny, nz, ox, oy, oz);
            Array.Copy(values, voxel.Values, voxel.Values.Length);
            voxel.Write(file);
            return new CVOX { Voxel = voxel };
        }

        /// <summary>
        /// Evaluates <paramref name="formula"/> for each cell of the input voxel and writes the
        /// output symbol to a new voxel of the same geometry. Symbols: the input symbol (the cell
        /// value), Z (the cell centre's elevation), DUMMY, and each grid of
        /// <paramref name="grids"/> (name = grid file, value = symbol) at its node nearest the cell
        /// centre (dummy outside the grid).
        /// </summary>
        public static CVOX Math(string inputVoxel, string inputSymbol, string outputVoxel, string outputSymbol, string formula, CLST grids)
        {
            VoxelFile voxel = VoxelFile.Read(inputVoxel);
            Dictionary<string, double[]> values = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase);
            values[inputSymbol] = (double[])voxel.Values.Clone();
            values["Z"] = voxel.Elevations();
            foreach (string[] item in grids.Items)
            {
                values[item[1]] = voxel.Sample(GridFile.Read(item[0]));
            }
            Expression.Parse(formula).Run(values, voxel.Values.Length);
            double[] result;
            if (!values.TryGetValue(outputSymbol, out result))
            {
                throw new CERROR(string.Format("CVOX.Math: the formula does not set {0}.", outputSymbol));
            }
            voxel.Values = result;
            voxel.Write(outputVoxel);
            return new CVOX { Voxel = voxel };
        }

        /// <summary>
        /// Writes the smallest block of cells holding every cell whose centre lies in the window
        /// (real coordinates; -1e32 = no limit on that side). The flag is not used.
        /// </summary>
        public void WindowXYZ(double x0, double y0, double z0, double x1, double y1, double z1, string outputVoxel, int flag)
        {
            VoxelFile v = Voxel;
            int iMin = v.NX, iMax = -1, jMin = v.NY, jMax = -1, kMin = v.NZ, kMax = -1;
            for (int j = 0; j < v.NY; j++)
            {
                for (int i = 0; i < v.NX; i++)
                {
                    double x, y;
                    v.ToReal(i * v.DX, j * v.DY, out x, out y);
                    if (Inside(x, x0, x1) && Inside(y, y0, y1))
                    {
                        iMin = System.Math.Min(iMin, i);
                        iMax = System.Math.Max(iMax, i);
                        jMin = System.Math.Min(jMin, j);
                        jMax = System.Math.Max(jMax, j);
                    }
                }
            }
            for (int k = 0; k < v.NZ; k++)
            {
                if (Inside(v.Z0 + k * v.DZ, z0, z1))
                {
                    kMin = System.Math.Min(kMin, k);
                    kMax = System.Math.Max(kMax, k);
                }
            }
            if (iMax < 0 || jMax < 0 || kMax < 0)
            {
                throw new CERROR("CVOX.WindowXYZ: no cell lies in the window.");
            }
            VoxelFile window = v.Resized(iMax - iMin + 1, jMax - jMin + 1, kMax - kMin + 1, iMin * v.DX, jMin * v.DY, v.Z0 + kMin * v.DZ);
            for (int k = 0; k < window.NZ; k++)
            {
                for (int j = 0; j < window.NY; j++)
                {
                    for (int i = 0; i < window.NX; i++)
                    {
                        window.Values[window.Index(i, j, k)] = v.Values[v.Index(i + iMin, j + jMin, k + kMin)];
                    }
                }
            }
            window.Write(outputVoxel);
        }

        private static bool Inside(double value, double min, double max)
        {
            return (GridFile.IsDummy(min) || value >= min) && (GridFile.IsDummy(max) || value <= max);
        }

        /// <summary>Statistics of the cell values; the caller owns the result.</summary>
        public CST GetStats()
        {
            CST st = CST.Create();
            st.Add(Voxel.Values);
            return st;
        }

        /// <summary>Type 5 (double), one value per cell, and the numbers of cells.</summary>
        public void GetInfo(ref int type, ref int arraySize, ref int nx, ref int ny, ref int nz)
        {
            type = 5;
            arraySize = 1;
            nx = Voxel.NX;
            ny = Voxel.NY;
            nz = Voxel.NZ;
        }

        /// <summary>
        /// Origin (the first cell's centre) in the voxel's own axes, whose orientation (GetIPJ)
        /// puts their origin at that cell: X and Y are 0, Z the elevation. Cell sizes.
        /// </summary>
        public void GetSimpleLocation(ref double ox, ref double oy, ref double oz, ref double dx, ref double dy, ref double dz)
        {
            ox = 0.0;
            oy = 0.0;
            oz = Voxel.Z0;
            dx = Voxel.DX;
            dy = Voxel.DY;
            dz = Voxel.DZ;
        }

        public int iIsThematic()
        {
            return Voxel.Thematic ? 1 : 0;
        }

        /// <summary>
        /// The coordinate system with the voxel's orientation.
        /// </summary>
        public void GetIPJ(CIPJ ipj)
        {
            ipj.Cs = Voxel.Cs.Clone();
            ipj.Cs.OriginX = Voxel.X0;
            ipj.Cs.OriginY = Voxel.Y0;
        }

        /// <summary>The values of every cell: by layer from the bottom, then row, then column.</summary>
        public void GetData(double[] values)
        {
            Array.Copy(Voxel.Values, values, Voxel.Values.Length);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A voxel: header lines "NX n", "NY n", "NZ n", "X0 x", "Y0 y", "Z0 z" (the centre of the first
    /// cell, real coordinates), "DX d", "DY d", "DZ d", optional "AZ degrees" (azimuth of the
    /// voxel's Y axis, clockwise from north), "CS name unit factor" and "THEMATIC 1", then NZ layers
    /// from the bottom up, each NY rows of NX values from the row at Y0; "*" is a dummy.
    /// </summary>
    internal sealed class VoxelFile
    {
        public int NX, NY, NZ;
        public double X0, Y0, Z0;
        public double DX = 1.0, DY = 1.0, DZ = 1.0;
        public bool Thematic;
        public CoordinateSystem Cs = new CoordinateSystem();
        public double[] Values = new double[0];

        public int Index(int i, int j, int k)
        {
            return (k * NY + j) * NX + i;
        }

        /// <summary>Real coordinates of a point given in the voxel's own axes.</summary>
        public void ToReal(double u, double v, out double x, out double y)
        {
            double angle = -Cs.Azimuth * System.Math.PI / 180.0;
            x = X0 + u * System.Math.Cos(angle) - v * System.Math.Sin(angle);
            y = Y0 + u * System.Math.Sin(angle) + v * System.Math.Cos(angle);
        }

        /// <summary>A voxel like this one with other sizes and an origin given in this one's axes; all dummies.</summary>
        public VoxelFile Resized(int nx, int ny, int nz, double ox, double oy, double oz)
        {
            VoxelFile copy = (VoxelFile)MemberwiseClone();
            copy.Cs = Cs.Clone();
            copy.NX = nx;
            copy.NY = ny;
            copy.NZ = nz;
            ToReal(ox, oy, out copy.X0, out copy.Y0);
            copy.Z0 = oz;
            copy.Values = Enumerable.Repeat(GridFile.Dummy, nx * ny * nz).ToArray();
            return copy;
        }

        /// <summary>The elevation of each cell centre.</summary>
        public double[] Elevations()
        {
            double[] z = new double[Values.Length];
            for (int n = 0; n < z.Length; n++)
            {
                z[n] = Z0 + (n / (NX * NY)) * DZ;
            }
            return z;
        }

        /// <summary>A grid's value at the node nearest each cell centre; dummy outside the grid.</summary>
        public double[] Sample(GridFile grid)
        {
            double[] result = new double[Values.Length];
            double angle = -grid.Rotation * System.Math.PI / 180.0;
            for (int j = 0; j < NY; j++)
            {
                for (int i = 0; i < NX; i++)
                {
                    double x, y;
                    ToReal(i * DX, j * DY, out x, out y);
                    double u = (x - grid.X0) * System.Math.Cos(angle) - (y - grid.Y0) * System.Math.Sin(angle);
                    double v = (x - grid.X0) * System.Math.Sin(angle) + (y - grid.Y0) * System.Math.Cos(angle);
                    int col = (int)System.Math.Round(u / grid.DX);
                    int row = (int)System.Math.Round(v / grid.DY);
                    bool inside = col >= 0 && col < grid.NX && row >= 0 && row < grid.NY;
                    for (int k = 0; k < NZ; k++)
                    {
                        result[Index(i, j, k)] = inside ? grid.Values[row * grid.NX + col] : GridFile.Dummy;
                    }
                }
            }
            return result;
        }

        public static VoxelFile Read(string name)
        {
            string path = CSYS.LocalPath(name);
            if (!File.Exists(path))
            {
                throw new CERROR(string.Format("Voxel file \"{0}\" does not exist.", name));
            }
            VoxelFile voxel = new VoxelFile();
            List<double> values = GridFile.ReadHeaderAndValues(path, tokens => voxel.SetHeader(tokens, name));
            if (voxel.NX <= 0 || voxel.NY <= 0 || voxel.NZ <= 0 || values.Count != voxel.NX * voxel.NY * voxel.NZ)
            {
                throw new CERROR(string.Format("Voxel file \"{0}\": expected {1} x {2} x {3} values, found {4}.", name, voxel.NX, voxel.NY, voxel.NZ, values.Count));
            }
            voxel.Values = values.ToArray();
            return voxel;
        }

        private void SetHeader(string[] tokens, string name)
        {
            switch (tokens[0].ToUpperInvariant())
            {
                case "NX": NX = (int)GridFile.ParseNumber(tokens[1]); break;
                case "NY": NY = (int)GridFile.ParseNumber(tokens[1]); break;
                case "NZ": NZ = (int)GridFile.ParseNumber(tokens[1]); break;
                case "X0": X0 = GridFile.ParseNumber(tokens[1]); break;
                case "Y0": Y0 = GridFile.ParseNumber(tokens[1]); break;
                case "Z0": Z0 = GridFile.ParseNumber(tokens[1]); break;
                case "DX": DX = GridFile.ParseNumber(tokens[1]); break;
                case "DY": DY = GridFile.ParseNumber(tokens[1]); break;
                case "DZ": DZ = GridFile.ParseNumber(tokens[1]); break;
                case "THEMATIC": Thematic = GridFile.ParseNumber(tokens[1]) != 0; break;
                case "AZ": Cs.Azimuth = GridFile.ParseNumber(tokens[1]); break;
                case "CS":
                    double azimuth = Cs.Azimuth;
                    Cs = CoordinateSystem.Parse(tokens);
                    Cs.Azimuth = azimuth;
                    break;
                default: throw new CERROR(string.Format("Voxel file \"{0}\": unknown header \"{1}\".", name, tokens[0]));
            }
        }

        public void Write(string name)
        {
            StringBuilder text = new StringBuilder();
            text.AppendFormat(CultureInfo.InvariantCulture, "NX {0}\nNY {1}\nNZ {2}\nX0 {3:R}\nY0 {4:R}\nZ0 {5:R}\nDX {6:R}\nDY {7:R}\nDZ {8:R}\nAZ {9:R}\n",
                NX, NY, NZ, X0, Y0, Z0, DX, DY, DZ, Cs.Azimuth);
            if (Cs.HeaderLine() != null)
            {
                text.Append(Cs.HeaderLine()).Append('\n');
            }
            if (Thematic)
            {
                text.Append("THEMATIC 1\n");
            }
            for (int n = 0; n < Values.Length; n++)
            {
                text.Append(GridFile.FormatNumber(Values[n])).Append((n + 1) % NX == 0 ? '\n' : ' ');
            }
            File.WriteAllText(CSYS.LocalPath(name), text.ToString());
        }
    }
}
