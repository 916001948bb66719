/*
 * Holds the grid names and level settings for one grid conversion run and passes them to an
 * external GX script as named CSYS parameters. Each run method first writes its parameters through
 * the matching setup method. It then finds the script on the extended path, runs it with prompts
 * off and restores the previous interactive state. LevelToDraped uses the GMS3VUPD group with
 * gms3vupd.gx. DrapedToLevel uses the GMS3VUP1 group with gms3vup.gx, and DrapedToDraped reuses
 * DrapedToLevel with MODE 2 set in that group.
 */
using System;
 
using System.Diagnostics;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GravityAndMagneticsModeling.Core;
using Ixritra.GravityAndMagneticsModeling.Utility;
using Ixritra.GravityAndMagneticsModeling.Model;

namespace Ixritra.GravityAndMagneticsModeling
{
    [Translation("core", "GX/GMSYS-3D")]
    public class ChessBoard : G3dCalcsBase
    {
        /// <summary>
        /// Written as ELEVGRD for LevelToDraped, but as TARGETGRD for DrapedToLevel, where
        /// startingSurfaceGridName takes the ELEVGRD slot instead.
        /// </summary>
        public string targetSurfaceGridName {get; set;}
        public string startingSurfaceGridName { get; set; }
        /// <summary>
        /// The input and output grid files, written as INGRD and OUTGRD by both setup methods.
        /// </summary>
        public string anomalyInGridName { get; set; }
        public string anomalyOutGridName { get; set; }
        /// <summary>
        /// Written as ZREF and NLEVELS respectively by both setup methods.
        /// </summary>
        public double constantLevel { get; set; }
        public int numberOfLevels { get; set; }

        public ChessBoard()
        {
            // Until a caller assigns them, the grid names hold the value returned by _ and both
            // numbers are zero, and a run would pass these on as they are.
            targetSurfaceGridName = _("none");
            startingSurfaceGridName = _("none");
            anomalyInGridName = _("none");
            anomalyOutGridName = _("none");
            constantLevel = 0;
            numberOfLevels = 0;
        }


        public void LevelToDrapedSetup()
        {
            // Only stores values; nothing runs until LevelToDraped calls iRunGX, so these must be
            // written before that call.
            CSYS.SetString("GMS3VUPD", "INGRD", this.anomalyInGridName);
            CSYS.SetString("GMS3VUPD", "OUTGRD", this.anomalyOutGridName);
            CSYS.SetString("GMS3VUPD", "ELEVGRD", this.targetSurfaceGridName);
            CSYS.SetReal("GMS3VUPD", "ZREF", this.constantLevel);
            CSYS.SetInt("GMS3VUPD", "NLEVELS", this.numberOfLevels);
        }

        // needed for finding the path of any gx in our extended path
        public string PathToGX( string gxname ){
            // iFindPathEx fills path by reference and its return value is not checked, so the
            // result is whatever path holds afterwards, starting from empty.
            string path = string.Empty;
            CSYS.iFindPathEx(gxname, 1, 7, ref path );
            return path;
        }
        public void LevelToDraped()
        {
            // The interactive state is saved so it can be restored after running the script with
            // prompts off. An exception thrown by iRunGX would skip the restore and the indent
            // reset; a failed run undoes the indent before it throws.
            int interactive = CSYS.iInteractive();
            string gxPath = this.PathToGX("gms3vupd.gx");
            Trace.IndentLevel++;
            Trace.WriteLine(_n("--- LevelToDraped() begin..."));
            LevelToDrapedSetup();
            CSYS.SetInteractive(0);
            // The logger hand-off is reset as soon as the script returns, before the interactive
            // state is restored.
            runLogger.HandOffToOldGx("GMS3VUPD", "NGA_3CALCF");
            int runCode = CSYS.iRunGX(gxPath);
            runLogger.ResetOldGxIndentString();
            CSYS.SetInteractive(interactive);
            // Only a return code of exactly 1 counts as failure; any other code is treated as
            // success.
            if (runCode == 1)
            {
                Trace.IndentLevel--;
                throw new System.ApplicationException(_("ChessBoardUpContinue.LevelToDraped(): gms3vupd.gx failed"));
            }
            Trace.WriteLine(_n("--- LevelToDraped() Done..."));
            Trace.IndentLevel--;
        }


