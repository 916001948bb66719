/*
 * Helpers for reading GMSys2D models. They drop Z from point lists, collect the sorted set of
 * block or horizon names found across a list of model files, and find where a model's profile
 * trace crosses a rectangular area. The name collectors open each model read-only and remove
 * repeats within a model through a private name-only equality comparer. They then remove repeats
 * across models with a list check before sorting. The intersection helper turns the model's
 * azimuth and origin into a very long segment and clips it against the area's rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixritra.GX.GMS2D
{
    static public class Gms2dUtilities
    {
        /// <summary>
        /// Copies X and Y of each point in order and drops Z. The assert rejects a null list, while
        /// an empty list gives an empty result.
        /// </summary>
        internal static List<Core.Point2D> GetPoints2dFromPoint3d(IList<Core.Point3D> points3d)
        {
            Core.Assert.ThatReferenceIsValid(points3d);

            List<Core.Point2D> ret = new List<Core.Point2D>();
            foreach (Core.Point3D p in points3d)
            {
                ret.Add(new Core.Point2D(p.X, p.Y));
            }
            return ret;
        }

        /// <summary>
        /// A null or empty model list returns null rather than an empty list, so callers must check
        /// for null. Otherwise the result is a sorted list with no blank names and no repeats.
        /// </summary>
        internal static List<string> GetDistinctBlockNamesFromModels(List<string> gmsysModels)
        {
            if (gmsysModels == null || gmsysModels.Count == 0)
            {
                return null;
            }

            List<string> distinctNames = new List<string>();
            foreach (var model in gmsysModels)
            {
                using (var gms = GMSys2D.Core.GMSModel.Open(model, GMSys2D.Core.GMSModel.OpenOption.ReadOnly))
                {
                    // Distinct with GmsBlockNameComparer keeps the first block of each name within
                    // this model, and the Contains check below removes repeats across models. For
                    // example, blocks A and B in one model and B and C in another yield A, B, C.
                    foreach (var block in gms.BlockList.Distinct(new GmsBlockNameComparer()))
                    {
                        using (block)
                        {
                            // Null, empty and whitespace-only names are skipped, so such blocks
                            // never reach the returned list.
                            if (String.IsNullOrWhiteSpace(block.Name))
                            {
                                continue;
                            }
                            if (!distinctNames.Contains(block.Name))
                            {
                                distinctNames.Add(block.Name);
                            }
                        }
                    }
                }
            }

            // List.Sort on strings uses the default string comparer, which follows the current
            // culture's ordering.
            distinctNames.Sort();
            return distinctNames;
        }

        // Reference: https://msdn.microsoft.com/en-us/library/bb348436.aspx
        private class GmsBlockNameComparer : IEqualityComparer<GMSys2D.Core.IGMSBlock>
        {
            /// <summary>
            /// Two blocks are equal when they are the same object or their names match by ordinal
            /// string equality. A null on only one side is unequal.
            /// </summary>
            public bool Equals(GMSys2D.Core.IGMSBlock b1, GMSys2D.Core.IGMSBlock b2)
            {
                if (System.Object.ReferenceEquals(b1, b2))
                {
                    return true;
                }
                if (System.Object.ReferenceEquals(b1, null) || System.Object.ReferenceEquals(b2, null))
                {
                    return false;
                }

                return b1.Name == b2.Name;
            }

            /// <summary>
            /// Hashes only the name, so blocks that are equal under Equals hash alike. A null block
            /// and a block with a null name both hash to 0.
            /// </summary>
            public int GetHashCode(GMSys2D.Core.IGMSBlock block)
            {
                if (System.Object.ReferenceEquals(block, null))
                {
                    return 0;
                }

                return block.Name == null ? 0 : block.Name.GetHashCode();
            }
        }

        /// <summary>
        /// Same steps as GetDistinctBlockNamesFromModels applied to HorizonList: null or empty
        /// input returns null, blank names are skipped, and the result is sorted.
        /// </summary>
        internal static List<string> GetDistinctHorizonNamesFromModels(List<string> gmsysModels)
        {
            if (gmsysModels == null || gmsysModels.Count == 0)
            {
                return null;
            }

            List<string> distinctNames = new List<string>();
            foreach (var model in gmsysModels)
            {
                using (var gms = GMSys2D.Core.GMSModel.Open(model, GMSys2D.Core.GMSModel.OpenOption.ReadOnly))
                {
                    foreach (var horizon in gms.HorizonList.Distinct(new GmsHorizonNameComparer()))
                    {
                        using (horizon)
                        {
                            if (String.IsNullOrWhiteSpace(horizon.Name))
                            {
                                continue;
                            }
                            if (!distinctNames.Contains(horizon.Name))
                            {
                                distinctNames.Add(horizon.Name);
                            }
                        }
                    }
                }
            }

            distinctNames.Sort();
            return distinctNames;
        }

        // Reference: https://msdn.microsoft.com/en-us/library/bb348436.aspx
        private class GmsHorizonNameComparer : IEqualityComparer<GMSys2D.Core.IGMSHorizon>
        {
            /// <summary>
            /// Mirrors GmsBlockNameComparer for horizons. The same object or equal names match, a
            /// null on one side does not, and hashes come from the name alone with 0 for null.
            /// </summary>
            public bool Equals(GMSys2D.Core.IGMSHorizon h1, GMSys2D.Core.IGMSHorizon h2)
            {
                if (System.Object.ReferenceEquals(h1, h2))
                {
                    return true;
                }
                if (System.Object.ReferenceEquals(h1, null) || System.Object.ReferenceEquals(h2, null))
                {
                    return false;
                }

                return h1.Name == h2.Name;
            }

            public int GetHashCode(GMSys2D.Core.IGMSHorizon horizon)
            {
                if (System.Object.ReferenceEquals(horizon, null))
                {
                    return 0;
                }

                return horizon.Name == null ? 0 : horizon.Name.GetHashCode();
            }
        }

        /// <summary>
        /// Returns the points where the model's profile trace meets areaOfInterest, in the order
        /// ClipLine writes them. Fewer than two coordinates back ends in an exception instead of an
        /// empty list.
        /// </summary>
        public static List<Core.Point2D> ModelIntersectionWithAreaOfInterest(GMSys2D.Core.IGMSModel model, Core.Area areaOfInterest)
        {
            List<Core.Point2D> intersectionPoints = new List<Core.Point2D>();
            double x1, y1, x2, y2;

            // The trace is extended far beyond the area in both directions so that it always
            // crosses the rectangle when it passes through it. The azimuth is in degrees clockwise
            // from north, so the trace runs along (sin, cos), the same length in X and Y.
            double azimuth = model.Azimuth * Math.PI / 180;
            // For a 10 by 4 area the reach is 1e11 × 10 = 1e12 units on each side of the origin.
            double reach = 100000000000 * Math.Max(areaOfInterest.SizeX, areaOfInterest.SizeY);
            // For azimuth 90 degrees, sin is 1 and cos is about 0, so the end points are (X0 -
            // reach, Y0) and (X0 + reach, Y0), an east-west trace.
            x1 = model.ProfileOrigin.X - reach * Math.Sin(azimuth);
            y1 = model.ProfileOrigin.Y - reach * Math.Cos(azimuth);
            x2 = model.ProfileOrigin.X + reach * Math.Sin(azimuth);
            y2 = model.ProfileOrigin.Y + reach * Math.Cos(azimuth);


            List<Core.Point2D> point2ds = new List<Core.Point2D>();
            // The corners run from (MinX, MinY) up to MaxY, across to MaxX and back down, making
            // one loop around the area. For origin (5, 0), azimuth 0 and a 0 to 10 square, the
            // trace is x = 5 and meets the square at (5, 0) and (5, 10).
            point2ds.Add(new Core.Point2D(areaOfInterest.MinX, areaOfInterest.MinY));
            point2ds.Add(new Core.Point2D(areaOfInterest.MinX, areaOfInterest.MaxY));
            point2ds.Add(new Core.Point2D(areaOfInterest.MaxX, areaOfInterest.MaxY));
            point2ds.Add(new Core.Point2D(areaOfInterest.MaxX, areaOfInterest.MinY));

            using (Core.IPolygon polygon = Core.Polygon.Create(point2ds))
            {
                // These two double vectors receive ClipLine's output and are read back below as
                // paired X and Y arrays. The nested usings dispose the vectors and the polygon in
                // reverse order.
                using (Core.IVector xVV = Core.Vector.Create(Core.Data.DataType.DB))
                {
                    using (Core.IVector yVV = Core.Vector.Create(Core.Data.DataType.DB))
                    {
                        bool containsViaCutStart;
                        polygon.ClipLine(new Core.Point2D(x1, y1), new Core.Point2D(x2, y2), xVV, yVV, out containsViaCutStart);

                        var x = xVV.GetDoubleArray();
                        var y = yVV.GetDoubleArray();

                        // The loop runs over x.Length and reads y at the same index, so the two
                        // arrays are paired point by point.
                        if (x.Length >= 2 && y.Length >= 2)
                        {
                            for (int i = 0; i < x.Length; i++)
                            {
                                intersectionPoints.Add(new Core.Point2D(x[i], y[i]));
                            }
                        }
                        else
                        {
                            throw new Exception("Unable to find intersection points.");
                        }
                    }

                }
            }

            return intersectionPoints;
        }
    }
}
