/*
 * Writes selected blocks and horizons from one or more GMSys2D models into a new GeoString file.
 * Generate first registers one feature per requested block name and one per horizon name, keeping
 * name-to-Guid maps in blockMap and horizonMap. Only after that does it walk the models, since
 * every shape is filed under one of those Guids. Each model becomes one oblique section whose
 * plane comes from its azimuth and profile origin, and the block polygons and horizon point lists
 * it holds are added to that section. All geometry is converted into a coordinate system cloned
 * from the first model, which is disposed once every model is done.
 */
using System;
using System.Collections.Generic;
using Ixritra.GMSys2D.Core;

namespace Ixritra.GX.GMS2D
{
    public class Gms2dGeoStringGenerator : IGms2dBlocksAndHorizonsGenerator
    {
        List<string> modelFileNames;
        List<string> blockNames;
        List<string> horizonNames;

        /// <summary>
        /// Filled by the feature steps and read by the shape steps. A map stays null when its name
        /// list is null, which is why each shape step checks the name list before indexing.
        /// </summary>
        Dictionary<string, Guid> blockMap;
        Dictionary<string, Guid> horizonMap;

        Core.Area clipArea;
        Core.ICoordinateSystem coordinateSystemOfClipArea;

        public Gms2dGeoStringGenerator(List<string> modelFileNames, List<string> blockNames, List<string> horizonNames,
            Core.Area clipArea, Core.ICoordinateSystem coordinateSystemOfClipArea)
        {
            this.modelFileNames = modelFileNames;
            this.blockNames = blockNames;
            this.horizonNames = horizonNames;
            this.clipArea = clipArea;
            this.coordinateSystemOfClipArea = coordinateSystemOfClipArea;
        }

        /// <summary>
        /// CreateNew is given the output path directly. The using block disposes the file when both
        /// steps finish or when either one throws.
        /// </summary>
        public void Generate(string outputStringFileName)
        {
            using (var stringFile = Core.GeoString.CreateNew(outputStringFileName))
            {
                CreateFeatures(stringFile);
                AddSectionsFromModels(stringFile);
            }
        }

        void CreateFeatures(Core.IGeoString stringFile)
        {
            CreateFeaturesForBlocks(stringFile);
            CreateFeaturesForHorizons(stringFile);
        }

        void CreateFeaturesForBlocks(Core.IGeoString stringFile)
        {
            if (blockNames == null)
            {
                return;
            }

            // A repeated name in blockNames makes Dictionary.Add throw ArgumentException. A name
            // that is listed but absent from every model still gets a feature, with no shapes.
            blockMap = new Dictionary<string, Guid>();

            foreach (var blockName in blockNames)
            {
                // Block features are flagged IsPolygon true with CornflowerBlue; the horizon
                // features below differ only in Cyan and IsPolygon false.
                var featureProps = new Core.GeoStringFeatureProperties
                {
                    Colour = System.Drawing.Color.CornflowerBlue,
                    IsSnappingEnabled = false,
                    DefaultSnappingItem = string.Empty,
                    Description = string.Empty,
                    Name = blockName,
                    IsPolygon = true
                };

                blockMap.Add(blockName, stringFile.AddFeature(featureProps));
                // Extra feature properties are set on the Guid just returned by AddFeature, with a
                // fixed value that differs from the 117.4 used for horizons.
                stringFile.SetGmsysFeatureProperties(blockMap[blockName], 523.6);
            }
        }

        void CreateFeaturesForHorizons(Core.IGeoString stringFile)
        {
            if (horizonNames == null)
            {
                return;
            }

            // Same rules as blockMap: a repeated name in horizonNames throws on Add, and a null
            // list leaves horizonMap null.
            horizonMap = new Dictionary<string, Guid>();

            foreach (var horizonName in horizonNames)
            {
                var featureProps = new Core.GeoStringFeatureProperties
                {
                    Colour = System.Drawing.Color.Cyan,
                    IsSnappingEnabled = false,
                    DefaultSnappingItem = string.Empty,
                    Description = string.Empty,
                    Name = horizonName,
                    IsPolygon = false
                };

                horizonMap.Add(horizonName, stringFile.AddFeature(featureProps));
                stringFile.SetGmsysFeatureProperties(horizonMap[horizonName], 117.4);
            }
        }

        void AddSectionsFromModels(Core.IGeoString stringFile)
        {
            Core.ICoordinateSystem coordSys = null;
            // The first model's coordinate system is the target for all geometry. An empty
            // modelFileNames makes the index throw ArgumentOutOfRangeException before any model is
            // read. The clone outlives this model, which is closed right after copying.
            using (var gms = GMSys2D.Core.GMSModel.Open(modelFileNames[0], GMSys2D.Core.GMSModel.OpenOption.ReadOnly))
            {
                coordSys = gms.CoordSys.Clone();
            }

            // The finally disposes the clone even when a later model fails to open or convert;
            // sections written before the failure are already in the file.
            try
            {
                foreach (var modelFileName in modelFileNames)
                {
                    AddSectionFromModel(stringFile, coordSys, modelFileName);
                }
            }
            finally
            {
                if (coordSys != null)
                {
                    coordSys.Dispose();
                }
            }
        }

