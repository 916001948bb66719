// Stand-in for the host's core library geostring file: features, sections and shapes, written as
// a plain-text geostring file (see README.md) when the file is disposed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using GeoEngine.Core.GXNet;

namespace Ixritra.Core
{
    public enum SECTION_ORIENTATION
    {
        ORIENTATION_Oblique
    }

    /// <summary>
    /// A feature: a named kind of shape, drawn as a polygon or a line.
    /// </summary>
    public class GeoStringFeatureProperties
    {
        public Color Colour { get; set; }

        public bool IsSnappingEnabled { get; set; }

        public string DefaultSnappingItem { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public bool IsPolygon { get; set; }
    }

    /// <summary>
    /// The plane A*X + B*Y + C*Z + D = 0 of a section.
    /// </summary>
    public class GeoStringSectionPlane
    {
        public double A { get; set; }

        public double B { get; set; }

        public double C { get; set; }

        public double D { get; set; }
    }

    /// <summary>
    /// A section: a vertical profile through an origin, at an azimuth (degrees from north).
    /// </summary>
    public class GeoStringSectionProperties
    {
        public string Name { get; set; }

        public string ContainerName { get; set; }

        public GeoStringSectionPlane Plane { get; set; }

        public SECTION_ORIENTATION Orientation { get; set; }

        public double Easting { get; set; }

        public double Northing { get; set; }

        public double Elevation { get; set; }

        public double Azimuth { get; set; }

        public double Swing { get; set; }
    }

    /// <summary>
    /// A geostring file being written.
    /// </summary>
    public interface IGeoString : IDisposable
    {
        Guid AddFeature(GeoStringFeatureProperties properties);

        /// <summary>The profile-model property value of a feature (e.g. a density).</summary>
        void SetGmsysFeatureProperties(Guid feature, double value);

        Guid AddSection(GeoStringSectionProperties properties);

        /// <summary>A shape of a feature in a section: its points in map coordinates.</summary>
        void AddShape(Guid feature, Guid section, IList<Point3D> points);
    }

    public static class GeoString
    {
        /// <summary>A new, empty geostring file; it is written when disposed.</summary>
        public static IGeoString CreateNew(string file)
        {
            return new GeoStringFile(file);
        }

        private sealed class Feature
        {
            public Guid Id;
            public GeoStringFeatureProperties Properties;
            public double Value = CSYS.rDUMMY;
        }

        private sealed class Section
        {
            public Guid Id;
            public GeoStringSectionProperties Properties;
            public StringBuilder Shapes = new StringBuilder();
        }

        private sealed class GeoStringFile : IGeoString
        {
            private readonly string file;
            private readonly List<Feature> features = new List<Feature>();
            private readonly List<Section> sections = new List<Section>();

            public GeoStringFile(string file)
            {
                this.file = file;
            }

            public Guid AddFeature(GeoStringFeatureProperties properties)
            {
                features.Add(new Feature { Id = Guid.NewGuid(), Properties = properties });
                return features[features.Count - 1].Id;
            }

            public void SetGmsysFeatureProperties(Guid feature, double value)
            {
                features.First(f => f.Id == feature).Value = value;
            }

            public Guid AddSection(GeoStringSectionProperties properties)
            {
                sections.Add(new Section { Id = Guid.NewGuid(), Properties = properties });
                return sections[sections.Count - 1].Id;
            }

            public void AddShape(Guid feature, Guid section, IList<Point3D> points)
            {
                Section s = sections.First(x => x.Id == section);
                s.Shapes.AppendFormat("SHAPE {0} {1}\n", features.FindIndex(f => f.Id == feature) + 1, sections.IndexOf(s) + 1);
                foreach (Point3D p in points)
                {
                    s.Shapes.AppendFormat("{0} {1} {2}\n", N(p.X), N(p.Y), N(p.Z));
                }
            }

            private static string N(double value)
            {
                return GridFile.FormatNumber(value);
            }

            /// <summary>Writes the features, then each section followed by its shapes.</summary>
            public void Dispose()
            {
                StringBuilder text = new StringBuilder();
                for (int i = 0; i < features.Count; i++)
                {
                    GeoStringFeatureProperties f = features[i].Properties;
                    text.AppendFormat("FEATURE {0}\nNAME={1}\nDESCRIPTION={2}\nPOLYGON={3}\nCOLOUR={4}\nSNAPPING={5}\nVALUE={6}\n",
                        i + 1, f.Name, f.Description, f.IsPolygon ? 1 : 0, f.Colour.Name, f.IsSnappingEnabled ? f.DefaultSnappingItem : string.Empty, N(features[i].Value));
                }
                for (int i = 0; i < sections.Count; i++)
                {
                    GeoStringSectionProperties s = sections[i].Properties;
                    text.AppendFormat("SECTION {0}\nNAME={1}\nCONTAINER={2}\nORIENTATION={3}\nORIGIN={4} {5} {6}\nAZIMUTH={7}\nSWING={8}\nPLANE={9} {10} {11} {12}\n",
                        i + 1, s.Name, s.ContainerName, s.Orientation, N(s.Easting), N(s.Northing), N(s.Elevation), N(s.Azimuth), N(s.Swing),
                        N(s.Plane.A), N(s.Plane.B), N(s.Plane.C), N(s.Plane.D));
                    text.Append(sections[i].Shapes);
                }
                File.WriteAllText(CSYS.LocalPath(file), text.ToString());
            }
        }
    }
}