        public void DrapedToLevelSetup()
        {
            CSYS.SetString("GMS3VUP1", "INGRD", this.anomalyInGridName);
            CSYS.SetString("GMS3VUP1", "OUTGRD", this.anomalyOutGridName);
            // ELEVGRD here is the starting surface, unlike LevelToDraped where it is the target;
            // the target goes in TARGETGRD.
            CSYS.SetString("GMS3VUP1", "ELEVGRD", this.startingSurfaceGridName);
            CSYS.SetString("GMS3VUP1", "TARGETGRD", this.targetSurfaceGridName);
            CSYS.SetReal("GMS3VUP1", "ZREF", this.constantLevel);
            CSYS.SetInt("GMS3VUP1", "NLEVELS", this.numberOfLevels);
        }

        public void DrapedToLevel( )
        {
            int interactive = CSYS.iInteractive();
            string gxPath = this.PathToGX("gms3vup.gx");
            Trace.IndentLevel++;
            Trace.WriteLine(_n("--- DrapedToLevel() begin..."));
            DrapedToLevelSetup();
            CSYS.SetInteractive(0);
            runLogger.HandOffToOldGx("GMS3VUP", "NGA_3CALCF");
            // Same save, run and restore sequence as LevelToDraped, with GMS3VUP given to the
            // logger hand-off.
            int runCode = CSYS.iRunGX(gxPath);
            runLogger.ResetOldGxIndentString();
            CSYS.SetInteractive(interactive);

            if (runCode == 1 )
            {
                // The throw skips the decrement at the end, so the indent is undone here first.
                Trace.IndentLevel--;
                throw new System.ApplicationException(_("ChessBoardUpContinue.DrapedToLevel(): gms3vup.gx failed"));
            }
            Trace.WriteLine(_n("--- DrapedToLevel() Done..."));
            Trace.IndentLevel--;
        }


        public void DrapedToDraped()
        {
            Trace.IndentLevel++;
            Trace.WriteLine(_n("--- DrapedToDraped() begin..."));

            // MODE 2 must be set before DrapedToLevel so the shared gms3vup.gx run converts from
            // one draped surface to another. It is unset again afterwards, so later runs of
            // DrapedToLevel convert to a level as the first one does.
            CSYS.SetInt("GMS3VUP1", "MODE", 2 );
            Trace.WriteLine(_n(" Set draped -> draped mode for gms3vup.gx"));
            try
            {
                DrapedToLevel();
            }
            catch (System.ApplicationException)
            {
                // DrapedToLevel has already undone its own indent when it throws, so this
                // decrement balances only the increment made at the start of this method before
                // the error is raised again under this method's name.
                Trace.IndentLevel--;
                throw new System.ApplicationException(_("ChessBoardUpContinue.DrapedToDraped(): gms3vup.gx failed"));
            }
            finally
            {
                // Runs on success and failure alike; MODE is written back as an empty string.
                CSYS.SetString("GMS3VUP1", "MODE", "");
            }
            Trace.WriteLine(_n("--- DrapedToDraped() Done..."));
            Trace.IndentLevel--;
        }

        /// <summary>
        /// Each field is written on a line of its own.
        /// </summary>
        public void LogParameters()
        {
            string rString = "";
            // Each call appends one line by passing the text so far as {0}, so after this line
            // rString is the target label, the target name and a newline.
            rString = string.Format(_n("{0}Target surface  : {1}\n"), rString, targetSurfaceGridName);
            rString = string.Format(_n("{0}Starging surface: {1}\n"), rString, startingSurfaceGridName);
            rString = string.Format(_n("{0}anomaly IN      : {1}\n"), rString, anomalyInGridName);
            rString = string.Format(_n("{0}anomaly OUT     : {1}\n"), rString, anomalyOutGridName);
            rString = string.Format(_n("{0}Constant Z      : {1}\n"), rString, constantLevel);
            rString = string.Format(_n("{0}number of levels: {1}\n"), rString, numberOfLevels);
            Trace.Write(rString);
        } 


    }
}
