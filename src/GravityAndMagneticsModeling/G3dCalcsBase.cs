/*
 * Provides shared helpers for 3D gravity calculations built on the CSYS parameter store and on
 * ChessBoard grid conversions. Static members read and write the NGA_3CALCF parameter group: the
 * calculation layer result name, the active layer and the Parker/Pearson layer split, which
 * SetParkerPearsonSplit derives by testing successive layers against the first surface. The
 * ChessBoardContinue helpers come in pairs. One fills a ChessBoard and runs a level-to-draped or
 * draped-to-draped conversion; the other writes a pager to a temporary grid, runs that conversion,
 * reads the result back into the caller's pager and deletes both temporary files.
 */
using System;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GravityAndMagneticsModeling.Core;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GravityAndMagneticsModeling.Utility;
using Ixritra.Desktop.GXNet;

namespace Ixritra.GravityAndMagneticsModeling
{
    [Translation("core", "GX/GMSYS-3D")]
    public class G3dCalcsBase : TranslateClass
    {
        /// <summary>
        /// Static, so every instance, each ChessBoard included, shares one listener reference, and
        /// each constructor reassigns it through AddGmsTraceListener; ChessBoard uses it to hand
        /// off to its scripts and reset afterwards.
        /// </summary>
        public static GmsTraceListener runLogger;

        public G3dCalcsBase()
        {
            AddGmsTraceListener();
        }

        /// <summary>
        /// The argument is not used; this does the same as the parameterless constructor.
        /// </summary>
        public G3dCalcsBase(int iGeo)
        {
            AddGmsTraceListener();
        }

        public static string TempLayerResult
        {
            get
            {
                // Only the file name part of the stored value is returned, so after setting
                // dir\a.grd the getter yields a.grd, while the setter stores the value as given.
                string path = null;
                CSYS.GtString(_n("NGA_3CALCF" ),_n("LCALC"), ref path);
                return System.IO.Path.GetFileName(path);
            }
            set
            {
                CSYS.SetString(_n("NGA_3CALCF"), _n("LCALC"), value);
            }
        }

        public static int ActiveLayerNumber
        {
            get
            {
                // LAYER1 is read and written directly, with no range check on the layer number.
                return CSYS.iGetInt("NGA_3CALCF", "LAYER1");
            }
            set
            {
                CSYS.SetInt(_n("NGA_3CALCF"), _n("LAYER1"), value);
            }
        }

        /// <summary>
        /// Returns the deepest layer that intersects the topo range.
        /// If the second layer doesn't intersect, returns one.
        /// </summary>
        public static int DeepestLayerImpingingTopoRange()
        {
            int result = 1;

            // Layer 1 is never tested; the scan starts at layer 2 and stops at the first layer
            // that does not impinge. With five layers where 2 and 3 impinge and 4 does not, the
            // loop breaks at 4 and returns 3. If all impinge, it runs on to 6 and returns 5. With
            // fewer than two layers it returns 1.
            result = 2;
            for (; result <= ModelG3D.NLayers(); result++)
            {
                if (!LayerImpingesTopoRange(result))
                {
                    break;
                }
            }

            return result - 1;
        }

        public static void SetParkerPearsonSplit()
        {
            // These defaults, 0 and 1, remain whenever the method returns early: when the draped
            // flag is off or the target surface is flat.
            CSYS.SetInt("NGA_3CALCF", "LASTPARKERLAYER", 0);
            CSYS.SetInt("NGA_3CALCF", "FIRSTPEARSONLAYER", 1);
            if (!ModelG3D.DrapedGravCalcFlagIsSet()){
                return;
            }
            // With the draped flag on, an empty target surface name or a target file that does not
            // exist stops the method with an ApplicationException before any split is computed.
            if (ModelG3D.GTargetSurfaceFileName() == "" ){
                throw new System.ApplicationException(LanguageUtil.Translate("SetParkerPearsonSplit: Draped flag set, but no target surface is specified", typeof(G3dCalcsBase))); 
            }
            if (CSYS.iFileExist(ModelG3D.GTargetSurfaceFileName()) == 0){
                throw new System.ApplicationException(LanguageUtil.Translate("SetParkerPearsonSplit: Draped flag set, target surface doesn't seem to exist", typeof(G3dCalcsBase))); 
            }
            if (ModelG3D.GTargetIsFlat() ){
                return;
            }
            // The first Pearson layer directly follows the last Parker layer; the split is logged
            // only on this path.
            int last_parker_layer = DeepestLayerImpingingTopoRange();
            CSYS.SetInt("NGA_3CALCF", "LASTPARKERLAYER", last_parker_layer);
            CSYS.SetInt("NGA_3CALCF", "FIRSTPEARSONLAYER", last_parker_layer + 1);
            LogParkerPearsonSplit();
        }

