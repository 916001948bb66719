/*
 * Prepares one layer of a voxel model for a gravity or magnetic response calculation and then runs
 * it. The constructor finds the layer's top and bottom surface grids and its voxel, then expands
 * and fills them. It clips the voxel between the surfaces, subtracts the voxel's mean and
 * zero-fills dummies. It then saves the layer's properties and sets the mean as the layer's
 * constant density. A SubModel*ResponseAtTarget call names a temporary result grid and passes it
 * and the prepared voxel to an external gx; the result is then shrunk and loaded as a pager.
 * Dispose restores the saved layer properties and deletes the last prepared voxel.
 */
using System;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using Ixritra.GX.Controls.Helpers;
using GeoEngine.Core.GXNet;
using Ixritra.Desktop.GXNet;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GravityAndMagneticsModeling.Utility;

namespace Ixritra.GravityAndMagneticsModeling
{
    /// <summary>
    /// VoxLayerCalc 
    /// 
    ///  x   voxel to add
    ///  x   surfaces for definition of modeling/layer top
    ///     
    ///  For gravity:
    ///  x   average density.
    ///  x   surface directly under the voxel, if any (needed for solid inclusions)
    /// </summary>
    [Translation("core", "GX/GMSYS-3D")]
    public partial class VoxLayerCalc : G3dCalcsBase, ISubModelGravityResponseAtTarget
    {
        #region Private Fields

        /// <summary>
        /// Path of the surface grid for the previous layer number, which forms this layer's top;
        /// the constructor fills it and ShrinkCalculateResponseGrid later reads its dimensions.
        /// </summary>
        private string topLayer;
        /// <summary>
        /// Mean of the clipped voxel, subtracted from the cell values and then set as the layer's
        /// constant density.
        /// </summary>
        private double averageVoxelDensity = 0.0;
        /// <summary>
        /// Chosen at construction and used by SubModelResponse to pick the gravity or magnetics
        /// path.
        /// </summary>
        private ModelG3D.ResponseType responseType;
        /// <summary>
        /// Snapshot of the layer's density or susceptibility, taken before the constructor
        /// overwrites the constant density; Dispose restores it.
        /// </summary>
        private LayerMemento layerState = null;

        #endregion

        #region Public Properties

        public int TopLayerNumber { get; set; }
        public int BottomLayerNumber { get; set; }
        public string VoxelName { get; set; }
        public double CalculationElevation { get; set; }

        /// <summary>
        /// Where's the stuff?
        /// </summary>
        public string ResultGridFileName { get; set; }