        void AddSectionFromModel(Core.IGeoString stringFile, Core.ICoordinateSystem cs, string modelFileName)
        {
            // Each model is opened read-only and stays open only while its section and shapes are
            // added.
            using (var gms = GMSys2D.Core.GMSModel.Open(modelFileName, GMSys2D.Core.GMSModel.OpenOption.ReadOnly))
            {
                var sectionId = CreateSection(stringFile, gms);

                CreateShapesForBlocks(stringFile, cs, gms, sectionId);

                CreateShapesForHorizons(stringFile, cs, gms, sectionId);
            }
        }

        void CreateShapesForBlocks(Core.IGeoString stringFile, Core.ICoordinateSystem cs, GMSys2D.Core.IGMSModel modelFile, Guid section)
        {
            // A null blockNames means CreateFeaturesForBlocks never built blockMap, so this guard
            // must stay in step with that one.
            if (blockNames == null)
            {
                return;
            }

            // Built once per model from the clip area with bounds -900000 and 900000, and handed
            // to GetPolygonsOfBlock together with coordinateSystemOfClipArea.
            Core.Volume v = new Core.Volume(this.clipArea,-900000,900000);

            foreach (var blk in modelFile.BlockList)
            {
                // Every enumerated block is disposed, including those skipped by continue, because
                // the using wraps the name test.
                using (blk)
                {
                    // Names match exactly and case-sensitively. A block that passes always has a
                    // blockMap entry, since both the test and the map come from blockNames.
                    if (!blockNames.Contains(blk.Name))
                    {
                        continue;
                    }
                    // Block polygons come out in the first model's coordinate system, as the
                    // horizons below do.
                    var blockPolygons = modelFile.GetPolygonsOfBlock(blk, 0, v, this.coordinateSystemOfClipArea, cs, GMSys2D.Core.ModelType.AllModels);
                    if (blockPolygons != null && blockPolygons.Count > 0)
                    {
                        foreach (var polygon in blockPolygons)
                        {
                            // Each polygon becomes its own shape under the block's feature in this
                            // model's section, so a block returned in three pieces adds three
                            // shapes.
                            stringFile.AddShape(blockMap[blk.Name], section, polygon);
                        }
                    }
                }
            }
        }

        void CreateShapesForHorizons(Core.IGeoString stringFile, Core.ICoordinateSystem cs, GMSys2D.Core.IGMSModel modelFile, Guid section)
        {
            if (horizonNames == null)
            {
                return;
            }

            // Horizons follow the block pattern, but each matching horizon adds one shape from its
            // point list converted to cs, with no clip volume applied.
            foreach (var hor in modelFile.HorizonList)
            {
                using (hor)
                {
                    if (!horizonNames.Contains(hor.Name))
                    {
                        continue;
                    }
                    var shape = hor.GetAsPointList(new List<Core.Point2D>(), null, cs);
                    stringFile.AddShape(horizonMap[hor.Name], section, shape);
                }
            }
        }

        static Guid CreateSection(Core.IGeoString stringFile, GMSys2D.Core.IGMSModel modelFile)
        {
            // The section name is the model file name without its extension: a ModelName of
            // models/line7.gms gives line7. The full ModelName is kept as the container name.
            var sectionProps = new Core.GeoStringSectionProperties
            {
                Name = System.IO.Path.GetFileNameWithoutExtension(modelFile.ModelName),
                ContainerName = modelFile.ModelName,
                Plane = GetSectionPlane(modelFile),
                Orientation = Core.SECTION_ORIENTATION.ORIENTATION_Oblique,

                //
                // Origin, same as the center point of profile trace
                //
                Easting = modelFile.ProfileOrigin.X,
                Northing = modelFile.ProfileOrigin.Y,
                Elevation = modelFile.ProfileOrigin.Z,

                // 
                // The direction in which the swing rotation is measured, in degrees from north.
                // Positive direction is East, and negative direction is West.
                // Ranges from -180.0 to +180.0 degrees
                //
                Azimuth = modelFile.Azimuth,

                // The direction of the horizontal normal to true north, which is the direction "up" along the profile view
                // Ranges from -360.0 to +360.0 degrees
                //
                // The normal that extends from the center point of the vertical profile trace.
                // Facing the direction of the azimuth from the center point, "up" is rotating 
                // the azimuth clockwise by 90 degrees. This means that if one is facing the 
                // direction of the azimuth and pointing forward, the direction that is "up"
                // is in the direction of their right hand for a line at cross-sections at
                // distance of 1 (or 90 degree offset). 
                //
                Swing = 0
            };
            return stringFile.AddSection(sectionProps);
        }

        /// <summary>
        /// Builds the vertical plane A·x + B·y + D = 0 through the profile origin. C = 0 keeps it
        /// vertical, and (A, B) is its horizontal normal. For azimuth 0, A = 1 and B = 0, so D =
        /// -X0 and the plane is x = X0, running north-south. For azimuth 90, A ≈ 0 and B = -1, so D
        /// = Y0 and the plane is y = Y0, running east-west.
        /// </summary>
        static Core.GeoStringSectionPlane GetSectionPlane(GMSys2D.Core.IGMSModel modelFile)
        {
            var sectionPlane = new Core.GeoStringSectionPlane
            {
                A = Math.Cos(modelFile.Azimuth * Math.PI / -180),
                B = Math.Sin(modelFile.Azimuth * Math.PI / -180),
                C = 0,
                D = 0
            };

            // D is set after A and B because it depends on them: substituting the origin (X0, Y0)
            // into A·x + B·y + D must give zero.
            sectionPlane.D = -(modelFile.ProfileOrigin.X * sectionPlane.A + modelFile.ProfileOrigin.Y * sectionPlane.B);

            return sectionPlane;
        }
    }
}
