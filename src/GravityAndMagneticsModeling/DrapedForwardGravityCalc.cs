using System;
using System.Collections.Generic;


using System.Diagnostics;
using System.Windows.Forms;

using Ixritra.GX.Controls.Helpers;// For TranslateClass
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GravityAndMagneticsModeling.Utility;

using g = GeoEngine.Core.GXNet;
namespace Ixritra.GravityAndMagneticsModeling
{
    /// <summary>
    /// Class encapsulating the methods needed to calculate the forward response of a 3D model.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The model decomposition is done in the DecomposeModel() method.
    /// </para>
    /// </remarks>
    [TranslationAttribute("core", "GX/GMSYS-3D")]
    public class DrapedForwardGravityCalc : G3dCalcsBase
    {
        /// <summary>
        /// Runs the 3D gravity calculation
        /// </summary>
        public void go()
        {
            // local declarations to enable try/finally and make the code clearer
            g.CPG cpgModelResult = null;

            // we need to get a reference in here to the type of model
            // instance and then we can split the model how we need
            List<IResponseAtTarget> models = null;

            try
            {
                // indent the messages so they are written to the trace listener consistently
                // and we undo this in the finally block
                Trace.IndentLevel++;
                Trace.WriteLine(_("Model Calculation Begin..."));

                // A partial calculation is requested only when both LAYER1 and LAYERN parameters
                // exist; it skips the inline filter and all stats, error and map updates, writing
                // only the raw summed grid.
                bool isPartialCalc = IsPartialCalculationRequested();
                g.CSYS.Progress(1);

                models = DecomposeModel();
                // Starts from a zeroed pager so the sum below is just the submodel responses; an
                // empty submodel list leaves an all-zero result grid.
                cpgModelResult = ZeroedModelPager();
                foreach (IResponseAtTarget mdl in models)
                {
                    // Responses add linearly, so the order of the Parker, Pearson and voxel parts
                    // does not change the total.
                    AddRightPagerToLeft(cpgModelResult, mdl.SubModelResponse());
                }
                if (ModelG3D.GetCurrentResponseType() == ModelG3D.ResponseType.Gravity)
                {
                    string gravityInlineFilterFile = ModelG3D.GetGravityInlineFilterFile();
                    if ((!isPartialCalc) && (!String.IsNullOrWhiteSpace(gravityInlineFilterFile)))
                    {
                        // we need to run the gx on a temp input grid and output grid
                        // We don't want the MAGMAP1 gx to refer to the GmmProject grids on disk since they
                        // may well be locked by the the object instances that later try to update their contents.
                        string inputGrid = UtilityMethods.GenerateTempFileName(TranslateClass._n("pre_inline.grd"));
                        // The filter reads a temporary copy, not the project grid, so the project
                        // grid files stay free for the later stats, error grid and anomaly map
                        // updates that rewrite them.
                        GridIO.PagerToGridfile(cpgModelResult, ModelG3D.IndexGridFileName(), inputGrid);
                        // A failed filter run only shows a warning; the output grid is then
                        // whatever magmap1.gx left, and the update steps below still run on it.
                        RunInLineFilter(inputGrid, gravityInlineFilterFile, ModelG3D.GCalcGridFileName());
                        UtilityMethods.DeleteFile(inputGrid);
                    }
                    else
                    {
                        GridIO.PagerToGridfile(cpgModelResult, ModelG3D.IndexGridFileName(), ModelG3D.GCalcGridFileName());
                    }
                }
                else
                {
                    string magneticInlineFilterFile = ModelG3D.GetMagneticInlineFilterFile();
                    if ((!isPartialCalc) && (!String.IsNullOrWhiteSpace(magneticInlineFilterFile)))
                    {
                        // we need to run the gx on a temp input grid and output grid
                        // We don't want the MAGMAP1 gx to refer to the GmmProject grids on disk since they
                        // may well be locked by the the object instances that later try to update their contents.
                        string inputGrid = UtilityMethods.GenerateTempFileName(TranslateClass._n("pre_inline.grd"));
                        GridIO.PagerToGridfile(cpgModelResult, ModelG3D.IndexGridFileName(), inputGrid);
                        RunInLineFilter(inputGrid, magneticInlineFilterFile, ModelG3D.MCalcGridFileName());
                        UtilityMethods.DeleteFile(inputGrid);
                    }
                    else
                    {
                        GridIO.PagerToGridfile(cpgModelResult, ModelG3D.IndexGridFileName(), ModelG3D.MCalcGridFileName());
                    }
                }
                ModelG3D.LogStats(cpgModelResult, _("Calculated Result:"));

                // Set grid stats, update the error grid and the anomaly maps
                if (ModelG3D.GetCurrentResponseType() == ModelG3D.ResponseType.Gravity)
                {
                    if (!isPartialCalc)
                    {
                        ModelG3D.UpdateGCalcGridStats();
                        ModelG3D.UpdateGErrGrid();
                        ModelG3D.UpdateGravAnomalyMaps();
                    }
                }
                else
                {
                    if (!isPartialCalc)
                    {
                        ModelG3D.UpdateMCalcGridStats();
                        ModelG3D.UpdateMErrGrid();
                        ModelG3D.UpdateSuscAnomalyMaps();
                    }
                }

                // update the error db
                if (!isPartialCalc)
                {
                    ModelG3D.UpdateErrDatabase();
                }

                if (g.CSYS.iInteractive() == 1)
                {
                    g.CSYS.SetInfoLine(_("Done"));
                }
            }
            catch (g.CERROR ex)
            {
                // Only GX errors are traced here; they are rethrown unchanged so callers still see
                // the original exception.
                Trace.TraceError(ex.Message);
                throw;
            }
            finally
            {
                // Disposal runs on both success and failure, including when decomposition failed
                // partway and models is still null.
                if (cpgModelResult != null)
                    cpgModelResult.Dispose();
                if (null != models)
                {
                    foreach (IResponseAtTarget irat in models)
                        irat.Dispose();
                }

                Trace.WriteLine(TranslateClass._n("...Model calculation done"));
                // Must match the increment at the top of the try block so the trace indent stays
                // balanced even when an exception escapes.
                Trace.IndentLevel--;
            }
        }
        /// <summary>
        /// Runs the magmap1.gx gx to calculate a (possibly) filtered grid using the model inline filter
        /// </summary>
        /// <param name="inputGrid">specifies the input grid file</param>
        /// <param name="inlineFilter">specifies the filter file</param>
        /// <param name="outputGrid">specifies the output grid file</param>
        private void RunInLineFilter(string inputGrid,string inlineFilter, string outputGrid)
        {
            g.CSYS.SetString(TranslateClass._n("MAGMAP1"),TranslateClass._n("INGRD"),inputGrid);
            g.CSYS.SetString(TranslateClass._n("MAGMAP1"),TranslateClass._n("OUTGRD"),outputGrid);
            g.CSYS.SetString(TranslateClass._n("MAGMAP1"),TranslateClass._n("CONFIL"),inlineFilter);
            // 0 keeps the filtered grid out of the project, since the output is one of the model's
            // own calc grids.
            g.CSYS.SetInt(TranslateClass._n("MAGMAP1"),TranslateClass._n("ADDTOPROJECT"),0);
            // Turns off interactive mode so magmap1.gx runs without prompting, using only the
            // parameters set above; the mode is restored after the run.
            int interactive = g.CSYS.iInteractive();
            g.CSYS.SetInteractive(0);
            int runCode = g.CSYS.iRunGX("magmap1.gx");
            g.CSYS.SetInteractive(interactive);
            if (0 != runCode)
            {
                g.CSYS.DisplayMessage(_("Warning"), _("Inline filtering failed"));
            }
        }

