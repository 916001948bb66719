// Stand-in for the host's 2D profile model library: reads the plain-text 2D model file (.gms, see
// README.md) and gives its blocks as rings and its horizons as point lists in map coordinates.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GeoEngine.Core.GXNet;
using Ixritra.Core;

namespace Ixritra.GMSys2D.Core
{
    public enum ModelType
    {
        AllModels
    }

    /// <summary>
    /// A block: a polygon of (distance, elevation) vertices that reaches a strike extent either
    /// side of the profile.
    /// </summary>
    public interface IGMSBlock : IDisposable
    {
        string Name { get; }
    }

    /// <summary>
    /// A horizon: a polyline of (distance, elevation) vertices on the profile.
    /// </summary>
    public interface IGMSHorizon : IDisposable
    {
        string Name { get; }

        /// <summary>
        /// The horizon in map coordinates of <paramref name="cs"/>; the stand-in does not use
        /// <paramref name="profilePoints"/> or <paramref name="options"/>.
        /// </summary>
        IList<Point3D> GetAsPointList(List<Point2D> profilePoints, object options, ICoordinateSystem cs);
    }

    /// <summary>
    /// A 2D profile model.
    /// </summary>
    public interface IGMSModel : IDisposable
    {
        IEnumerable<IGMSBlock> BlockList { get; }

        IEnumerable<IGMSHorizon> HorizonList { get; }

        ICoordinateSystem CoordSys { get; }

        string ModelName { get; }

        /// <summary>Map X, Y, Z of the profile's zero distance.</summary>
        Point3D ProfileOrigin { get; }

        /// <summary>Direction of the profile, degrees clockwise from north.</summary>
        double Azimuth { get; }

        Point3DPolylineList GetPolygonsOfBlock(IGMSBlock block, double yOffset, Volume clip);

        Point3DPolylineList GetPolygonsOfBlock(IGMSBlock block, double yOffset, Volume clip, ICoordinateSystem clipCs, ICoordinateSystem outputCs, ModelType type);
    }

    /// <summary>
    /// A 2D profile model read from its file.
    /// </summary>
    public sealed class GMSModel : IGMSModel
    {
        public enum OpenOption
        {
            ReadOnly
        }

        private readonly List<Block> blocks = new List<Block>();
        private readonly List<Horizon> horizons = new List<Horizon>();
        private ICoordinateSystem coordSys = new GridCoordinateSystem(new CoordinateSystem());

        private GMSModel()
        {
            ProfileOrigin = new Point3D(0.0, 0.0, 0.0);
        }

        public static IGMSModel Open(string file)
        {
            return Open(file, OpenOption.ReadOnly);
        }

        /// <summary>Reads a model file; a missing or malformed file throws.</summary>
        public static IGMSModel Open(string file, OpenOption option)
        {
            string path = CSYS.LocalPath(file);
            if (!File.Exists(path))
            {
                throw new CERROR(string.Format("2D model file \"{0}\" does not exist.", file));
            }
            GMSModel model = new GMSModel { ModelName = file };
            List<Point2D> vertices = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                string[] tokens = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string keyword = char.IsLetter(line[0]) ? tokens[0].ToUpperInvariant() : null;
                if (keyword == null && vertices != null && tokens.Length == 2)
                {
                    vertices.Add(new Point2D(GridFile.ParseNumber(tokens[0]), GridFile.ParseNumber(tokens[1])));
                }
                else if (keyword == "NAME" || keyword == "HORIZON")
                {
                    string name = line.Substring(tokens[0].Length).Trim();
                    if (keyword == "NAME")
                    {
                        model.ModelName = name;
                    }
                    else
                    {
                        model.horizons.Add(new Horizon(model, name));
                        vertices = model.horizons.Last().Vertices;
                    }
                }
                else if (keyword == "BLOCK" && tokens.Length > 1)
                {
                    string name = line.Substring(tokens[0].Length).Trim().Substring(tokens[1].Length).Trim();
                    model.blocks.Add(new Block(name, GridFile.ParseNumber(tokens[1])));
                    vertices = model.blocks.Last().Vertices;
                }
                else if (keyword == "CS")
                {
                    model.coordSys = new GridCoordinateSystem(CoordinateSystem.Parse(tokens));
                }
                else if (keyword == "ORIGIN" && tokens.Length == 4)
                {
                    model.ProfileOrigin = new Point3D(GridFile.ParseNumber(tokens[1]), GridFile.ParseNumber(tokens[2]), GridFile.ParseNumber(tokens[3]));
                }
                else if (keyword == "AZIMUTH" && tokens.Length == 2)
                {
                    model.Azimuth = GridFile.ParseNumber(tokens[1]);
                }
                else
                {
                    throw new CERROR(string.Format("2D model file \"{0}\": cannot read the line \"{1}\".", file, line));
                }
            }
            return model;
        }

