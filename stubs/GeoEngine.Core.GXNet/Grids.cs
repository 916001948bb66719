// Stand-ins for the SDK's grid classes over the plain-text grid file: CIMG (grid file), CPG
// (grid in memory), CPGU (pager utilities), CST (statistics), CIPJ (coordinate system) and CIMU
// (grid utilities); only what the plug-ins call.
using System;
using System.Collections.Generic;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// An open grid file; changes are written when it is disposed, unless it is read-only.
    /// </summary>
    public class CIMG : IDisposable
    {
        internal GridFile Grid;
        private string file;
        private bool writeable;

        /// <summary>Opens a grid: mode 0 read-only, otherwise read-write.</summary>
        public static CIMG CreateFile(int type, string file, int mode)
        {
            return new CIMG { Grid = GridFile.Read(file), file = file, writeable = mode != 0 };
        }

        /// <summary>A new grid with the geometry of <paramref name="template"/>, all dummies.</summary>
        public static CIMG CreateOutFile(int type, string file, CIMG template)
        {
            return new CIMG { Grid = template.Grid.EmptyCopy(), file = file, writeable = true };
        }

        /// <summary>
        /// A new grid of <paramref name="nx"/> columns by <paramref name="ny"/> rows, all dummies,
        /// origin 0, cell size 1, no coordinate system (set them with SetInfo and SetIPJ).
        /// </summary>
        public static CIMG CreateNewFile(int type, int kx, int nx, int ny, string file)
        {
            GridFile grid = new GridFile { NX = nx, NY = ny, Values = new double[nx * ny] };
            for (int i = 0; i < grid.Values.Length; i++)
            {
                grid.Values[i] = GridFile.Dummy;
            }
            return CreateOutFile(file, grid);
        }

        /// <summary>A new grid file from a grid in memory.</summary>
        internal static CIMG CreateOutFile(string file, GridFile grid)
        {
            return new CIMG { Grid = grid, file = file, writeable = true };
        }

        public int iNX()
        {
            return Grid.NX;
        }

        public int iNY()
        {
            return Grid.NY;
        }

        /// <summary>Copies the grid into a pager of NY rows by NX columns.</summary>
        public void GetPG(CPG pg)
        {
            Array.Copy(Grid.Values, pg.Data, Math.Min(Grid.Values.Length, pg.Data.Length));
        }

        /// <summary>Replaces the grid values with a pager of NY rows by NX columns.</summary>
        public void SetPG(CPG pg)
        {
            Array.Copy(pg.Data, Grid.Values, Math.Min(Grid.Values.Length, pg.Data.Length));
        }

        public void GetIPJ(CIPJ ipj)
        {
            ipj.Cs = Grid.Cs.Clone();
        }

        public void GetInfo(ref double dx, ref double dy, ref double x0, ref double y0, ref double rotation)
        {
            dx = Grid.DX;
            dy = Grid.DY;
            x0 = Grid.X0;
            y0 = Grid.Y0;
            rotation = Grid.Rotation;
        }

        /// <summary>Sets the cell sizes, origin and rotation (degrees counter-clockwise).</summary>
        public void SetInfo(double dx, double dy, double x0, double y0, double rotation)
        {
            Grid.DX = dx;
            Grid.DY = dy;
            Grid.X0 = x0;
            Grid.Y0 = y0;
            Grid.Rotation = rotation;
        }

        public void SetIPJ(CIPJ ipj)
        {
            Grid.Cs = ipj.Cs.Clone();
        }

        public void Dispose()
        {
            if (writeable && Grid != null)
            {
                Grid.Write(file);
            }
            writeable = false;
        }
    }

    /// <summary>
    /// A grid of doubles in memory: rows by columns, dummies where unset.
    /// </summary>
    public class CPG : IDisposable
    {
        internal double[] Data;
        private int rows;
        private int cols;
        private int handle;

        /// <summary>A pager of rows (NY) by columns (NX), all dummies.</summary>
        public static CPG Create(int rows, int cols, int type)
        {
            CPG pg = new CPG { rows = rows, cols = cols, Data = new double[rows * cols] };
            for (int i = 0; i < pg.Data.Length; i++)
            {
                pg.Data[i] = GridFile.Dummy;
            }
            pg.handle = Handles.Register(pg);
            return pg;
        }

        public int Handle
        {
            get { return handle; }
        }

        public int iNRows()
        {
            return rows;
        }

        public int iNCols()
        {
            return cols;
        }

        /// <summary>Element type: 5, double.</summary>
        public int iEType()
        {
            return 5;
        }

        /// <summary>The value at a row and column.</summary>
        public double rGet(int row, int col)
        {
            return this[row, col];
        }

        /// <summary>Sets the value at a row and column.</summary>
        public void SetReal(int row, int col, double value)
        {
            this[row, col] = value;
        }

        /// <summary>
        /// Changes the size in place; values keep their row and column where both sizes have them,
        /// new elements are dummies.
        /// </summary>
        public void ReAllocate(int newRows, int newCols)
        {
            double[] data = new double[newRows * newCols];
            for (int row = 0; row < newRows; row++)
            {
                for (int col = 0; col < newCols; col++)
                {
                    data[row * newCols + col] = row < rows && col < cols ? this[row, col] : GridFile.Dummy;
                }
            }
            Data = data;
            rows = newRows;
            cols = newCols;
        }

        internal double this[int row, int col]
        {
            get { return Data[row * cols + col]; }
            set { Data[row * cols + col] = value; }
        }

        /// <summary>Minimum and maximum of the values that are not dummies.</summary>
        public void Range(ref double min, ref double max)
        {
            CST st = CST.Create();
            st.Add(Data);
            min = st.rGetInfo(3);
            max = st.rGetInfo(4);
        }

        public void Statistics(CST st)
        {
            st.Add(Data);
        }

        public void Dispose()
        {
            Handles.Release(handle);
        }
    }

    /// <summary>
    /// Pager utilities.
    /// </summary>
    public static class CPGU
    {
        public static void AddScalar(CPG pg, double value)
        {
            Apply(pg, v => v + value);
        }

        public static void MultiplyScalar(CPG pg, double value)
        {
            Apply(pg, v => v * value);
        }

        /// <summary>Sets every element, dummies included.</summary>
        public static void FillValue(CPG pg, double value)
        {
            for (int i = 0; i < pg.Data.Length; i++)
            {
                pg.Data[i] = value;
            }
        }

        /// <summary>
        /// Copies <paramref name="source"/> into the first rows and columns of the larger
        /// <paramref name="destination"/>; the rest is dummy.
        /// </summary>
        public static void Expand(CPG source, CPG destination, int option1, int option2, int rows, int cols)
        {
            FillValue(destination, GridFile.Dummy);
            for (int row = 0; row < Math.Min(rows, source.iNRows()); row++)
            {
                for (int col = 0; col < Math.Min(cols, source.iNCols()); col++)
                {
                    destination[row, col] = source[row, col];
                }
            }
        }

        private static void Apply(CPG pg, Func<double, double> f)
        {
            for (int i = 0; i < pg.Data.Length; i++)
            {
                if (!GridFile.IsDummy(pg.Data[i]))
                {
                    pg.Data[i] = f(pg.Data[i]);
                }
            }
        }
    }

    /// <summary>
    /// Statistics of values added to it; dummies are counted apart.
    /// </summary>
    public class CST : IDisposable
    {
        private long items;
        private long dummies;
        private double min = double.MaxValue;
        private double max = double.MinValue;
        private double sum;
        private double sumOfSquares;

        public static CST Create()
        {
            return new CST();
        }

        internal void Add(IEnumerable<double> values)
        {
            foreach (double v in values)
            {
                if (GridFile.IsDummy(v))
                {
                    dummies++;
                    continue;
                }
                items++;
                min = Math.Min(min, v);
                max = Math.Max(max, v);
                sum += v;
                sumOfSquares += v * v;
            }
        }

        /// <summary>
        /// 0 items, 2 dummies, 3 minimum, 4 maximum, 5 range, 6 mean, 11 standard deviation;
        /// dummy when nothing was added.
        /// </summary>
        public double rGetInfo(int what)
        {
            switch (what)
            {
                case 0: return items;
                case 2: return dummies;
            }
            if (items == 0)
            {
                return GridFile.Dummy;
            }
            double mean = sum / items;
            switch (what)
            {
                case 3: return min;
                case 4: return max;
                case 5: return max - min;
                case 6: return mean;
                case 11: return items > 1 ? Math.Sqrt(Math.Max(0.0, (sumOfSquares - items * mean * mean) / (items - 1))) : 0.0;
                default: throw new CERROR(string.Format("CST.rGetInfo: statistic {0} is not kept.", what));
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A coordinate system, filled from a grid or voxel.
    /// </summary>
    public class CIPJ : IDisposable
    {
        internal CoordinateSystem Cs = new CoordinateSystem();

        public static CIPJ Create()
        {
            return new CIPJ();
        }

        /// <summary>Factor of the length unit to metres and the unit's name.</summary>
        public void IGetUnits(ref double toMetres, ref string unit)
        {
            toMetres = Cs.Factor;
            unit = Cs.Unit;
        }

        public int iIsGeographic()
        {
            return Cs.IsGeographic ? 1 : 0;
        }

        public int iCoordinateSystemsAreTheSame(CIPJ other)
        {
            return Cs.SameAs(other.Cs) ? 1 : 0;
        }

        /// <summary>
        /// Orientation of a voxel's own axes: the real coordinates of their origin and the azimuth
        /// of their Y axis (degrees clockwise from north); all 0 for a grid's system.
        /// </summary>
        public void GetOrientation(ref double x0, ref double y0, ref double z0, ref double azimuth)
        {
            x0 = Cs.OriginX;
            y0 = Cs.OriginY;
            z0 = 0.0;
            azimuth = Cs.Azimuth;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Grid utilities.
    /// </summary>
    public static partial class CIMU
    {
        /// <summary>Adds a grid's values to the statistics.</summary>
        public static void GridST(string grid, CST st)
        {
            st.Add(GridFile.Read(grid).Values);
        }

        /// <summary>Statistics of a grid (computed each time: the stand-in stores none).</summary>
        public static void GridStatExt(string grid, int force, ref int items, ref int dummies, ref double min, ref double max, ref double mean, ref double stddev)
        {
            CST st = CST.Create();
            GridST(grid, st);
            items = (int)st.rGetInfo(0);
            dummies = (int)st.rGetInfo(2);
            min = st.rGetInfo(3);
            max = st.rGetInfo(4);
            mean = st.rGetInfo(6);
            stddev = st.rGetInfo(11);
        }

        /// <summary>Header geometry of a grid; type 5 (double), KX 1, base 0, multiplier 1.</summary>
        public static void GridStat(string grid, ref int type, ref int nx, ref int ny, ref double dx, ref double dy, ref int kx, ref double x0, ref double y0, ref double rotation, ref double baseValue, ref double multiplier)
        {
            GridFile g = GridFile.Read(grid);
            type = 5;
            nx = g.NX;
            ny = g.NY;
            dx = g.DX;
            dy = g.DY;
            kx = 1;
            x0 = g.X0;
            y0 = g.Y0;
            rotation = g.Rotation;
            baseValue = 0.0;
            multiplier = 1.0;
        }
    }
}