        public static int LastParkerLayer()
        {
            return CSYS.iGetInt("NGA_3CALCF", "LASTPARKERLAYER");
        }

        public static int FirstPearsonLayer()
        {
            return CSYS.iGetInt("NGA_3CALCF", "FIRSTPEARSONLAYER");
        }

        public static bool LayerImpingesTopoRange(int iLayer)
        {
            // Layers are numbered from 1 and surfaces from 0, so layer iLayer is checked against
            // surface iLayer - 1, while surface 0 supplies the top value.
            ModelG3D.ValidateLayerIndex(iLayer);
            double topGridValue = ModelG3D.SurfaceST(0).rGetInfo(3);
            double layerBase = ModelG3D.SurfaceST(iLayer - 1).rGetInfo(4);
            // Only a top value strictly greater than the layer value counts as not impinging;
            // equal values count as impinging.
            if ( topGridValue > layerBase) {
                return false;
            }
            return true;
        }

        public static void LogParkerPearsonSplit()
        {
            System.Diagnostics.Trace.WriteLine(String.Format(_n("Last Parker Layer: {0}, First Pearson layer: {1}"),
                                                             LastParkerLayer(), FirstPearsonLayer()));
        }

        void AddGmsTraceListener()
        {
            // An existing listener from GetGmsTraceListener is reused; a new one is created and
            // added to Trace.Listeners only when none is returned.
            runLogger = GmsTraceListener.GetGmsTraceListener();
            if ( runLogger == null)
            {
                runLogger = new GmsTraceListener();
                System.Diagnostics.Trace.Listeners.Add(runLogger);
            }
        }
        protected static void DumpErrors(string Title)
        {
            string s_text = string.Empty;
            string s_gx = string.Empty;
            int line = 0;
            CSYS.WriteDebugLog(String.Format(_n(" =========== {0} ================== "), Title ));
            CSYS.WriteDebugLog(String.Format(_n("NumErrorsxx = {0}"), CSYS.iNumErrorsAP() ));
            CSYS.WriteDebugLog(String.Format(_n("Progress = {0}"), CSYS.iProgState() ));
            CSYS.WriteDebugLog(String.Format(_n("Interactive = {0}"), CSYS.iInteractive() ));
            CSYS.WriteDebugLog(String.Format(_n("Scripted = {0}"), CSYS.iScript() ));
            // Loops once per error counted at the start, numbering entries down from that count to
            // 1, and writes an entry only when sGetError returns a positive value; the count is
            // logged again after the loop.
            for (int i = CSYS.iNumErrorsAP(); i > 0; i -- ){
                if (CGXNETCore.sGetError(ref s_text, ref s_gx, ref line) > 0){
                    CSYS.WriteDebugLog(String.Format(_n("{0}: {1}: {2}: {3}"), i, line, s_text, s_gx));
                }
            }
            CSYS.WriteDebugLog(String.Format(_n("NumErrors = {0}"), CSYS.iNumErrorsAP() ));
            CSYS.WriteDebugLog(String.Format(_n(" =========== {0} ================== "), Title ));
        }
        protected static int RunGxInstrumented( string GxPath)
        {
            // Brackets the script run with error dumps labelled BEFORE and AFTER plus the path,
            // and returns the script's code unchanged.
            DumpErrors( _n("BEFORE ") + GxPath );
            int runCode = CSYS.iRunGX(GxPath);
            DumpErrors( _n("AFTER ") + GxPath );
            return runCode;
        }

        protected string MakeTempFileNamed(string nameForFile)
        {
            return UtilityMethods.MakeTempFileNamed(nameForFile);
        }

        private string TempFileForIn()
        {
            // The temporary grids use fixed names, resolved to full paths by
            // UtilityMethods.MakeTempFileNamed.
            return MakeTempFileNamed("ChessBoardTempIn.grd");
        }

