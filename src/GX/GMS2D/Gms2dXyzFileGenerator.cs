/*
 * Writes the selected blocks and horizons of a list of GMSys2D models to a plain-text XYZ file.
 * Generate opens a StreamWriter into the writer field, which every Write method uses, so those
 * methods work only while Generate runs. A header with the first model's coordinate system is
 * written once. Each model then adds its requested block polygons and horizon point lists, in that
 * order, as numbered lines followed by tab-separated X, Y, Z rows. Line numbers run on across all
 * models, and all geometry is converted into the first model's coordinate system.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixritra.GX.GMS2D
{
    public class Gms2dXyzFileGenerator : Controls.Helpers.NoTranslateClass, IGms2dBlocksAndHorizonsGenerator
    {

        List<string> modelFileNames;
        List<string> blockNames;
        List<string> horizonNames;
        Core.ICoordinateSystem coordinateSystem;
        System.IO.StreamWriter writer;
        /// <summary>
        /// Counts the lines written so far and supplies the next line number; it is reset at the
        /// start of every extraction.
        /// </summary>
        int nLines;
        int lineVersion;
        Core.Area clipArea;
        /// <summary>
        /// Counts models processed so far. Zero marks the first model, whose coordinate system is
        /// cloned and written as the header.
        /// </summary>
        int nModels;
        Core.ICoordinateSystem coordinateSystemOfClipArea;

        public Gms2dXyzFileGenerator(List<string> modelFileNames, List<string> blockNames, List<string> horizonNames,
            Core.Area clipArea, Core.ICoordinateSystem coordinateSystemOfClipArea)
        {
            this.modelFileNames = modelFileNames;
            this.blockNames = blockNames;
            this.horizonNames = horizonNames;
            this.clipArea = clipArea;
            this.coordinateSystemOfClipArea = coordinateSystemOfClipArea;
        }

        public void Generate(string outputStringFileName)
        {
            // The using disposes the writer, which flushes the file, even if extraction throws. An
            // empty model list leaves the created file empty.
            using (writer = new System.IO.StreamWriter(outputStringFileName))
            {
                ExtractBlocksAndHorizonsFromModels();
            }
        }

        private void ExtractBlocksAndHorizonsFromModels()
        {
            nModels = 0;
            nLines = 0;
            lineVersion = 0;

            try
            {
                foreach (var modelFileName in modelFileNames)
                {
                    using (var gms2dModel = GMSys2D.Core.GMSModel.Open(modelFileName, GMSys2D.Core.GMSModel.OpenOption.ReadOnly))
                    {
                        if (nModels == 0)
                        {
                            // The clone must exist before any geometry is written, since
                            // WriteModelBlocks and WriteModelHorizons convert into it.
                            coordinateSystem = gms2dModel.CoordSys.Clone();
                            WriteCoordinateSystemToFile();
                        }

                        // A null or empty name list skips that kind of geometry for every model.
                        if (blockNames != null && blockNames.Count > 0)
                        {
                            WriteModelBlocks(gms2dModel);
                        }
                    
                        if (horizonNames != null && horizonNames.Count > 0)
                        {
                            WriteModelHorizons(gms2dModel);
                        }

                        nModels++;
                    }
                }
            }
            finally
            {
                // With an empty model list no coordinate system was cloned.
                if (coordinateSystem != null)
                {
                    coordinateSystem.Dispose();
                }
            }
        }

        void WriteCoordinateSystemToFile()
        {
            string ixritraCs      = string.Empty;
            string ixritraDatum   = string.Empty;
            string ixritraProj    = string.Empty;
            string ixritraUnit    = string.Empty;
            string ixritraLocalCs = string.Empty;

            coordinateSystem.GetGXFStrings(ref ixritraCs,
                                           ref ixritraDatum,
                                           ref ixritraProj,
                                           ref ixritraUnit,
                                           ref ixritraLocalCs);

            // Each header line starts with /# and carries one of the strings filled by
            // GetGXFStrings, in the order system, datum, projection, unit, local.
            writer.WriteLine("/#CoordinateSystem={0}", ixritraCs);
            writer.WriteLine("/#Datum={0}", ixritraDatum);
            writer.WriteLine("/#Projection={0}", ixritraProj);
            writer.WriteLine("/#Unit={0}", ixritraUnit);
            writer.WriteLine("/#Local={0}", ixritraLocalCs);
        }

        void WriteModelBlocks(GMSys2D.Core.IGMSModel gms2dModel)
        {
            // Keeps only blocks whose names appear exactly in blockNames.
            var blockList = gms2dModel.BlockList.Where(x => blockNames.Contains(x.Name));
            if (blockList != null && blockList.Count() > 0)
            {
                // Built once per model from the clip area with bounds -900000 and 900000.
                Core.Volume v = new Core.Volume(this.clipArea, -900000, 900000);

                foreach (var blk in blockList)
                {
                    using(blk)
                    {
                        var blockPolygons = gms2dModel.GetPolygonsOfBlock(blk, 0, v, this.coordinateSystemOfClipArea, this.coordinateSystem, GMSys2D.Core.ModelType.AllModels);
                        if (blockPolygons != null && blockPolygons.Count > 0)
                        {
                            foreach (var polygon in blockPolygons)
                            {
                                WriteNewLine(polygon);
                            }
                        }
                    }
                }
            }
        }

        void WriteNewLine(IList<Core.Point3D> points)
        {
            if (points.Count > 0)
            {
                WriteLineInformation();

                WriteXYZPoints(points);

                nLines++;
            }
        }

        void WriteXYZPoints(IList<Core.Point3D> points)
        {
            foreach (var point in points)
            {
                // Invariant culture keeps the decimal point a dot on any locale, so (1.5, 2,
                // -3.25) is written as 1.5, 2 and -3.25 separated by tabs.
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", point.X, point.Y, point.Z));
            }
        }

        void WriteLineInformation()
        {
            writer.WriteLine("Line {0}{1}", nLines, lineVersion > 0 ? string.Format(".{0}", lineVersion) : string.Empty);
        }

        void WriteModelHorizons(GMSys2D.Core.IGMSModel gms2dModel)
        {
            var horizonList = gms2dModel.HorizonList.Where(x => horizonNames.Contains(x.Name));
            if (horizonList != null && horizonList.Count() > 0)
            {
                foreach (var horizon in horizonList)
                {
                    using (horizon)
                    {
                        // Each matching horizon becomes one line of points converted into the
                        // first model's coordinate system, and is disposed after writing.
                        WriteNewLine(horizon.GetAsPointList(new List<Core.Point2D>(), null, this.coordinateSystem));
                    }
                }
            }
        }
    }
}