        /// <summary>
        /// Temp voxel path that each preparation step replaces in turn: expanded, then clipped,
        /// then mean removed, then dummies zeroed. Each step deletes the file it replaces, so only
        /// the latest exists, and Dispose deletes that one.
        /// </summary>
        private string preppedVoxelForCalculation
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Does all layer preparation at once, so a constructed object is ready for a response
        /// call; a missing surface, voxel or Z bottom parameter throws ApplicationException
        /// instead.
        /// </summary>
        public VoxLayerCalc(ModelG3D.ResponseType type, int layerNumber)
        {
            responseType = type;

            // The top surface is SURF_{N-1}, so N must be at least 1 for that index to be 0 or
            // more; layer 1 uses SURF_0 as its top.
            if (layerNumber < 1)
            {
                throw new ApplicationException(_("Layer number is less than 1."));
            }

            TopLayerNumber = layerNumber;

            // Top of layer is the surface of the previous layer number.
            CSYS.GtString(_n("NGA_E3GRID"), string.Format(_n("SURF_{0}"), layerNumber - 1), ref topLayer);

            if (string.IsNullOrEmpty(topLayer))
            {
                throw new ApplicationException(string.Format(_("No surface grid has been specified for layer {0}"), layerNumber - 1));
            }

            // Stays empty when SURF_N isn't defined; the clip step then uses the model's Z bottom
            // parameter in place of a bottom surface.
            string bottomLayer = "";

            // Bottom of layer will be wth surface of current number, 
            if (CSYS.iExistString(_n("NGA_E3GRID"), string.Format(_n("SURF_{0}"), layerNumber)) == 1)
            {
                CSYS.GtString(_n("nga_e3grid"), string.Format(_n("SURF_{0}"), layerNumber), ref bottomLayer);
            }

            // Picks the density voxel for gravity and the susceptibility voxel otherwise, based on
            // the response type that ModelG3D reports.
            VoxelName = ModelG3D.GetCurrentResponseType() == ModelG3D.ResponseType.Gravity? 
                            ModelG3D.LayerDensityVoxelFileName(layerNumber): 
                            ModelG3D.LayerSusceptibilityVoxelFileName(layerNumber);
                                                                
            if (VoxelName == null || VoxelName == "")
            {
                throw new ApplicationException(string.Format(_("No density voxel has been specified for layer {0}"), layerNumber));
            }

            if (CSYS.iFileExist(VoxelName) == 0)
            {
                throw new ApplicationException(string.Format(_("Density voxel ({0}) for layer {1} can't be found "), VoxelName, layerNumber));
            }

            // expand and fill it, then window it
            VoxelExpandAndFill allSet = new VoxelExpandAndFill(VoxelName);
            // The expanded, filled voxel is written to a temp file, and every later step works on
            // that temp file rather than on the named voxel.
            allSet.Expand();
            allSet.FillDefault();

            // save it to a temp name
            preppedVoxelForCalculation = UtilityMethods.GenerateTempFileName(string.Format(_("expanded_{0}_{1}"), layerNumber, VoxelName));
            allSet.SaveVoxel(preppedVoxelForCalculation);
            allSet.Dispose();

            // expand and fill the top and bottom grids, save them to a temp file.
            GridExpandAndFill expandAndFill = new GridExpandAndFill();
            string expandedTopName;
            string expandedBottomName = "";

            // Default Z window bounds. The upper one is replaced by the top grid's maximum. The
            // lower one is replaced by the bottom grid's minimum only when a bottom surface
            // exists, so with no bottom the window reaches down to -9e+31.
            double zConvertedMin = -9e+31;
            double zConvertedMax = 1e+32;

            // Top
            using (CPG topPg = GridIO.PagerFromGridfile(topLayer))
            {
                // CopyAndMoveOrigin derives grid info for the expanded pager from the original
                // grid's info, and that info is used to save the expanded grid to a temp file.
                CPG expandedTopPG = expandAndFill.ExpandPager(topPg);
                expandAndFill.FillPager(expandedTopPG);

                using (GSGridInfo topInfo = new GSGridInfo(topLayer))
                {
                    using (GSGridInfo expandedTopInfo = topInfo.CopyAndMoveOrigin(ref expandedTopPG))
                    {
                        // save the expanded, filled, fixed grid
                        expandedTopName = UtilityMethods.GenerateTempFileName(_("expanded_") + Path.GetFileName(topLayer));
                        GridIO.PagerToGridfile(expandedTopPG, expandedTopInfo, expandedTopName);
                    }
                }

                double topConvertedMin = 0.0;

                // Only the maximum is kept: the top grid's highest value becomes the upper Z limit
                // for windowing the voxel.
                expandedTopPG.Range(ref topConvertedMin, ref zConvertedMax);

                if (!string.IsNullOrEmpty(bottomLayer))
                {
                    // Bottom
                    using (CPG bottomPg = GridIO.PagerFromGridfile(bottomLayer))
                    {
                        CPG expandedBottomPG = expandAndFill.ExpandPager(bottomPg);
                        expandAndFill.FillPager(expandedBottomPG);

                        CheckCrossedSurfaces(ref expandedTopPG, ref expandedBottomPG);

                        using (GSGridInfo bottomInfo = new GSGridInfo(bottomLayer))
                        {
                            using (GSGridInfo expandedBottomInfo = bottomInfo.CopyAndMoveOrigin(ref expandedBottomPG))
                            {
                                // save the expanded, filled, fixed grid
                                expandedBottomName = UtilityMethods.GenerateTempFileName(_("expanded_") + Path.GetFileName(bottomLayer));
                                GridIO.PagerToGridfile(expandedBottomPG, expandedBottomInfo, expandedBottomName);
                            }
                        }

                        double bottomConvertedMax = 0.0;

                        // Only the minimum is kept: the bottom grid's lowest value becomes the
                        // lower Z limit. For example, a bottom range of -3000..-800 gives a window
                        // from -3000 up to the top's maximum.
                        expandedBottomPG.Range(ref zConvertedMin, ref bottomConvertedMax);

                        // Both expanded pagers are disposed explicitly because they come from
                        // ExpandPager and aren't in a using block.
                        expandedBottomPG.Dispose();
                    }
                }

                expandedTopPG.Dispose();
            }

            // Window the voxel to the grids
            ClipVoxelToLayer(expandedTopName, expandedBottomName, layerNumber, zConvertedMin, zConvertedMax);

            // Calculate average value for voxel (used to remove mean)
            averageVoxelDensity = CalculateAverageValueForVoxel(preppedVoxelForCalculation);
            // The mean is removed before dummies are zero-filled; in the reverse order the filled
            // zeros would also be shifted by the mean.
            RemoveAverageDensity(averageVoxelDensity); 
            FillVoxelDummiesWithZeros();

            // Ready for calculation!

            SaveLayerPropertiesToRestoreLater(type);
            ModelG3D.SetLayerConstantDensity(TopLayerNumber, averageVoxelDensity);

            // The expanded surface grids are needed only for clipping and are removed once the
            // voxel is prepared.
            UtilityMethods.DeleteFile(expandedTopName);
            UtilityMethods.DeleteFile(expandedBottomName);
        }