        private string TempFileForOut()
        {
            return MakeTempFileNamed("ChessBoardTempOut.grd");
        }

        protected ChessBoard CommonInit(string gridNameIn, string gridNameOut)
        {
            // Every conversion these helpers start uses ten levels; the other fields keep the
            // ChessBoard constructor defaults until the caller sets them.
            return new ChessBoard()
            {
                anomalyInGridName = gridNameIn,
                anomalyOutGridName = gridNameOut,
                numberOfLevels= 10
            };
        }

        protected void ChessBoardContinueFromTopoMinToTopo(string gridNameIn, string gridNameOut)
        {
            ChessBoard cb = CommonInit(gridNameIn, gridNameOut);
            // Converts from a constant level at the topography minimum to the surface of layer 1
            // through LevelToDraped.
            cb.constantLevel = ModelG3D.GetTopoMin();
            cb.targetSurfaceGridName = ModelG3D.LayerSurfaceFileName(1); // surface top layer
            cb.startingSurfaceGridName = _n(@"\none.grd");
            cb.LevelToDraped();
        }

        protected void ChessBoardContinueGravityFromTopoMinToTopo(ref CPG pg)
        {
            string gridIn = TempFileForIn();
            string gridOut = TempFileForOut();
            try
            {
                // The index grid file is passed along when writing the input grid. On success the
                // caller's pg is replaced by a new pager read from the output grid; if any step
                // throws, pg keeps its original reference and the exception propagates after
                // cleanup.
                GridIO.PagerToGridfile(pg, ModelG3D.IndexGridFileName(), gridIn);
                ChessBoardContinueFromTopoMinToTopo(gridIn, gridOut);
                pg = GridIO.PagerFromGridfile(gridOut);
            }
            finally
            {
                // Each temporary file is deleted only if it exists, so cleanup still runs when the
                // failure came before that file was written.
                if (CSYS.iFileExist(gridIn) == 1)
                {
                    CSYS.iDeleteFile(gridIn);
                }
                if (CSYS.iFileExist(gridOut) == 1)
                {
                    CSYS.iDeleteFile(gridOut);
                }
            }
        }

        protected void ChessBoardContinueGravityFromTopoMinToTarget(string gridNameIn, string gridNameOut)
        {
            ChessBoard cb = CommonInit(gridNameIn, gridNameOut);
            // Same as the topography-minimum-to-topography conversion, except that the target is
            // the surface named by GTargetSurfaceFileName.
            cb.constantLevel = ModelG3D.GetTopoMin();
            cb.targetSurfaceGridName = ModelG3D.GTargetSurfaceFileName(); 
            cb.startingSurfaceGridName = _n(@"\none.grd");
            cb.LevelToDraped();
        }

        protected void ChessBoardContinueGravityFromTopoMinToTarget(ref CPG pg)
        {
            string gridIn = TempFileForIn();
            string gridOut = TempFileForOut();
            try
            {
                // Same write, convert, read back and delete sequence as the topography variant.
                GridIO.PagerToGridfile(pg, ModelG3D.IndexGridFileName(), gridIn);
                ChessBoardContinueGravityFromTopoMinToTarget(gridIn, gridOut);
                pg = GridIO.PagerFromGridfile(gridOut);
            }
            finally
            {
                if (CSYS.iFileExist(gridIn) == 1)
                {
                    CSYS.iDeleteFile(gridIn);
                }
                if (CSYS.iFileExist(gridOut) == 1)
                {
                    CSYS.iDeleteFile(gridOut);
                }
            }
        }

        protected void ChessBoardContinueGravityLayerToTopo(string gridNameIn, string gridNameOut, int iLayer)
        {
            ChessBoard cb = CommonInit(gridNameIn, gridNameOut);
            // Converts from the surface of layer iLayer to the layer 1 surface with
            // DrapedToDraped, so a failed script run arrives here as the ApplicationException
            // raised there.
            cb.targetSurfaceGridName = ModelG3D.LayerSurfaceFileName(1); // surface top layer
            cb.startingSurfaceGridName = ModelG3D.LayerSurfaceFileName(iLayer);
            cb.DrapedToDraped();
        }

