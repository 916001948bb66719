/*
 * Computes the gravity of model layers with a Parker Taylor-series calculation (PaperII) and
 * returns it as a grid on the model's index grid. GetRunParameters first copies the run settings
 * from the CSYS settings groups into fields. For each layer, the layer surface is taken relative
 * to its own minimum, expanded to a minimal square, filled, and turned into a topography array and
 * a matching uniform density-contrast array. PaperII computes the gravity, which is shrunk back to
 * the original size and raised by a constant slab term. ParkerGravityAtTopo sums layer 1 with each
 * deeper layer continued to topography, and SubModelGravityResponseAtTarget continues that sum to
 * the target surface when the target is not topography.
 */
using System;
using System.Linq;
using GMS3DTaylor;
using Ixritra.GravityAndMagneticsModeling.Utility;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GX.Controls.Helpers;
using System.Diagnostics;
using GeoEngine.Core.GXNet;
using Ixritra.Desktop.GXNet;
using System.Windows.Forms;

namespace Ixritra.GravityAndMagneticsModeling
{
    /// <summary>
    /// TopLayerNumber and BottomLayerNumber are set by the constructors, but the layer loop in
    /// ParkerGravityAtTopo takes its range from layer 1 and DeepestLayerImpingingTopoRange.
    /// </summary>
    public class ParkerCalc : G3dCalcsBase, ISubModelGravityResponseAtTarget, IResponseAtTarget
    {
		#region---------------------Properties--------------------------------
        public int TopLayerNumber { get; set; }
        public int BottomLayerNumber { get; set; }
        #endregion------------------------------------------------------------

        #region ----------------------Fields-----------------------------------
        /// <summary>
        /// The name fields start as translated placeholder names. They are overwritten by
        /// GetControlValues and GetModelParameters, and ShowRunParameters prints whatever they hold
        /// at the time.
        /// </summary>
        private String ModelName = TranslateClass._n("NoModel");           // modelname
        private String CalcGridFilename = TranslateClass._n("NoCalc");      // outputGridName
        private String MisfitGridFilename = TranslateClass._n("NoErr");     // errorGridName
        private String InlineFilterControlFilename = TranslateClass._n("NoInlineFilter");   // inlineFilterFile
        /// <summary>
        /// Annulus and Accuracy are passed to the PaperII series, PreExpanded equal to 1 marks the
        /// surface as already expanded, and NumberOfTerms is only printed.
        /// </summary>
        private Int32 Annulus;                                              // Annulus
        private Int32 NumberOfTerms;                                        // Number of Taylor series terms
        private Int32 KeepIntermediateGrids;                                // keepIntermediateGrdis
        private Int32 PreExpanded;                                          // PreExpanded
        private Double Accuracy;                                             // Accuracy
        #endregion

        #region ----------------------Constructors-----------------------------
        /// <summary>
        /// The default range covers layer 1 alone.
        /// </summary>
        public ParkerCalc() 
        {
            TopLayerNumber = 1;
            BottomLayerNumber = 1;
        }

        public ParkerCalc(Int32 bottomLayerNumber) 
        {
            TopLayerNumber = 1;
            BottomLayerNumber = bottomLayerNumber;
        }
        #endregion

        /// <summary>
        /// Release any calc grids we know we own
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Gets the run time parameters.
        /// </summary>
        public void GetRunParameters()
        {
            // Both reads must run before a layer calculation; otherwise Annulus, Accuracy and
            // PreExpanded keep their default of 0.
            GetControlValues();
            GetModelParameters();
        }

        /// <summary>
        /// Gets the control file values.
        /// </summary>
        public void GetControlValues()
        {
            // Each value read here replaces the field's default name; an unset setting reads as
            // an empty name.
            CSYS.GtString(TranslateClass._n("NGA_E3GRID"), TranslateClass._n("GCALC"), ref CalcGridFilename);

            CSYS.GtString(TranslateClass._n("NGA_E3GRID"), TranslateClass._n("GERR"), ref MisfitGridFilename);

            CSYS.GtString(TranslateClass._n("NGA_E3GRID"), TranslateClass._n("INLINEFILTER"), ref InlineFilterControlFilename);

            // The values come from three settings groups: NGA_E3GRID for the file names, PARKERTC
            // for the series controls and NGA_3CALCF for the term count.
            Annulus = CSYS.iGetInt(TranslateClass._n("PARKERTC"), TranslateClass._n("ANNULUS"));

            Accuracy = CSYS.rGetReal(TranslateClass._n("PARKERTC"), TranslateClass._n("ACCURACY"));

            NumberOfTerms = CSYS.iGetInt(TranslateClass._n("NGA_3CALCF"), TranslateClass._n("NSUM"));
            
        }