        /// <summary>
        /// Saves only the property the response type uses: density for gravity, susceptibility
        /// otherwise.
        /// </summary>
        private void SaveLayerPropertiesToRestoreLater(ModelG3D.ResponseType type)
        {
            layerState = new LayerMemento(TopLayerNumber);

            if (type == ModelG3D.ResponseType.Gravity)
            {
                layerState.SaveStateDensityOnly();
            }
            else
            {
                layerState.SaveStateSusceptibilityOnly();
            }
        }

        #endregion

        /// <summary>
        /// Undoes the constructor's side effects: it restores the saved layer properties and
        /// deletes the last prepared voxel.
        /// </summary>
        public void Dispose()
        {
            layerState.RestoreState();

            UtilityMethods.DeleteFile(preppedVoxelForCalculation);
        }

        /// <summary>
        /// Make sure that the top and bottom surfaces don't cross
        /// </summary>
        /// <param name="topPG"></param>
        /// <param name="botPG"></param>
        private void CheckCrossedSurfaces(ref CPG topPG, ref CPG botPG)
        {
            // The shallowest top value and the deepest bottom value are compared first. Only when
            // they overlap (minTop below maxBottom) can some cell have its top beneath its bottom,
            // so only then does the per-cell formula run. For example, a top of 100..500 and a
            // bottom of 50..120 gives 100 < 120.
            CST topStats = CST.Create();
            topPG.Statistics(topStats);

            CST bottomStats = CST.Create();
            botPG.Statistics(bottomStats);

            const int NGA_CST_ZMIN_EULER_INDEX = 3; // pgx cst index for min (shallowest) z
            const int NGA_CST_ZMAX_EULER_INDEX = 4; // pgx cst index for max (deepest) z
            double minTop = topStats.rGetInfo(NGA_CST_ZMIN_EULER_INDEX);
            double maxBottom = bottomStats.rGetInfo(NGA_CST_ZMAX_EULER_INDEX);

            if (minTop < maxBottom)
            {
                CPGEXP expressionGenerator = CPGEXP.Create();

                if (expressionGenerator != null)
                {
                    expressionGenerator.AddPager(topPG, _n("T"));
                    expressionGenerator.AddPager(botPG, _n("B"));
                    // Per cell: the output is 1 where both surfaces hold data and the top is below
                    // the bottom, otherwise the top's dummy.
                    string FFO_SURF_CHK = _n("if ((T.Data != T.Dummy) && (B.Data != B.Dummy) && (T.Data<B.Data)){ Out = 1.0; } else { Out=T.Dummy; }");
                    expressionGenerator.DoFormula(FFO_SURF_CHK, FFO_SURF_CHK.Length + 1);
                    expressionGenerator.Dispose();
                }
                else
                {
                    // Reached only when the overlap case needs the formula and the expression
                    // object couldn't be created.
                    throw new ApplicationException(_("Unable to create pager expression object."));
                }
            }
        }

