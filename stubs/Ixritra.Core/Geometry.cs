// Stand-in for the geometry part of the host's core library: points, point lists, the clip area
// and box, a polygon that clips a segment, a vector of values and the reference check.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixritra.Core
{
    /// <summary>
    /// A point in a plane: map X and Y, or distance and elevation on a profile.
    /// </summary>
    public class Point2D
    {
        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }
    }

    /// <summary>
    /// A point in map coordinates, Z up.
    /// </summary>
    public class Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }

        /// <summary>X, Y or Z for axis 0, 1 or 2.</summary>
        internal double this[int axis]
        {
            get { return axis == 0 ? X : axis == 1 ? Y : Z; }
        }
    }

    /// <summary>
    /// The rings of a block, each a list of points.
    /// </summary>
    public class Point3DPolylineList : List<List<Point3D>>
    {
    }

    /// <summary>
    /// A rectangle in map coordinates.
    /// </summary>
    public class Area
    {
        public Area(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }

        public double MinX { get; private set; }

        public double MinY { get; private set; }

        public double MaxX { get; private set; }

        public double MaxY { get; private set; }

        public double SizeX
        {
            get { return MaxX - MinX; }
        }

        public double SizeY
        {
            get { return MaxY - MinY; }
        }
    }

    /// <summary>
    /// A box in map coordinates; rings are clipped to it.
    /// </summary>
    public class Volume
    {
        private readonly double[] min;
        private readonly double[] max;

        /// <summary>The area between two elevations; a null area has no X and Y limits.</summary>
        public Volume(Area area, double minZ, double maxZ)
        {
            min = new[] { area != null ? area.MinX : double.NegativeInfinity, area != null ? area.MinY : double.NegativeInfinity, minZ };
            max = new[] { area != null ? area.MaxX : double.PositiveInfinity, area != null ? area.MaxY : double.PositiveInfinity, maxZ };
        }

        public Volume(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            min = new[] { minX, minY, minZ };
            max = new[] { maxX, maxY, maxZ };
        }

        /// <summary>The same box moved by (dx, dy).</summary>
        internal Volume Shifted(double dx, double dy)
        {
            return new Volume(min[0] + dx, min[1] + dy, min[2], max[0] + dx, max[1] + dy, max[2]);
        }

        /// <summary>
        /// The part of a closed ring inside the box (Sutherland-Hodgman against each face); empty
        /// when the ring lies outside.
        /// </summary>
        internal List<Point3D> Clip(List<Point3D> ring)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                ring = ClipToFace(ring, axis, min[axis], 1.0);
                ring = ClipToFace(ring, axis, max[axis], -1.0);
            }
            return ring;
        }

        /// <summary>Keeps the part of the ring where sign * (coordinate - limit) is not negative.</summary>
        private static List<Point3D> ClipToFace(List<Point3D> ring, int axis, double limit, double sign)
        {
            List<Point3D> result = new List<Point3D>();
            for (int i = 0; i < ring.Count; i++)
            {
                Point3D a = ring[(i + ring.Count - 1) % ring.Count];
                Point3D b = ring[i];
                double da = sign * (a[axis] - limit);
                double db = sign * (b[axis] - limit);
                if (da * db < 0.0)
                {
                    double t = da / (da - db);
                    result.Add(new Point3D(a.X + t * (b.X - a.X), a.Y + t * (b.Y - a.Y), a.Z + t * (b.Z - a.Z)));
                }
                if (db >= 0.0)
                {
                    result.Add(b);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// A closed polygon in a plane.
    /// </summary>
    public interface IPolygon : IDisposable
    {
        /// <summary>
        /// The points where the segment a-b lies inside the polygon: a or b where inside and each
        /// crossing of an edge, in order from a; containsViaCutStart tells whether a is inside.
        /// </summary>
        void ClipLine(Point2D a, Point2D b, IVector xOut, IVector yOut, out bool containsViaCutStart);
    }

    public static class Polygon
    {
        public static IPolygon Create(List<Point2D> points)
        {
            return new PolygonShape(points);
        }

        private sealed class PolygonShape : IPolygon
        {
            private readonly List<Point2D> points;

            public PolygonShape(List<Point2D> points)
            {
                this.points = new List<Point2D>(points);
            }

            public void ClipLine(Point2D a, Point2D b, IVector xOut, IVector yOut, out bool containsViaCutStart)
            {
                // Parameters along a-b of the ends inside and of every edge crossing.
                List<double> cuts = new List<double>();
                containsViaCutStart = Contains(a);
                if (containsViaCutStart)
                {
                    cuts.Add(0.0);
                }
                if (Contains(b))
                {
                    cuts.Add(1.0);
                }
                for (int i = 0; i < points.Count; i++)
                {
                    Point2D p = points[i];
                    Point2D q = points[(i + 1) % points.Count];
                    double denominator = (b.X - a.X) * (q.Y - p.Y) - (b.Y - a.Y) * (q.X - p.X);
                    if (denominator == 0.0)
                    {
                        continue;
                    }
                    double t = ((p.X - a.X) * (q.Y - p.Y) - (p.Y - a.Y) * (q.X - p.X)) / denominator;
                    double u = ((p.X - a.X) * (b.Y - a.Y) - (p.Y - a.Y) * (b.X - a.X)) / denominator;
                    if (t >= 0.0 && t <= 1.0 && u >= 0.0 && u <= 1.0)
                    {
                        cuts.Add(t);
                    }
                }
                foreach (double t in cuts.Distinct().OrderBy(t => t))
                {
                    ((ValueVector)xOut).Values.Add(a.X + t * (b.X - a.X));
                    ((ValueVector)yOut).Values.Add(a.Y + t * (b.Y - a.Y));
                }
            }

            /// <summary>Even-odd rule.</summary>
            private bool Contains(Point2D point)
            {
                bool inside = false;
                for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
                {
                    Point2D p = points[i];
                    Point2D q = points[j];
                    if ((p.Y > point.Y) != (q.Y > point.Y) && point.X < (q.X - p.X) * (point.Y - p.Y) / (q.Y - p.Y) + p.X)
                    {
                        inside = !inside;
                    }
                }
                return inside;
            }

            public void Dispose()
            {
            }
        }
    }

    /// <summary>
    /// A growing list of values.
    /// </summary>
    public interface IVector : IDisposable
    {
        double[] GetDoubleArray();
    }

    public static class Vector
    {
        public static IVector Create(Data.DataType type)
        {
            return new ValueVector();
        }
    }

    internal sealed class ValueVector : IVector
    {
        internal readonly List<double> Values = new List<double>();

        public double[] GetDoubleArray()
        {
            return Values.ToArray();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Checks of the caller's arguments.
    /// </summary>
    public static class Assert
    {
        public static void ThatReferenceIsValid(object reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException("reference", "A valid reference is required.");
            }
        }
    }
}

namespace Ixritra.Core.Data
{
    /// <summary>
    /// Element types of a vector: DB is a double.
    /// </summary>
    public enum DataType
    {
        DB
    }
}
