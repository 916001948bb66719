/*
 * For each voxel layer of an open 3D model, blanks the cross-section grid cells that hold that
 * layer's marker value, cuts a section grid from the layer's susceptibility or density voxel, and
 * runs the grid expression tool over the cross-section grid and that section. The work goes
 * through settings written under named groups with CSYS.SetString, then CSYS.iRunGX, which reads
 * them; results are read back with CSYS.GtString. Each helper switches interactive mode off and
 * leaves it off, and only MergeVoxelCrossSections restores the caller's setting at the end. An
 * exception in a helper passes its message to CSYS.Abort.
 */
using System;
using System.Linq;
using GeoEngine.Core.GXNet;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GravityAndMagneticsModeling.CrossSection
{
    /// <summary>
    /// This class holds functions for to be performed on a individual voxel layer.
    /// This class performs all the actual voxel processing.
    /// </summary>
    [Translation("core", "GX/GMSYS-3D")]
    class VoxelCrossSection : TranslateCGXNETCore, IDisposable
    {
        /// <summary>
        /// Wraps the given integer as the native handle passed to the base class.
        /// </summary>
        public VoxelCrossSection(int i) : base(new IntPtr(i))
        {
            ; // pass the actual pointer to CGXNET
        }

        /// <summary>
        /// Does nothing unless IsOpen returns 1. Layers run from 1 to NLayers inclusive, and only
        /// voxel layers are processed. For each one the order is: blank the marker cells, build the
        /// section grid, then merge, so the merge sees the cross-section grid after its marker
        /// cells are dummied.
        /// </summary>
        [CGX("")]
        public void MergeVoxelCrossSections()
        {
            if (ModelG3D.IsOpen() == 1)
            {
                // turn off interactive
                var voxCrossSectionIsInteractive = CSYS.iInteractive();
                // The saved value is restored after the loop, because the helpers set interactive
                // mode to 0 again without restoring it.
                CSYS.SetInteractive(0);

                for (int nLayers = ModelG3D.NLayers(), i = 1; i <= nLayers; i++)
                {
                    if (ModelG3D.IsVoxLayer(i))
                    {
                        // Get the magic number
                        double voxelMagicNumber = GetLayerMagicNumber(i);
                        // For layer 2 the marker is 3000, so cells equal to 3000 in the
                        // cross-section grid become dummies.
                        DummyVoxelLayerValue(voxelMagicNumber);

                        // Now create the grid of the voxel section
                        var voxelSectionGrid = GetVoxelSectionGrid(i);
                        MergeCrossSectionGrids(voxelSectionGrid);

                        // In debugging mode the section grid and the OUTPUT_ITR file are left on
                        // disk.
                        if (!ModelG3D.IsInDebuggingMode())
                        {
                            // Delete the line section grid
                            CSYS.iDeleteGridFile(voxelSectionGrid);

                            var outputItr = string.Empty;
                            // OUTPUT_ITR is read from the same settings group the section tool
                            // used, so this deletes whichever file that run recorded there.
                            CSYS.GtString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("OUTPUT_ITR"), ref outputItr);
                            UtilityMethods.DeleteFile(outputItr);
                        }
                    }
                }
                // Revert interactive to original setting
                CSYS.SetInteractive(voxCrossSectionIsInteractive);
            }
        }

        /// <summary>
        /// Returns the section grid name read back after the run. If an exception is raised,
        /// CSYS.Abort gets its message, and the value returned is whatever voxelSectionGrid held at
        /// that point.
        /// </summary>
        private string GetVoxelSectionGrid(int layer)
        {
            var voxelSectionGrid = string.Empty;
            try
            {
                // turn off interactive
                CSYS.SetInteractive(0);

                var voxelFileName = string.Empty;
                // The voxel source follows the current response type: magnetics uses the
                // susceptibility voxel, and any other type uses the density voxel.
                if (ModelG3D.GetCurrentResponseType() == ModelG3D.ResponseType.Magnetics)
                {
                    voxelFileName = ModelG3D.LayerSusceptibilityVoxelFileName(layer);
                }
                else
                {
                    voxelFileName = ModelG3D.LayerDensityVoxelFileName(layer);
                }

                // create a dummy grid
                CSYS.ITempFileExt(TranslateCGXNETCore._n("grd"), ref voxelSectionGrid);

                // OUTPUT_GRIDS is cleared before the run so that a value left from an earlier
                // layer is not read back as this layer's output.
                CSYS.SetString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("OUTPUT_GRIDS"),
                    TranslateCGXNETCore._n(""));
                CSYS.SetString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("CELLSIZE"), TranslateCGXNETCore._n("*"));
                // Set the interpolation to linear.
                CSYS.SetString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("INTERP"), TranslateCGXNETCore._n("L"));
                CSYS.SetString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("LINES"), TranslateCGXNETCore._n("S"));
                CSYS.SetString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("GRID"), voxelSectionGrid);
                CSYS.SetString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("VOXEL"), voxelFileName);
                CSYS.SetString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("GROUP"), TranslateCGXNETCore._n(" "));
                CSYS.SetString("VOXLINESECTIONGRID", "VIEW", "");
                // The section tool reads the VOXLINESECTIONGRID settings above, so all of them
                // must be written before this call.
                CSYS.iRunGX(TranslateCGXNETCore._n("geogxnet.dll(Ixritra.GX.VoxUtils.VoxelSection;Run)"));
                // now grab the actual grid name, and remove the '|gcz'
                var outString = string.Empty;
                CSYS.GtString(TranslateCGXNETCore._n("VOXLINESECTIONGRID"), TranslateCGXNETCore._n("OUTPUT_GRIDS"), ref outString);

                // there may be more than one grid in this string, so pull off the first one in OUTPUT_GRIDS
                voxelSectionGrid = outString.Split(new char[] { '|' }).FirstOrDefault();
                FileUtil.strStripQualifiers(ref voxelSectionGrid);
            }
            catch (Exception except)
            {
                CSYS.Abort(except.Message);
            }
            return voxelSectionGrid;
        }

        private void SelectProfileLine()
        {
            var gdbName = CrossSectionGDBName();
        }

        /// <summary>
        /// The marker value for a layer is (layer + 1) * 1000, so layer 1 gives 2000 and layer 5
        /// gives 6000.
        /// </summary>
        private double GetLayerMagicNumber(int layer)
        {
            return (layer + 1) * 1000.0;
        }

        /// <summary>
        /// Reads the DB setting of the GMS3CXPLOT group.
        /// </summary>
        private string CrossSectionGDBName()
        {
            var returnGDB = string.Empty;
            CSYS.GtString(TranslateCGXNETCore._n("GMS3CXPLOT"), TranslateCGXNETCore._n("DB"), ref returnGDB);
            return returnGDB;
        }

        /// <summary>
        /// Both expression helpers fetch the grid name here, so they work on whatever grid the
        /// GMS3CXGRID group's GRID setting names at the time of the call.
        /// </summary>
        private string CrossSectionGridName()
        {
            var returnGrid = string.Empty;
            CSYS.GtString(TranslateCGXNETCore._n("GMS3CXGRID"), TranslateCGXNETCore._n("GRID"), ref returnGrid);
            return returnGrid;
        }

        /// <summary>
        /// Writes the result back into the cross-section grid itself, because g0 and g1 are both
        /// bound to it. Each cell equal to valueToDummyOut becomes a dummy, and every other cell
        /// keeps its value.
        /// </summary>
        private void DummyVoxelLayerValue(double valueToDummyOut)
        {
            try
            {
                string crossSectionGrid = CrossSectionGridName();

                // turn off interactive
                CSYS.SetInteractive(0);

                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDINPUTBOX"),
                    String.Format(TranslateCGXNETCore._n("g0=g1=={0}?DUMMY:g1"), valueToDummyOut));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDEXPRESSIONFILE"),
                    TranslateCGXNETCore._n(""));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDID0"), TranslateCGXNETCore._n("g0"));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDVALUE0"), crossSectionGrid);
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDID1"), TranslateCGXNETCore._n("g1"));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDVALUE1"), crossSectionGrid);
                // GRIDNUMSTORED matches the number of GRIDSTOREDID/VALUE pairs set above, which is
                // two here.
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDNUMSTORED"), TranslateCGXNETCore._n("2"));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDTRIGUNITS"),
                    TranslateCGXNETCore._n("Radians"));
                CSYS.iRunGX(TranslateCGXNETCore._n("geogxnet.dll(Ixritra.GX.MathExpressionBuilder.MathExpressionBuilder;RunGrid)"));
            }
            catch (Exception e)
            {
                CSYS.Abort(e.Message);
            }
        }


        /// <summary>
        /// Registers three grids with the expression tool. g0 and g1 both name the cross-section
        /// grid, and g2 is the section grid returned by GetVoxelSectionGrid. The expression box and
        /// the expression file are both set empty.
        /// </summary>
        private void MergeCrossSectionGrids(string voxelCrossSection)
        {
            try
            {
                string crossSectionGrid = CrossSectionGridName();

                // turn off interactive
                CSYS.SetInteractive(0);

                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDINPUTBOX"), TranslateCGXNETCore._n(""));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDEXPRESSIONFILE"),
                    TranslateCGXNETCore._n(""));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDID0"), TranslateCGXNETCore._n("g0"));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDVALUE0"), crossSectionGrid);
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDID1"), TranslateCGXNETCore._n("g1"));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDVALUE1"), crossSectionGrid);
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDID2"), TranslateCGXNETCore._n("g2"));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDSTOREDVALUE2"), voxelCrossSection);
                // Three stored grids, g0 to g2, matching the pairs set above.
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDNUMSTORED"), TranslateCGXNETCore._n("3"));
                CSYS.SetString(TranslateCGXNETCore._n("MATHEXPRESSIONBUILDER"), TranslateCGXNETCore._n("GRIDTRIGUNITS"),
                    TranslateCGXNETCore._n("Radians"));
                CSYS.iRunGX(TranslateCGXNETCore._n("geogxnet.dll(Ixritra.GX.MathExpressionBuilder.MathExpressionBuilder;RunGrid)"));
            }
            catch (Exception e)
            {
                // Handles errors as the other helpers do, passing the exception message to
                // CSYS.Abort.
                CSYS.Abort(e.Message);
            }
        }
    }
}