        /// <summary>
        /// Probably a good idea to have one place to start a sub model,
        /// rather than having the calculation methods do all individually
        /// </summary>
        /// <returns></returns>
        public CPG SubModelGravityResponseAtTarget()
        {
            CPG resultPG = null;

            try
            {
                // The result file name must be set before the calculation, because
                // InitializeNgaGlayerParameters passes it on as the output grid.
                ResultGridFileName = MakeTempFileNamed(string.Format(_n("VoxCalcResultForLayer_{0}.grd"), TopLayerNumber));

                // Flat draped targets set the reference surface before the calculation; non-flat
                // draped targets are handled after it by continuing the result.
                if (ModelG3D.DrapedGravCalcFlagIsSet() && ModelG3D.GTargetIsFlat())
                {
                    ModelG3D.SetGzRefToFlatTargetSurface();
                }

                CalculateGravityResponse();

                resultPG = ModelG3D.GetPG(ResultGridFileName);

                ModelG3D.LogStats(resultPG, _n("Voxel Layer Result:"));

                // continue to surface or draped target
                if (ModelG3D.DrapedGravCalcFlagIsSet() && !ModelG3D.GTargetIsFlat())
                {
                    ContinueResultToTarget(ref resultPG);
                }

                return resultPG;
            }
            finally
            {
                // Runs on both success and failure: the result grid file is removed once loaded,
                // so the caller receives only the pager.
                if (CSYS.iFileExist(ResultGridFileName) == 1)
                {
                    // The grid's companion xml file goes with it.
                    UtilityMethods.DeleteFile(ResultGridFileName);
                }
            }
        }

        /// <summary>
        /// Picks the continuation for a non-flat draped target: to topography when the target is
        /// topography, otherwise to the draped target surface. In both cases voxelPG is passed on
        /// by reference.
        /// </summary>
        private void ContinueResultToTarget(ref CPG voxelPG)
        {
            if (ModelG3D.GTargetIsTopo())
            {
                Trace.TraceInformation(_n("...Continue Voxel result to topo"));
                ChessBoardContinueGravityFromTopoMinToTopo(ref voxelPG);
            }
            else
            {
                Trace.TraceInformation(_n("...Continue Voxel result to draped target surface"));
                ChessBoardContinueGravityFromTopoMinToTarget(ref voxelPG);
            }
        }

        #region Gravity Calculation

        /// <summary>
        /// Calculate the gravity response for a voxel layer
        /// </summary>
        [CGXAttribute("")]
        public void CalculateGravityResponse()
        {
            Trace.IndentLevel++;
            Trace.TraceInformation(string.Format(_n("=============== VoxLayerCalc (layer {0})===================="), TopLayerNumber));
            Trace.TraceInformation(_n("Temporary Grid File for layer response: ") + Path.GetFileName(ResultGridFileName));

            CalculateVoxelResponse();
            
            Trace.TraceInformation(_n("--- VoxLayerCalc:  Done"));
            Trace.IndentLevel--;
        }