        private bool IsPartialCalculationRequested()
        {
            return g.CSYS.iExistInt(TranslateClass._n("NGA_3CALCF"),TranslateClass._n("LAYER1")) == 1 &&
                    g.CSYS.iExistInt(TranslateClass._n("NGA_3CALCF"),TranslateClass._n("LAYERN")) == 1;
        }

        /// <summary>
        /// Decompose the current 3D model into Parker, Pearson and voxel layer model pieces
        /// </summary>
        /// <returns>a list of the submodels the model is decomposed into</returns>
        public List<IResponseAtTarget> DecomposeModel()
        {
            List<IResponseAtTarget> models = new List<IResponseAtTarget>();

            // Must run before LastParkerLayer and FirstPearsonLayer are read, since they report
            // the split this call sets.
            SetParkerPearsonSplit();
            // A value below 1 means no layer is in the Parker part, so no Parker submodel is
            // added.
            if (LastParkerLayer() >= 1)
            {
                models.Add(new ParkerCalc(LastParkerLayer()));
            }
            // Pearson covers from its first layer to the bottom layer; when the first Pearson
            // layer is past NLayers there is no Pearson part.
            if (FirstPearsonLayer() <= ModelG3D.NLayers())
            {
                models.Add(new PearsonCalc(ModelG3D.GetCurrentResponseType(),
                                          FirstPearsonLayer(), ModelG3D.NLayers()));
            }

            // Add a submodel for each voxel layer below the Parker layers
            for (int layer = FirstPearsonLayer(); layer <= ModelG3D.NLayers(); layer++)
            {
                // Voxel layers get their own submodel each, in addition to the single Pearson
                // submodel over the same layer range.
                if (ModelG3D.IsVoxLayer(layer))
                {
                    VoxLayerCalc mdl = new VoxLayerCalc(ModelG3D.GetCurrentResponseType(), layer);

                    models.Add(mdl);
                }
            }
            return models;
        }

        public int LastLayerInPearsonSubModelWithTopLayer(int topLayer)
        {
            // The top layer must be a non-voxel layer below the Parker part, otherwise this
            // throws.
            ThrowIfNotPearsonLayer(topLayer);
            for (int nLayer = topLayer; nLayer <= ModelG3D.NLayers(); nLayer++)
            {
                if (ModelG3D.IsVoxLayer(nLayer))
                {
                    // The Pearson run ends just above the first voxel layer; for example top 4
                    // with layer 6 a voxel layer gives 5.
                    return nLayer - 1;
                }
            }
            // With no voxel layer at or below the top, the run reaches the bottom layer.
            return ModelG3D.NLayers();
        }

        public void ThrowIfNotPearsonLayer(int layer)
        {
            if (ModelG3D.IsVoxLayer(layer))
            {
                throw new ApplicationException(
                    string.Format(_("Unexpected Voxel density definition for layer {0}, top layer of Pearson type Submodel"),layer));
            }
            // Layers up to and including LastParkerLayer belong to Parker, so a Pearson top there
            // would count them twice.
            if (layer <= LastParkerLayer())
            {
                throw new ApplicationException(
                    string.Format(_("Top layer of Pearson submodel, layer {0} is in the Parker submodel"),layer));
            }
        }

    }
}
