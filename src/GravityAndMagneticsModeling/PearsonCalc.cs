/*
 * Computes the Pearson-method gravity or magnetic response for a range of model layers. It writes
 * the layer range and the response mode into the NGA_3CALCF settings, runs gms3mcalcf.gx, and
 * reads the grid that the run wrote back through ModelG3D. When the first Pearson layer lies
 * beyond the last model layer, the result is a grid filled with zeros instead. For draped gravity,
 * the model GzRef is moved to the flat target or the topography minimum for the run and restored
 * afterwards. The result is then continued to the target with the chess-board routines unless the
 * target is flat.
 */
using System;
using Ixritra.GX.Controls.Helpers;
using System.Diagnostics;
using GeoEngine.Core.GXNet;
using Ixritra.Desktop.GXNet;
using System.IO;
using Ixritra.GravityAndMagneticsModeling.Model;

namespace Ixritra.GravityAndMagneticsModeling
{
    /// <summary>
    /// SubModelResponse chooses gravity or magnetics from responseType, which only the
    /// three-argument constructor sets.
    /// </summary>
    [Translation( "core", "GX/GMSYS-3D" )]
    public class PearsonCalc : G3dCalcsBase, ISubModelGravityResponseAtTarget,
    ISubModelMagneticsResponseAtTarget
    {
        #region -------- Fields --------
        private Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.ResponseType responseType;
        #endregion
        #region -------- Properties --------
        public int TopLayerNumber { get; set; }
        public int BottomLayerNumber { get; set; }
        #endregion
        #region -------- Constructors --------
        public PearsonCalc() 
        {
            // The default range runs from the first Pearson layer to the last model layer, after
            // the Parker/Pearson split has been set.
            DefaultSubModel();
        }

        public PearsonCalc(Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.ResponseType responseType, int toplayerNumber, int bottomLayerNumber)
        {
            TopLayerNumber = toplayerNumber;
            BottomLayerNumber = bottomLayerNumber;
            this.responseType = responseType;
        }
        #endregion

        #region Other members
        public void Dispose()
        {
        }
        
        /// <summary>
        /// Setup top and bottom Pearson layers for gravity calculation.
        /// </summary>
        #region -- Defaults set --
        private void DefaultSubModel()
        {
            SetParkerPearsonSplit();

            TopLayerNumber = FirstPearsonLayer();
            BottomLayerNumber = Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.NLayers();
        }
        #endregion // Gravity submodel

        #region --------Compute gravity of a sub model---------------------
        /// <summary>
        /// Resets model GZref relative to target, calculates layers response and restores model gzref.
        /// </summary>
        /// <returns>PG of layers response</returns>
        public CPG CalculatePearsonGravityAtAlternateGzRef()
        {
            //The ModelG3D.GzRef has to be value at topo surface
            //if calling this routine when is value at target surface.
            Double gzRefSave = ModelG3D.GzRef();
            // GzRef changes only when the draped-gravity flag is set; the saved value is restored
            // in the finally block in every case.
            ResetModelGzRef();

            try
            {
                // The finally block runs after the result is read, so the partial calculation uses
                // the reset GzRef, and the restore happens even when the run throws.
                return CalculatePearsonGravityAtGzRef();
            }
            finally
            {
                // Reset GzRef value to original value, also when the calculation failed.
                ModelG3D.SetGzRef(gzRefSave);
                Trace.WriteLine( string.Format( TranslateClass._n( " Model GzRef restored to {0} " ), ModelG3D.GzRef() ) );
            }
        }

        /// <summary>
        /// The result is read from the partial-calculation grid that the engine run writes.
        /// </summary>
        public CPG CalculatePearsonGravityAtGzRef()
        {
            this.CalculatePearsonGravity();

            return GetResponsePG();
        }
        private static CPG GetResponsePG()
        {
            return ModelG3D.RetrievePartialCalcPG();
        }

        public CPG CalculatePearsonMagneticsAtGzRef()
        {

            this.CalculatePearsonMagnetics();
            return GetResponsePG();
        }

         /// <summary>
        /// Calculate the layers response for the top and bottom layers.
        /// </summary>
        public void CalculatePearsonGravity()
        {
            ModelG3D.SetModeForMcalcF(Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.ResponseType.Gravity);
            CalculateResponseUsingPearsonMethod();
        }


        /// <summary>
        /// Calculate the Pearson response of the sub model layers.
        /// </summary>
        private void CalculateResponseUsingPearsonMethod()
        {

            // The order matters: the layer range and the partial-result file name must be set
            // before gms3mcalcf.gx runs, since the run takes them from there. Only a positive
            // return code counts as failure.
            SetPearsonLayersForMcalcF();
            ModelG3D.SetPartialCalcGridFileName();
            
            if (RunMcalcF() > 0)
                throw new ApplicationException(_("Pearson Gravity Calculation failed"));
        }


        /// <summary>Calculate the Pearson magnetic response.</summary>
        /// <remarks>The results are written to the file specified by ModelG3D.GetPartialCalcName</remarks>
        public void CalculatePearsonMagnetics()
        {

            // Magnetics follows the same engine path as gravity; only the mode written before the
            // run differs.
            ModelG3D.SetModeForMcalcF(Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.ResponseType.Magnetics);
            CalculateResponseUsingPearsonMethod();
        
        }

        
        /// <summary>
        /// Set McalcF control file values for the Pearson action.
        /// </summary>
        private void SetPearsonLayersForMcalcF()
        {
            // LAYER1 and LAYERN bound the layer range that the engine run processes.
            CSYS.SetInt(TranslateClass._n("NGA_3CALCF"),TranslateClass._n("LAYER1"), TopLayerNumber);
            CSYS.SetInt( TranslateClass._n( "NGA_3CALCF" ),TranslateClass._n( "LAYERN" ), BottomLayerNumber );
        }


        /// <summary>
        /// Runs the modeling engine <c>gms3mcalcf.gx</c>.
        /// </summary>
        public static int RunMcalcF()
        {
            // The caller's interactive setting is saved so it can be put back after the run, which
            // itself runs non-interactively.
            Int32 iInteractive = CSYS.iInteractive();
            Int32 customReturn = 9999;
            
            string gxDir = string.Empty;
            CSYS.IGetDirectory(111, ref gxDir);
            string gxFile = Path.Combine(gxDir, TranslateClass._n("gms3mcalcf.gx"));
            

            CSYS.SetInteractive(0);
            // The run logger is handed off before the GX runs and reset right after it, which
            // brackets the engine's log output.
            G3dCalcsBase.runLogger.HandOffToOldGx(TranslateClass._n("NGA_3MCALCF"), TranslateClass._n("NGA_3MCALCF"));
            customReturn = CSYS.iRunGX(gxFile);
            
            G3dCalcsBase.runLogger.ResetOldGxIndentString();
            CSYS.SetInteractive( iInteractive );

            return customReturn;
        }
        #endregion // submodel end
        #endregion

        #region ISubModelGravityResponseAtTarget Members
        /// <summary>
        /// Calcuates Pearson gravity response continued to target.
        /// </summary>
        /// <returns>The pearson gravity response continued
        /// to the target surface.</returns>
        public CPG SubModelGravityResponseAtTarget()
        {
            CPG pearsonPG = null;
            // For example, in a 5-layer model whose first Pearson layer is 6, no Pearson layers
            // exist and the result is all zeros.
            if (G3dCalcsBase.FirstPearsonLayer() > ModelG3D.NLayers())
                ZeroResponse( out pearsonPG );
            else if (ModelG3D.DrapedGravCalcFlagIsSet())
            {
                // Draped gravity is computed at the alternate GzRef and then continued, except
                // when the target is flat, in which case the GzRef reset already placed it on the
                // target.
                pearsonPG = CalculatePearsonGravityAtAlternateGzRef();
                if (!ModelG3D.GTargetIsFlat())
                    ContinueResultToTarget(ref pearsonPG);   // Done the 'chess Board Algorithm way
            }
            else
                pearsonPG = CalculatePearsonGravityAtGzRef();

            // Every branch reaches this line with a pager, which the caller owns.
            ModelG3D.LogStats(pearsonPG, TranslateClass._n("Pearson at target:"));
                
            return pearsonPG;
        }   // SubModelGravityResponseAtTarget


        public void ResetModelGzRef()
        {
            // Without the draped flag, GzRef is left unchanged.
            if (Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.DrapedGravCalcFlagIsSet())
            {
                if (Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.GTargetIsFlat())
                {
                    Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.SetGzRefToFlatTargetSurface();
                    Trace.WriteLine( string.Format( TranslateClass._n( "Model GzRef reset to {0} (drape target is flat)" ), Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.GzRef() ) );
                }
                else
                {
                    Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.SetGzRefToTopoMinimum();
                    Trace.WriteLine( string.Format( TranslateClass._n( "Model GzRef reset to {0} (Topo minimum)" ), Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.GzRef() ) );
                }
            }
        }
		///----------- Chess Board algorithms for continuation ---------
        /// <summary>
        /// Continue Pearson result to top or draped target surface.
        /// </summary>
        /// <param name="pearsonPG">PG of Pearson response at topo</param>
        private void ContinueResultToTarget(ref CPG pearsonPG)
		{
            // A topography target is continued from the topography minimum to topography; any
            // other target is continued from the topography minimum to that surface.
            if (ModelG3D.GTargetIsTopo()) 
			{
                Trace.WriteLine( TranslateClass._n( "...Continue Pearson result to topo" ) );
		        ChessBoardContinueGravityFromTopoMinToTopo(ref pearsonPG);
			} 
			else 
			{
                #region Debug Messages
                Trace.WriteLine( TranslateClass._n( "...Continue Pearson result to draped target surface" ) );
				#endregion
                ChessBoardContinueGravityFromTopoMinToTarget(ref pearsonPG);
	        }
        } // ContinueResultToTarget()
		#endregion

        #region ISubModelResponseAtTarget Members

        public CPG SubModelResponse()
        {
            // Any value other than Gravity, including whatever default the parameterless
            // constructor leaves, gives the magnetic response.
            if (responseType.Equals(Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.ResponseType.Gravity))
                return SubModelGravityResponseAtTarget();
            else
                return SubModelMagneticsResponseAtTarget();
        }

        public CPG SubModelMagneticsResponseAtTarget()
        {
            CPG pearsonPG = null;

            // Magnetics has no draped branch: the response is computed at the current GzRef
            // without continuation.
            if (G3dCalcsBase.FirstPearsonLayer() > ModelG3D.NLayers())
                ZeroResponse(out pearsonPG);
            else
            {
                pearsonPG = CalculatePearsonMagneticsAtGzRef();
            }

            ModelG3D.LogStats(pearsonPG, TranslateClass._n("Pearson at target:"));
            return pearsonPG;

        } // SubModelMagneticsResponseAtTarget


        #endregion

        private static void ZeroResponse(out CPG pearsonPG)
        {
            #region Debug Messages
            Trace.WriteLine( TranslateClass._n( "...No Pearson layers found, set result to zero" ) );
            #endregion
            
            // The zero grid takes its dimensions from the model's GetNy and GetNx, and every cell
            // is set to 0.0.
            pearsonPG = CPG.Create(ModelG3D.GetNy(), ModelG3D.GetNx(), 5);
            CPGU.FillValue(pearsonPG, 0.0);
        
        }	// ZeroPageResponse()
    }
}