        /// <summary>
        /// Windows the prepared voxel to the Z range, then sets to dummy the cells above the top
        /// surface and the cells below the bottom surface. With no bottom surface, cells below the
        /// model's Z bottom parameter are set to dummy instead. The result replaces the prepared
        /// voxel.
        /// </summary>
        public void ClipVoxelToLayer(string topLayerGridPath, string bottomLayerGridPath, int layerNumber, double minElevation, double maxElevation)
        {
            if (string.IsNullOrEmpty(topLayerGridPath))
            {
                throw new ApplicationException(_("Top layer must be specified."));
            }

            // Dummy marker, passed for the X and Y window bounds and also used to recognise a
            // missing Z bottom parameter.
            const double NGA_DUMMY = -1e+32;

            string winVoxPath = string.Empty;
            CVOX wvDB = null;

            try
            {
                using (CLST claArg = CLST.Create(1024))
                {
                    string winVox = Path.GetFileName(preppedVoxelForCalculation);
                    // Two names: winVoxPath receives the windowed intermediate and is deleted in
                    // finally, while winVox receives the final masked voxel that becomes the
                    // prepared voxel.
                    winVox = UtilityMethods.GenerateTempFileName(string.Format(_("Layer_{0}{1}{2}"), layerNumber, _("_clipped_"), winVox));
                    CSYS.ITempFileName(winVox, ref winVoxPath);

                    wvDB = CVOX.Create(preppedVoxelForCalculation);

                    // window it to min and max elevations
                    wvDB.WindowXYZ(NGA_DUMMY,
                                    NGA_DUMMY,
                                    minElevation,
                                    NGA_DUMMY,
                                    NGA_DUMMY,
                                    maxElevation,
                                    winVoxPath,
                                    1);

                    // clean up as soon as possible to get the handles back
                    wvDB.Dispose();
                    // Nulling it keeps the finally block from disposing it a second time.
                    wvDB = null;

                    // GT, and GB when present, are made available as grid symbols to the voxel
                    // math formulas through the option list.
                    claArg.AddItem(topLayerGridPath, _n("GT"));

                    if (!string.IsNullOrEmpty(bottomLayerGridPath))
                    {
                        // A cell becomes dummy when it lies below the bottom surface or above the
                        // top surface, and each test applies only where that surface has data. For
                        // example, with GT 200 and GB -100, Z 250 and Z -150 become dummy while Z
                        // 50 keeps its value.
                        claArg.AddItem(bottomLayerGridPath, _n("GB"));

                        // and now set anything outside the top and bottom surfaces to dummy
                        CVOX vmDB = CVOX.Math(winVoxPath,             // input voxel name
                                        _n("VM"),                    // input symbol
                                        winVox,                       // voxel to create
                                        _n("VO"),                    // output symbol
                                        _n(" VO = ((GB != DUMMY && Z < GB) || (GT != DUMMY && Z > GT)) ? DUMMY : VM;"),
                                        claArg);                     // option list
                        vmDB.Dispose();
                    }
                    else
                    {
                        double NGA_ZBOTTOM = CSYS.rGetReal(_n("NGA_3MODEL"), _n("ZBOTTOM"));

                        // A dummy Z bottom leaves no lower limit when there is no bottom surface,
                        // so it is treated as an error.
                        if (NGA_ZBOTTOM == NGA_DUMMY)
                        {
                            throw new ApplicationException(_("Parameter specifying Z bottom not found or has dummy value."));
                        }

                        // Invariant culture keeps a dot decimal separator in the formula, e.g. a Z
                        // bottom of -5000.5 gives "Z < -5000.5" whatever the user's locale.
                        string VOX_MATH2 = string.Format(CultureInfo.InvariantCulture, _n(" VO = ((Z < {0}) || (GT != DUMMY && Z > GT)) ? DUMMY : VM;"), new Object[] { NGA_ZBOTTOM });

                        // and now set anything above the top surface or below Z bottom to dummy
                        CVOX vmDB = CVOX.Math(winVoxPath,             // input voxel name
                                        _n("VM"),                    // input symbol
                                        winVox,                       // voxel to create
                                        _n("VO"),                    // output symbol
                                        VOX_MATH2,                   // formula
                                        claArg);                     // option list
                        vmDB.Dispose();
                    }

                    // The input voxel is deleted only after the masked voxel exists; from here on
                    // winVox is the prepared voxel.
                    UtilityMethods.DeleteFile(preppedVoxelForCalculation);
                    preppedVoxelForCalculation = winVox;
                }
            }
            finally
            {
                if (wvDB != null)
                {
                    wvDB.Dispose();
                }

                UtilityMethods.DeleteFile(winVoxPath);
            }
        }

        /// <summary>
        /// Reads the mean from the voxel's statistics; the file is opened only for this and closed
        /// by the using block.
        /// </summary>
        private static double CalculateAverageValueForVoxel(string inputVoxel)
        {
            double avgValue;
            using (CVOX db = CVOX.Create(inputVoxel))
            {
                CST stats = db.GetStats();
                avgValue = stats.rGetInfo(6); // Mean of voxel
                stats.Dispose();
            }

            return avgValue;
        }

        /// <summary>
        /// Rewrites the prepared voxel with each dummy cell set to 0, so cells that clipping made
        /// dummy outside the layer hold 0 instead.
        /// </summary>
        private void FillVoxelDummiesWithZeros()
        {
            using (CLST claArg = CLST.Create(1024))
            {
                string fixedDummyName = UtilityMethods.GenerateTempFileName(string.Format(_n("{0}_DtoZeroFill.ixritra_voxel"), Path.GetFileNameWithoutExtension(preppedVoxelForCalculation)));
                CVOX db = CVOX.Math(preppedVoxelForCalculation,        // input Voxel
                                _n("VI"),                             // input symbol
                                fixedDummyName,                       // new Voxel to create
                                _n("VO"),                             // output symbol
                                _n("VO = (VI==DUMMY)?0:VI;"),         // Remove dummy values.
                                claArg);                              // option list
                db.Dispose();

                UtilityMethods.DeleteFile(preppedVoxelForCalculation);
                preppedVoxelForCalculation = fixedDummyName;
            }
        }

