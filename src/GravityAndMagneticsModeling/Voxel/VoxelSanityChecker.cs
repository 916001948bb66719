/*
 * Compares a voxel file with the open 3D model and stores the result as five flags, all set to
 * true at the start. The constructor does all the work inside nested using blocks. It opens the
 * voxel and, when the voxel is not thematic, opens the model's index grid, reads the geometry of
 * both, and runs the checks in order. CheckProjection must run first, because it fills
 * voxelProjection, which CheckOrigin and CheckRotation then read.
 */
using System;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GravityAndMagneticsModeling.Utility;

namespace Ixritra.GravityAndMagneticsModeling.Voxel
{
    [Translation("core", "GX/GMSYS-3D")]
    internal class VoxelSanityChecker : TranslateClass
    {
        private CVOX voxel;
        private CIMG grid;

        private double oXv, oYv, oZv; // Voxel coordinates
        private double dXv, dYv, dZv;
        private double oXg, oYg;      // grid coordinates
        private double dXg, dYg;      // grid sizes
        /// <summary>
        /// The grid's rotation, compared against the negated voxel azimuth.
        /// </summary>
        private double dRotation;
        private int nXv, nYv, nZv;    // Voxel sizes
        private int type, arraySize;

        /// <summary>
        /// Filled by CheckProjection and reused by CheckOrigin and CheckRotation. It is valid only
        /// inside the constructor's using block.
        /// </summary>
        private CIPJ voxelProjection;        

        public bool isSameProjection { get; private set; }
        public bool isSameOrigin { get; private set; }
        public bool isSameDimensions { get; private set; }
        public bool isSameRotation { get; private set; }
        public bool hasDummiesInLayer { get; private set; }

        public VoxelSanityChecker(string voxelFilePath, int layer = 1)
        {
            // When a check is skipped, the matching flag stays true; hasDummiesInLayer also starts
            // true. So an early exit shows up to the caller as only the dummies failure.
            this.Clear();

            if (ModelG3D.bIsOpen())
            {
                using (voxelProjection = CIPJ.Create())
                {
                    using (voxel = CVOX.Create(voxelFilePath))
                    {
                        bool voxelIsNotThematic = this.VoxelIsNotThematic(); // sanity check

                        // For a thematic voxel every check is skipped.
                        if (voxelIsNotThematic)
                        {
                            using (grid = CIMG.CreateFile(5, ModelG3D.IndexGridFileName(), 0))
                            {
                                voxel.GetInfo(ref type, ref arraySize, ref nXv, ref nYv, ref nZv);

                                voxel.GetSimpleLocation(ref oXv, ref oYv, ref oZv, ref dXv, ref dYv, ref dZv);

                                //Check for dummy geometry
                                if (dXv == CSYS.rDUMMY || dYv == CSYS.rDUMMY ||
                                    dZv == CSYS.rDUMMY)
                                {
                                    // A dummy cell size ends the checks here, leaving all flags
                                    // true.
                                    return;
                                }

                                grid.GetInfo(ref dXg, ref dYg, ref oXg, ref oYg, ref dRotation);

                                // Order matters: CheckProjection loads voxelProjection before the
                                // other checks use it.
                                this.CheckProjection();
                                this.CheckOrigin();
                                this.CheckDimensions();
                                this.CheckRotation();
                                this.CheckForDummies(voxelFilePath, layer);
                            }
                        }
                    }
                }
            }
        }

        private bool VoxelIsNotThematic()
        {
            return voxel.iIsThematic() == 0;
        }

        private void Clear()
        {
            this.isSameProjection = this.isSameOrigin = this.isSameDimensions = this.isSameRotation = this.hasDummiesInLayer = true;
        }

        private void CheckProjection()
        {
            // Make sure that voxel and grid have the same coordinate systems

            using (CIPJ gridProjection = CIPJ.Create())
            {
                grid.GetIPJ(gridProjection);
                voxel.GetIPJ(voxelProjection);
                // Coordinate systems count as the same only when the call returns exactly 1.
                this.isSameProjection = voxelProjection.iCoordinateSystemsAreTheSame(gridProjection) == 1;
            }
        }

        private void CheckOrigin()
        {
            this.isSameOrigin = true;
            // Converts the voxel origin in place. Only X and Y are then compared, with exact
            // floating-point equality.
            VoxelUtilities.ComputeOriginInRealCoOrdinates(voxelProjection, ref oXv, ref oYv, ref oZv);

            this.isSameOrigin &= oXv == oXg;
            this.isSameOrigin &= oYv == oYg;
        }

        private void CheckDimensions()
        {
            this.isSameDimensions = true;
            // Only horizontal cell sizes and counts are compared; Z has no grid counterpart.
            this.isSameDimensions &= dXv == dXg;
            this.isSameDimensions &= dYv == dYg;
            this.isSameDimensions &= nXv == grid.iNX();
            this.isSameDimensions &= nYv == grid.iNY();
        }

        private void CheckRotation()
        {
            double voxelRotation = VoxelUtilities.GetVoxelAzimuth(voxelProjection);
            // The voxel azimuth is negated, so a voxel azimuth of 30 matches a grid rotation of
            // -30.
            this.isSameRotation = -voxelRotation == dRotation;
        }

        private void CheckForDummies(string inputVoxel, int layer)
        {
            int nLayers = this.GetModelLayersCount();
            // A layer above the model's layer count throws, and the exception leaves the
            // constructor unhandled.
            if (layer > nLayers)
            {
                throw new ArgumentOutOfRangeException(_("layer is out of bound."));
            }

            string tempVoxelFile = string.Empty;
            // Get a file in the temporary directory to work with.
            CSYS.ITempFileExt(_n("ixritra_voxel"), ref tempVoxelFile);

            string lowerBoundaryGrid = ModelG3D.LayerSurfaceFileName(layer);            
            string upperBoundaryGrid = string.Empty;

            // The top layer has no layer above it, so an empty string is passed as the upper grid.
            if ((layer + 1) <= nLayers)
            {
                upperBoundaryGrid = ModelG3D.LayerSurfaceFileName(layer + 1);
            }

            // Clips the voxel between the layer's bottom surface and the next surface into the
            // temporary file.
            ModelG3D.ClipVoxelWithGrids(inputVoxel, tempVoxelFile, lowerBoundaryGrid, upperBoundaryGrid, 0.0);

            using (CVOX clipVoxel = CVOX.Create(tempVoxelFile))
            {
                CST stats = clipVoxel.GetStats();
                // The flag is cleared only when this statistic is zero; otherwise it stays true
                // from Clear.
                if (stats.rGetInfo(2) == 0)
                {
                    this.hasDummiesInLayer = false;
                }
            }

            // Removes the temporary voxel and its companion .xml file.
            CSYS.iDeleteFile(tempVoxelFile);
            CSYS.iDeleteFile(tempVoxelFile + _n(".xml"));
        }

        private int GetModelLayersCount()
        {
            return ModelG3D.NLayers();
        }
        
    }

}
