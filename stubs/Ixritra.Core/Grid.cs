// Stand-in for the host's core library grid and coordinate system: a read-only view of the
// plain-text grid file (see README.md) and the coordinate system of its "CS" line.
using System;
using System.Linq;
using GeoEngine.Core.GXNet;

namespace Ixritra.Core
{
    /// <summary>
    /// A coordinate system: a name and a length unit; unit "deg" is geographic.
    /// </summary>
    public interface ICoordinateSystem : IDisposable
    {
        ICoordinateSystem Clone();

        void GetGXFStrings(ref string cs, ref string datum, ref string projection, ref string unit, ref string local);

        string AbbreviatedUnitName { get; }

        string ProjectionName { get; }

        bool HasCoordinateSystem { get; }

        bool HasProjectedCoordinateSystem { get; }
    }

    /// <summary>
    /// An open grid.
    /// </summary>
    public interface IGrid : IDisposable
    {
        ICoordinateSystem GetCoordinateSystem();

        /// <summary>Degrees counter-clockwise.</summary>
        double Rotation { get; }

        /// <summary>The rectangle holding every node.</summary>
        Area Extents { get; }
    }

    public static class Grid
    {
        /// <summary>Opens a grid file; the path may carry qualifiers. A missing file throws.</summary>
        public static IGrid OpenReadOnly(string path)
        {
            return new OpenGrid(GridFile.Read(path));
        }

        private sealed class OpenGrid : IGrid
        {
            private readonly GridFile grid;

            public OpenGrid(GridFile grid)
            {
                this.grid = grid;
            }

            public ICoordinateSystem GetCoordinateSystem()
            {
                return new GridCoordinateSystem(grid.Cs);
            }

            public double Rotation
            {
                get { return grid.Rotation; }
            }

            public Area Extents
            {
                get
                {
                    // The corner nodes, rotated about the origin node.
                    double angle = grid.Rotation * Math.PI / 180.0;
                    double[] u = { 0.0, (grid.NX - 1) * grid.DX, 0.0, (grid.NX - 1) * grid.DX };
                    double[] v = { 0.0, 0.0, (grid.NY - 1) * grid.DY, (grid.NY - 1) * grid.DY };
                    double[] x = u.Select((a, i) => grid.X0 + a * Math.Cos(angle) - v[i] * Math.Sin(angle)).ToArray();
                    double[] y = u.Select((a, i) => grid.Y0 + a * Math.Sin(angle) + v[i] * Math.Cos(angle)).ToArray();
                    return new Area(x.Min(), y.Min(), x.Max(), y.Max());
                }
            }

            public void Dispose()
            {
            }
        }
    }

    /// <summary>
    /// The coordinate system of a grid or 2D model file.
    /// </summary>
    internal sealed class GridCoordinateSystem : ICoordinateSystem
    {
        private readonly CoordinateSystem cs;

        internal GridCoordinateSystem(CoordinateSystem cs)
        {
            this.cs = cs.Clone();
        }

        public ICoordinateSystem Clone()
        {
            return new GridCoordinateSystem(cs);
        }

        public void GetGXFStrings(ref string name, ref string datum, ref string projection, ref string unit, ref string local)
        {
            name = cs.Name;
            datum = string.Empty;
            projection = cs.Name;
            unit = cs.Unit;
            local = string.Empty;
        }

        public string AbbreviatedUnitName
        {
            get { return cs.Unit; }
        }

        public string ProjectionName
        {
            get { return cs.Name; }
        }

        public bool HasCoordinateSystem
        {
            get { return cs.Name.Length > 0; }
        }

        public bool HasProjectedCoordinateSystem
        {
            get { return HasCoordinateSystem && !cs.IsGeographic; }
        }

        /// <summary>
        /// Coordinates pass unchanged from one system to the other when both are the same or
        /// either is unknown; any other conversion is one the stand-in cannot make, and throws.
        /// </summary>
        internal static void CheckConvertible(ICoordinateSystem from, ICoordinateSystem to)
        {
            GridCoordinateSystem a = from as GridCoordinateSystem;
            GridCoordinateSystem b = to as GridCoordinateSystem;
            if (a != null && b != null && a.HasCoordinateSystem && b.HasCoordinateSystem && !a.cs.SameAs(b.cs))
            {
                throw new CERROR(string.Format("Cannot convert coordinates from \"{0}\" to \"{1}\".", a.cs.HeaderLine(), b.cs.HeaderLine()));
            }
        }

        public void Dispose()
        {
        }
    }
}