        /// <summary>
        /// Subtracts the mean from the cell values through a voxel formula written with invariant
        /// culture. For example, a mean of 2.67 gives "VO = VI-2.67;" and turns a cell of 2.70 into
        /// 0.03.
        /// </summary>
        private void RemoveAverageDensity(double averageVoxelDensity)
        {
            using (CLST claArg = CLST.Create(1024))
            {
                string fixedDummyName = UtilityMethods.GenerateTempFileName(string.Format(_n("{0}_rd.ixritra_voxel"), Path.GetFileNameWithoutExtension(preppedVoxelForCalculation)));
                CVOX db = CVOX.Math(preppedVoxelForCalculation,        // input Voxel
                (_n("VI")),                             // input symbol
                fixedDummyName,                       // new Voxel to create
                (_n("VO")),                             // output symbol
                string.Format(CultureInfo.InvariantCulture, _n("VO = VI-{0};"), averageVoxelDensity),      // remove mean
                claArg);                              // option list
                db.Dispose();

                UtilityMethods.DeleteFile(preppedVoxelForCalculation);
                preppedVoxelForCalculation = fixedDummyName;
            }
        }

        /// <summary>
        /// Calculate GZ for the passed in voxel
        /// </summary>
        public void CalculateVoxelResponse()
        {
            // Interactive mode is set to 0 for the gx run, and the previous setting is restored
            // right after, before the return code is checked.
            int NGA_YES = 0;
            int previous_setting_for_gui_accessibility = CSYS.iInteractive();
            int ngaGLayerReturnValue = 9999;

            InitializeNgaGlayerParameters();

            // Call ngaglayer.gx in order to do calculation.
            string ngaGlayerGXFileName = string.Empty;

            // The gx path is the directory returned for id 111 joined with the gx file name.
            CSYS.IGetDirectory(111, ref ngaGlayerGXFileName);
            ngaGlayerGXFileName = Path.Combine(ngaGlayerGXFileName, _n("ngaglayer.gx"));

            CSYS.SetInteractive(NGA_YES);
            ngaGLayerReturnValue = CSYS.iRunGX(ngaGlayerGXFileName);
            CSYS.SetInteractive(previous_setting_for_gui_accessibility);

            // Any nonzero return code throws, so the result grid is shrunk only after a successful
            // run.
            if (ngaGLayerReturnValue != 0)
            {
                throw new ApplicationException(_("NgaGlayer.gx failed"));
            }

            ShrinkCalculateResponseGrid(ResultGridFileName);
        }

        /// <summary>
        /// Cuts the result grid back to the top surface grid's original NX by NY size and rewrites
        /// it in place using that grid's info, undoing the expansion the inputs went through.
        /// </summary>
        private void ShrinkCalculateResponseGrid(string gridFile)
        {
            using (GSGridInfo info = new GSGridInfo(topLayer))
            {
                using (CPG pg = GridIO.PagerFromGridfile(gridFile))
                {
                    GridExpandAndFill gef = new GridExpandAndFill();
                    gef.iNXo = info.iNX;
                    gef.iNYo = info.iNY;

                    gef.Shrink(pg);
                    GridIO.PagerToGridfile(pg, info, gridFile);
                }
            }
        }

        /// <summary>
        /// Sets the prepared voxel and result grid paths as parameters for the gx run, plus a
        /// gradient filter flag of 1. It must run after the voxel is prepared and
        /// ResultGridFileName is set.
        /// </summary>
        private void InitializeNgaGlayerParameters()
        {
            CSYS.SetString(_n("NGA_GLAYER"), _n("VOX_FILE_NAME"), preppedVoxelForCalculation);
            CSYS.SetString(_n("NGA_GLAYER"), _n("G_OUT_GRD"), ResultGridFileName);
            CSYS.SetInt(_n("NGA_GMLAYER"), _n("APPLY_GRADIENT_FILTER"), 1);
        }

        private void AttachLogfileToListener()
        {
            if (runLogger.SharingRequestedFor(_n("VOXLAYERCALC")))
            {
                runLogger.Use_NGA_3CALCF_LogFile();
            }
            else
            {
                runLogger.StartNewLogFile(_n("VoxLayerCalc.log"));
            }
        }
        #endregion

        /// <summary>
        /// Dispatches on the response type given to the constructor.
        /// </summary>
        public CPG SubModelResponse()
        {
            if (responseType == ModelG3D.ResponseType.Gravity)
            {
                return SubModelGravityResponseAtTarget();
            }

            return SubModelMagneticsResponseAtTarget();
        }
    }
}