        public void GetModelParameters()
        {
            CSYS.GtString(TranslateClass._n("NGA_3MODEL"), TranslateClass._n("NAME"), ref ModelName);

            // Only a value of exactly 1 switches on the pre-expanded path in
            // CalculateResponseOfLayerOnItsSurface.
            PreExpanded = CSYS.iGetInt(TranslateClass._n("NGA_3MODEL"), TranslateClass._n("PREEXPANDED"));
        }

        /// <summary>
        /// Prints the run time parameters.
        /// </summary>
        public void ShowRunParameters() 
        {
            String sTemp = null;

            // sTemp starts as null, which string.Format writes as an empty string, so the first
            // pass yields just the first label line. Each later line appends one label and its
            // value, and the last line adds no trailing newline.
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("Model file name:                  {0}\n"), ModelName));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("Calculated Grid File Name:        {0}\n"), CalcGridFilename));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("Misfit grid file name:            {0}\n"), MisfitGridFilename));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("Inline filter controle file name: {0}\n"), InlineFilterControlFilename));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("Annulus size:                     {0}\n"), Annulus));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("Number of taylor terms:           {0}\n"), NumberOfTerms));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("Accuracy:                         {0}\n"), Accuracy));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("KeepIntermediateGrids:            {0}\n"), KeepIntermediateGrids));
            sTemp = string.Format(TranslateClass._n("{0}{1}"), sTemp, string.Format(_("GridsArePreExpanded:              {0}"), PreExpanded));

            // In interactive mode the text is shown in a dialog; otherwise it goes to the trace
            // output.
            if (CSYS.iInteractive() == 1)
                MessageBox.Show(sTemp, _("DEBUG"));
            else
                Trace.WriteLine(sTemp);

        }

        /// <summary>
        /// This is a shortcut for layer 1; the result is on the layer's own surface, with no
        /// continuation.
        /// </summary>
        public CPG CalculateResponseOfLayer1() // Normal Parker Calculation - Taylor for Layer 1.
        {
            Int32 iLayer = 1;
            return CalculateResponseOfLayerOnItsSurface(iLayer);
        }

        /// <summary>
        /// Computes the Parker pager of a layer at its relative surface
        /// or an inteface bounding the layer.
        /// </summary>
        /// <param name="iLayer"></param>
        /// <returns></returns>
        public CPG CalculateResponseOfLayerOnItsSurface(Int32 iLayer)
        {
            double[,] LayerSurfaceAr = null;
            CPG layerSurface = null;
            CPG layerResponseSquare = null;
            GSGridInfo geoRefContaining = null;   // Big model grid and GX stuf
            GSGridInfo geoRefInSquare = null;   // Square empty container for model and results
            CST rangeStats = null;

            try
            {
                Trace.IndentLevel++;
                #region Debug Messages
                Trace.WriteLine(String.Format(TranslateClass._n("---Parker layer {0} begin..."), iLayer));
                #endregion
                // The containing georeference comes from the model index grid. Its unit factor
                // scales the cell size DX and the model bottom below, and it is also passed to the
                // surface extraction.
                geoRefContaining = new GSGridInfo(ModelG3D.IndexGridFileName());
                double xy_Units = CSYS.rDUMMY;
                string unitsString = string.Empty;
                geoRefContaining.oIPJ.IGetUnits(ref xy_Units, ref unitsString);

                rangeStats = CST.Create();
                // rangeStats is filled by the surface extraction and read again for the slab term,
                // so it must stay alive until then.
                layerSurface = ModelG3D.GetLayerSurfaceRelativeToItsMinimumInMeters(iLayer, xy_Units, ref rangeStats);

                GridExpandAndFill expandAndFillLayerTopo = new GridExpandAndFill();
                // The pager is expanded in place, so from here on layerSurface holds the square
                // grid that is checked, filled and converted below.
                expandAndFillLayerTopo.ExpandPagerMinimalSquare(layerSurface);
                // Reading the dimensions of the expanded pager turns an OutOfMemoryException into
                // an ApplicationException with a readable message.
                ThrowOnInsufficientMemoryForArray(layerSurface);

                expandAndFillLayerTopo.FillPager(layerSurface);

                // The square georeference is derived from the containing one, and both are later
                // handed to PaperII.
                geoRefInSquare = geoRefContaining.CopyAndMoveOrigin(ref layerSurface);

                // The expanded, filled topography is written out as topoSquare.grd.
                GridIO.PagerToGridfile(layerSurface, geoRefInSquare, TranslateClass._n("topoSquare.grd"));

                double[,] squareLayerTopo = null;
                double[,] squareDensity = null;

                try
                {
                    squareLayerTopo = PaperII.daaCPGToArray(layerSurface);
                    // The density array is sized from the first dimension of the topography array,
                    // which matches the square grid. Every cell holds the layer's density
                    // contrast, so the contrast does not vary inside a layer.
                    squareDensity = MakeSquareDeltaDensityArrayForLayer(squareLayerTopo.GetLength(0), iLayer);
                }
                catch (OutOfMemoryException MEM_ex)
                {
                    // A memory failure while building either array is rethrown as an
                    // ApplicationException that keeps the original as its inner exception.
                    throw new ApplicationException(string.Format(_("{0}insuficient memory for layer surface array in draped calculation."), " - "), MEM_ex);
                }
                ModelG3D.LogArrayRange(ref squareLayerTopo, _("Layer Surface "));
                ModelG3D.LogArrayRange(ref squareDensity, _("Density distribution "));
                
                PaperII parkerSeries = new PaperII();

                String gridName = ModelG3D.IndexGridFileName();

                parkerSeries.geoRef = geoRefContaining;
                parkerSeries.geoRefSquare = geoRefInSquare;

                /// The Taylor series parameters
                parkerSeries.iAnnularSize = Annulus;
                parkerSeries.dAccuracy    = Accuracy;

                // For example, a DX of 50 with a unit factor of 1 gives a cell size of 50.
                parkerSeries.dCellSize =
                    geoRefContaining.DX * xy_Units;

                // Any other PreExpanded value leaves preExpanded at whatever PaperII sets by
                // default.
                if ( 1 == PreExpanded )
                    parkerSeries.SurfaceExpFill.preExpanded = true;

                double[,] squareGravity = parkerSeries.daaCalculateGravity(ref squareLayerTopo, ref squareDensity);
                ModelG3D.LogArrayRange(ref squareGravity, _("Layer Gravity "));

                // The gravity array goes back into a pager and is then shrunk by the same
                // GridExpandAndFill instance that expanded the surface, so it returns to the
                // layer's original dimensions.
                layerResponseSquare = PaperII.oPGArrayToCPG(ref squareGravity);
                expandAndFillLayerTopo.Shrink(layerResponseSquare);   //'--Always shrink what you made fat
                
                
                // Add slab contribution for top pl
	            double dSlabFactor = PhysCons.G * 2 * Math.PI * 
                    (		rangeStats.rGetInfo( 3 ) - 
                        ModelG3D.ZBottom()*xy_Units)  * 
                        ModelG3D.LayerDeltaDensity( iLayer );
	            // The slab constant is 2πG times (stat 3 of rangeStats minus ZBottom times the
	            // unit factor) times the layer's density contrast, and it is added to every cell.
	            // For example, a difference of 1000 and a contrast of 0.1 add 2πG·100.
	            CPGU.AddScalar( layerResponseSquare, dSlabFactor);

	            #region Debug Message
                ModelG3D.LogDouble(dSlabFactor, _("Slab gravity value: "));
                ModelG3D.LogStats(layerResponseSquare, _("Total layer response"));
                #endregion

                return layerResponseSquare;
            }
            catch (GeoEngine.Core.GXNet.CERROR ex)
            {
                // CERROR exceptions are logged to the trace before they are rethrown; other
                // exception types pass through without logging.
                Trace.WriteLine(ex.Message);
                throw ex;
            }
            finally
            {
                // Only the intermediate objects are disposed here; layerResponseSquare is
                // returned, and the caller owns it.
                if (layerSurface != null ) { layerSurface.Dispose(); layerSurface = null; }
                if (geoRefContaining != null) { geoRefContaining.Dispose(); geoRefContaining = null; }
                if (geoRefInSquare != null) { geoRefInSquare.Dispose(); geoRefInSquare = null; }
                if (rangeStats != null) { rangeStats.Dispose(); rangeStats = null; }
                #region Debug Messages
                Trace.WriteLine( String.Format( TranslateClass._n( "...Parker layer {0} done" ), iLayer ) );
                #endregion
                // This undoes the indent added at entry, on both the success and the error path.
                Trace.IndentLevel--;
            }
            
        }

        #region ---- Calculate expanded layer response at topography -----
        public CPG ParkerGravityAtTopo()
        {
            // The run parameters are read again on every call, so changes to the settings between
            // runs take effect.
            this.GetRunParameters();
            
            #region Debug Messages
            Trace.WriteLine( TranslateClass._n( "---- ParkerSubmodelGravityResponseAtTopo() " ) );
            
            #endregion
		    Int32 iLayer = 0;
            CPG layerResponse1 = null;
            CPG layerResponseI = null;

		    try 
		    {
                Trace.IndentLevel++;
            #region Debug Messages
                Trace.WriteLine( TranslateClass._n( "Parker Calculations Begin..." ) );
            #endregion
                CSYS.ProgName( _( "Parker Layer 1..." ), 1 );
                // The layer 1 response serves as the accumulator that each deeper layer is added
                // to, and it is returned to the caller.
                layerResponse1 = CalculateResponseOfLayerOnItsSurface( 1 );

                // Each raw layer response is also written to a LayerResponseN.grd file before any
                // continuation.
                GridIO.PagerToGridfile( layerResponse1, ModelG3D.IndexGridFileName(), TranslateClass._n( "LayerResponse1.grd" ) );

                // If DeepestLayerImpingingTopoRange returns less than 2, the loop body never runs
                // and only layer 1 is returned.
                for ( iLayer = 2; iLayer <= G3dCalcsBase.DeepestLayerImpingingTopoRange(); iLayer++ )
	               {
                    CSYS.ProgName( string.Format( _( "Parker Layer {0}..." ), iLayer ), 1 );
                    layerResponseI = CalculateResponseOfLayerOnItsSurface( iLayer );

                    GridIO.PagerToGridfile( layerResponseI, ModelG3D.IndexGridFileName(), string.Format( TranslateClass._n( "LayerResponse{0}.grd" ), iLayer ) );
                    
	                // Each deeper layer is computed on its own surface, so it is continued to
	                // topography before it is added to layer 1.
	                ChessBoardContinueGravityLayerToTopo( ref layerResponseI, iLayer );

                    // The sum is accumulated in layerResponse1 in place, and the layer pager is
                    // disposed and nulled straight away, so the finally block only sees one left
                    // by an exception.
                    AddRightPagerToLeft( layerResponse1, layerResponseI );
                    layerResponseI.Dispose(); layerResponseI = null;
                }   // for iLayer = 2 to G3dCalcsBase.DeepestLayerImpingingTopoRange()

                ModelG3D.LogStats(layerResponse1, TranslateClass._n("ParkerAtTopo:"));
                return layerResponse1;

            }   // Try
            catch (ApplicationException ex)
            {
                // Only ApplicationException is logged here before it is rethrown.
                System.Diagnostics.Trace.WriteLine(ex.Message);
                throw ex;
            }
		    finally
		    {
			    // Each layer's pager is disposed once it is added; this releases one left by an
			    // error.
			    if (layerResponseI != null ) { layerResponseI.Dispose(); layerResponseI = null; }
                #region Debug Messages
                Trace.WriteLine( TranslateClass._n( "...Parker calculations done" ) );
		        #endregion
                // This undoes the indent added at the start of the try block.
                Trace.IndentLevel--;
            }

        }
        #endregion

        #region -----  Execute calculation, continue to target if necessary----
        /// <summary>
        /// Method to compute a full submodel for Parkers layers
        /// and place it on the model target surface.
        /// </summary>
        /// <returns>response of Parker layer(s)
        /// at modeling target surface</returns>
        public CPG SubModelGravityResponseAtTarget()
        {
            // The response at topography is computed first.
            CPG resultPG = null;
            resultPG = ParkerGravityAtTopo();            
            // The response is continued only when the target is not topography, and the
            // continuation replaces resultPG through the ref parameter.
            if (!ModelG3D.GTargetIsTopo())
            {
                #region Debug Message
                Trace.WriteLine( _( "...Continue Parker result to draped target surface" ) );
                #endregion
                ChessBoardContinueGravityFromTopoToTarget( ref resultPG );
            }

            return resultPG;
        }
        #endregion

        #region   ---------- ISubModelGravityResponseAtTarget methods  -----

        /// <summary>
        /// The interface entry point gives the same result as SubModelGravityResponseAtTarget.
        /// </summary>
        public CPG SubModelResponse()
        {
            return SubModelGravityResponseAtTarget();
        }
        #endregion

        #region	------- Miscellaneous layer arrays creation functions ------
        /// <summary>
        /// The square side is the larger of the column and row counts; for example, a 300-column,
        /// 200-row pager expands to 300 by 300.
        /// </summary>
        public static Double[,] daaSquareArrayFromPG(CPG oPG)
        {
            /// Expand the pager oPG to a square
            /// and return the resulting square array.
            /// 
            Int32 iSize;
            Int32 iCols = oPG.iNCols();
            Int32 iRows = oPG.iNRows();
            Double[,] daaArray = null;

            iSize = iCols > iRows ? iCols : iRows;

            CPG oSquarePG = null;

            oSquarePG = CPG.Create(iSize, iSize, 5);
            CPGU.Expand(oPG, oSquarePG, 0, 1, iSize, iSize);
            daaArray = PaperII.daaCPGToArray(oSquarePG);
            // Only the temporary square pager is disposed here; oPG stays with the caller.
            oSquarePG.Dispose();

            return daaArray;
        }
        #endregion	// Square array from pager

        /// <summary>
        /// The returned square pager is new, and the caller must dispose it.
        /// </summary>
        public static CPG SquarePGFromPG(CPG oPG)
        {
            /// Expand the pager oPG to a square
            /// and return the resulting square pager.
            /// 
            Int32 iSize;
            Int32 iCols = oPG.iNCols();
            Int32 iRows = oPG.iNRows();


            iSize = iCols > iRows ? iCols : iRows;

            CPG oSquarePG = CPG.Create(iSize, iSize, 5);
            CPGU.Expand(oPG, oSquarePG, 0, 1, iSize, iSize);

            return oSquarePG;
        }

        /// <summary>
        /// Unlike the other overload, this one lets the given GridExpandAndFill do the expansion
        /// and also fills the margin before the values are copied into the array.
        /// </summary>
        public static Double[,] daaSquareArrayFromPG(CPG oPG, GridExpandAndFill gmsExpFill)
        {
            /// Expand the pager oPG to a square, fill all holes in the margin buffer
            /// and return the resulting filled square array.
            /// 
            CPG oSquarePG = gmsExpFill.ExpandPager(oPG);

            gmsExpFill.FillPager(oSquarePG);
            double[,] daaArray = PaperII.daaCPGToArray(oSquarePG);
            // The expanded pager is disposed once its values are in the array.
            oSquarePG.Dispose();

            return daaArray;
        }
	///-----------------------------------------------------------
	#region Utility functions
        /// <summary>
        /// Creates an array of specified size with specified layer density
        /// </summary>
        /// <param name="iSize">size of array</param>
        /// <param name="iLayer">number of the layer</param>
        /// <returns></returns>
        public static Double[,] MakeSquareDensityArrayForLayer(Int32 iSize, Int32 iLayer)
        {
	        // Every cell gets the layer's absolute density; an iSize of 0 gives an empty array.
	        Double dDensity = ModelG3D.LayerDensity( iLayer );
	        Double [,] daaDensArray = new Double[ iSize, iSize ];

	        for ( Int32 iRow = 0; iRow < iSize; iRow++ )
		        for ( Int32 iCol = 0; iCol < iSize; iCol++ )
			        daaDensArray[ iRow, iCol ] = dDensity;

            return daaDensArray;
        
        }	// Make array of a layer density

        /// <summary>
        /// Creates an array of specified size with specified layer density contrast
        /// </summary>
        /// <param name="iSize">size of array</param>
        /// <param name="iLayer">number of the layer</param>
        /// <returns></returns>
        public static Double[,] MakeSquareDeltaDensityArrayForLayer(Int32 iSize, Int32 iLayer)
        {
	        // This version fills the array with the layer's density contrast, which is the one the
	        // Parker calculation uses.
	        Double dDensity = ModelG3D.LayerDeltaDensity( iLayer );
            Double[,] daaDensArray = new Double[iSize, iSize]; ;

            for (Int32 iRow = 0; iRow < iSize; iRow++)
                for (Int32 iCol = 0; iCol < iSize; iCol++)
                    daaDensArray[iRow, iCol] = dDensity;

	        return daaDensArray;
        
        }	// Make array of a layer DeltaDensity

        /// <summary>
        /// Throws if the pager dimensions cannot be read for lack of memory.
        /// </summary>
        /// <param name="PG">pager to check</param>
        private void ThrowOnInsufficientMemoryForArray(CPG PG)
        {
            // The two values read here are discarded; the reads exist only to trigger any
            // OutOfMemoryException.
            try
            {
                PG.iNRows();
                PG.iNCols();
            }
            catch (OutOfMemoryException MEM_ex)
            {
                throw new ApplicationException(string.Format(_("{0}insufficient memory for expanded surface arrays in Draped Calculation"), " - "), MEM_ex);
            }
        }
        #endregion	// misc functions
    }
}