        protected void ChessBoardContinueGravityLayerToTopo(ref CPG pg, int iLayer)
        {
            string gridIn = TempFileForIn();
            string gridOut = TempFileForOut();
            try
            {
                // Same write, convert, read back and delete sequence, with the layer number passed
                // through.
                GridIO.PagerToGridfile(pg, ModelG3D.IndexGridFileName(), gridIn);
                this.ChessBoardContinueGravityLayerToTopo(gridIn, gridOut, iLayer);
                pg = GridIO.PagerFromGridfile(gridOut);
            }
            finally
            {
                if (CSYS.iFileExist(gridIn) == 1)
                {
                    CSYS.iDeleteFile(gridIn);
                }
                if (CSYS.iFileExist(gridOut) == 1)
                {
                    CSYS.iDeleteFile(gridOut);
                }
            }
        }

        protected void ChessBoardContinueGravityLayerToTarget(string gridNameIn, string gridNameOut, int iLayer)
        {
            ChessBoard cb = CommonInit(gridNameIn, gridNameOut);
            // Converts from the surface of layer iLayer to the surface named by
            // GTargetSurfaceFileName.
            cb.targetSurfaceGridName = ModelG3D.GTargetSurfaceFileName(); 
            cb.startingSurfaceGridName = ModelG3D.LayerSurfaceFileName(iLayer);
            cb.DrapedToDraped();
        }

        protected void ChessBoardContinueGravityLayerToTarget(ref CPG pg, int iLayer)
        {
            string gridIn = TempFileForIn();
            string gridOut = TempFileForOut();
            try
            {
                GridIO.PagerToGridfile(pg, ModelG3D.IndexGridFileName(), gridIn);
                this.ChessBoardContinueGravityLayerToTarget(gridIn, gridOut, iLayer);
                pg = GridIO.PagerFromGridfile(gridOut);
            }
            finally
            {
                if (CSYS.iFileExist(gridIn) == 1)
                {
                    CSYS.iDeleteFile(gridIn);
                }
                if (CSYS.iFileExist(gridOut) == 1)
                {
                    CSYS.iDeleteFile(gridOut);
                }
            }
        }

        protected void ChessBoardContinueGravityFromTopoToTarget(string gridNameIn, string gridNameOut)
        {
            // Starting from layer 1 makes this a conversion from the top surface to the target.
            int topLayer = 1;
            ChessBoardContinueGravityLayerToTarget(gridNameIn, gridNameOut, topLayer);
        }

        protected void ChessBoardContinueGravityFromTopoToTarget(ref CPG pg)
        {
            int topLayer = 1;
            ChessBoardContinueGravityLayerToTarget(ref pg, topLayer);
        }


        protected void AddRightPagerToLeft( CPG leftPG, CPG rightPG)
        {
            // leftPG is updated in place by the formula; nothing new is created or returned.
            CPGEXP pgx = CPGEXP.Create();
            pgx.AddPager(rightPG, _n("Right"));
            pgx.AddPager(leftPG, _n("Left"));
            pgx.DoFormula( _n("Left = Left + Right;"), 1024);
            pgx.Dispose();
        }

        protected CPG AddPagers( ref CPG PGa, ref CPG PGb )
        {
            // The result takes its rows, columns and element type from PGa. Neither input is
            // changed or reassigned although both are passed by ref, and the caller owns the
            // returned pager.
            CPG PGc = CPG.Create( PGa.iNRows(), PGa.iNCols(), PGa.iEType() );
            CPGEXP pgExp = null;
            try
            {
                pgExp = CPGEXP.Create();
                pgExp.AddPager(PGb, _n("PagerB") );
                pgExp.AddPager(PGa, _n("PagerA") );
                pgExp.AddPager(PGc, _n("Result") );
                pgExp.DoFormula( _n("Result = PagerA + PagerB;"), 1024); 
            }
            finally
            {
                // pgExp is still null here only if Create threw, and then there is nothing to
                // dispose.
                if ( pgExp != null ){
                    pgExp.Dispose();
                }
            }
            return PGc;
        }

        protected CPG ZeroedModelPager()
        {
            // Rows come from Ny and columns from Nx, so the pager matches the model grid, and
            // every cell starts at 0.
            CPG pg = CPG.Create(ModelG3D.GetNy(), ModelG3D.GetNx(), 5);
            CPGU.FillValue(pg, 0);
            return pg;
        }



    } // class
}