        public IEnumerable<IGMSBlock> BlockList
        {
            get { return blocks.Cast<IGMSBlock>(); }
        }

        public IEnumerable<IGMSHorizon> HorizonList
        {
            get { return horizons.Cast<IGMSHorizon>(); }
        }

        public ICoordinateSystem CoordSys
        {
            get { return coordSys; }
        }

        public string ModelName { get; private set; }

        public Point3D ProfileOrigin { get; private set; }

        public double Azimuth { get; private set; }

        /// <summary>
        /// The block's ring at the cross-profile offset, clipped to a box given in model units
        /// about the profile's origin; in map coordinates.
        /// </summary>
        public Point3DPolylineList GetPolygonsOfBlock(IGMSBlock block, double yOffset, Volume clip)
        {
            return GetPolygonsOfBlock(block, yOffset, clip.Shifted(ProfileOrigin.X, ProfileOrigin.Y), null, null, ModelType.AllModels);
        }

        /// <summary>
        /// The block's ring at the cross-profile offset, clipped to the box (given in clipCs, the
        /// model's system when null) and given in outputCs (clipCs when null); no ring when the
        /// offset lies beyond the block's strike extent or the ring lies outside the box.
        /// </summary>
        public Point3DPolylineList GetPolygonsOfBlock(IGMSBlock block, double yOffset, Volume clip, ICoordinateSystem clipCs, ICoordinateSystem outputCs, ModelType type)
        {
            GridCoordinateSystem.CheckConvertible(coordSys, clipCs);
            GridCoordinateSystem.CheckConvertible(clipCs ?? coordSys, outputCs);
            Block b = (Block)block;
            Point3DPolylineList rings = new Point3DPolylineList();
            List<Point3D> ring = Math.Abs(yOffset) <= b.Extent ? clip.Clip(ToMap(b.Vertices, yOffset)) : new List<Point3D>();
            if (ring.Count > 0)
            {
                rings.Add(ring);
            }
            return rings;
        }

        /// <summary>
        /// Map points of profile vertices: origin + distance along the azimuth + offset to the
        /// right of it (azimuth + 90 degrees); Z is the elevation.
        /// </summary>
        private List<Point3D> ToMap(List<Point2D> vertices, double offset)
        {
            double azimuth = Azimuth * Math.PI / 180.0;
            double sin = Math.Sin(azimuth);
            double cos = Math.Cos(azimuth);
            return vertices.Select(v => new Point3D(ProfileOrigin.X + v.X * sin + offset * cos, ProfileOrigin.Y + v.X * cos - offset * sin, v.Y)).ToList();
        }

        public void Dispose()
        {
        }

        private sealed class Block : IGMSBlock
        {
            public readonly List<Point2D> Vertices = new List<Point2D>();
            public readonly double Extent;

            public Block(string name, double extent)
            {
                Name = name;
                Extent = extent;
            }

            public string Name { get; private set; }

            public void Dispose()
            {
            }
        }

        private sealed class Horizon : IGMSHorizon
        {
            public readonly List<Point2D> Vertices = new List<Point2D>();
            private readonly GMSModel model;

            public Horizon(GMSModel model, string name)
            {
                this.model = model;
                Name = name;
            }

            public string Name { get; private set; }

            public IList<Point3D> GetAsPointList(List<Point2D> profilePoints, object options, ICoordinateSystem cs)
            {
                GridCoordinateSystem.CheckConvertible(model.coordSys, cs);
                return model.ToMap(Vertices, 0.0);
            }

            public void Dispose()
            {
            }
        }
    }
}
