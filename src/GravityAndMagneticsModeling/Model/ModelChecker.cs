/*
 * Checks an open 3D gravity and magnetics model for consistency and writes what it finds to the
 * log file gms3check.log. Execute reads the model settings and grid names from the workspace and
 * collects the index grid, the observation grids, the surfaces and the per-layer property grids
 * into lists. It then runs its checks in a fixed order: layer logic, conformity of each grid to
 * the index grid, the top surface against the observation planes, the bottom surface against
 * ZBottom, the sign rule for models whose type is not 1, and neighbouring surfaces that cross. In
 * interactive runs it can realign grids or clip crossed surfaces, backing up each changed grid so
 * a later run can restore it from the undo list kept under GMS3CHECK. Steps pass state through
 * instance fields such as sMessage, sTemp, i and the grid lists, so their order matters.
 */
using System;
using GeoEngine.Core.GXNet;
using Ixritra.Desktop.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GravityAndMagneticsModeling.Model
{
    [Translation("core", "GX/GMSYS-3D")]
    public partial class ModelChecker : TranslateClass
    {
        #region Global Constants

        /// <summary>
        /// Codes compared with each layer's DENSRC_ setting: a DEN_VDD layer needs the DDREFSUR
        /// reference grid and a density table, and a DEN_LDD layer needs its own DENGRID_ grid.
        /// </summary>
        private const int DEN_CONSTANT = 1;
        private const int DEN_VDD = 2;
        private const int DEN_LDD = 3;

        /// <summary>
        /// Codes compared with each layer's susceptibility setting; only SUSC_LSD is tested, and
        /// such a layer needs a SUSCGRID_ grid for that layer number.
        /// </summary>
        private const int SUSC_CONSTANT = 1;
        private const int SUSC_LSD = 3;

        /// <summary>
        /// Values of NGA_3CHECK.IFIXMODE for a crossed pair: ClipToUpper rewrites the lower grid
        /// and ClipToLower rewrites the upper grid, while 0 only logs the crossing.
        /// </summary>
        private const int ClipToUpper = 1;
        private const int ClipToLower = 2;

        /// <summary>
        /// Results of GridInModel; after a grid is restored or clipped, only GIM_SURF, GIM_DDREF
        /// and GIM_ANOM cause a redisplay, with GIM_ANOM going to display slot SURF_0 and the other
        /// two to SURF_1.
        /// </summary>
        private const int GIM_NOT = 0;
        private const int GIM_OTHER = 1;
        private const int GIM_SURF = 2;
        private const int GIM_ANOM = 3;
        private const int GIM_LDD = 4;
        private const int GIM_DDREF = 5;

        /// <summary>
        /// Result codes from Gms3ChkImg that choose a branch in the conformity loop and a text in
        /// GMS3CHKIMG_GETERR; 0 means the grid matches and -1 aborts the run.
        /// </summary>
        private const int BADDIMENSIONS = 1;
        private const int BADCELLSIZE = 2;
        private const int BADORIGIN = 3;
        private const int BADROTATION = 4;
        private const int BADKX = 5;
        private const int BADDUMMIES = 6;
        private const int BADNAME = 7;
        private const int BADFILE = 8;
        private const int BADPROJECTION = 9;
        private const int BADUNITS = 10;

        /// <summary>
        /// Undo list built from GMS3CHECK.UNDO_n entries; column 0 holds the UNDO_n key and column
        /// 1 the grid path.
        /// </summary>
        private CLST LSThUndo = null;

        /// <summary>
        /// Grids backed up by the crossed-surface clipping in this run; its keys UNDO_0, UNDO_1 and
        /// so on become the next run's undo entries.
        /// </summary>
        private CLST LSThFixed = null;

        /// <summary>
        /// Every grid whose conformity to the index grid is checked, keyed by workspace parameter
        /// name; the index grid is always the first entry.
        /// </summary>
        private CLST LSThGrids = null;

        /// <summary>
        /// Surface grids in SURF_n order; the first entry is treated as the top surface and the
        /// last as the bottom when checked against the reference planes and ZBottom.
        /// </summary>
        private CLST LSThSurfs = null;

        #endregion
        #region global vars

        /// <summary>
        /// Working strings shared by the steps of Execute; sTemp and sPar are overwritten by many
        /// of them, so a value read into them is only good until the next workspace read.
        /// </summary>
        private string sName = "";
        private string sIdx = "";
        private string sZout = "";
        private string sGObs = "";
        private string sMObs = "";
        private string sMCalc = "";
        private string sDDRefSur = "";
        private string sGCalc = "";
        private string sPar = "";
        private string sGrd = "";
        private string sGrd1 = "";
        private string sGrd2 = "";
        private string sGrdTmp = "";
        private string sGrdBackup = "";
        private string sSurfPar = "";
        private string sLastSurfPar = "";
        private string sExp = "";
        private string sTemp = "";
        private string sMissingSurface = "";
        private string sGTargetSurface = "";
        private string sLogfile = "";
        private string sDate = "";
        private string sTime = "";
      
        //Tokens, and Int/pointer/handle  variables
        private int i;
        /// <summary>
        /// j is the loop index reused by several loops, and iAnswer holds the reply to the
        /// realignment question.
        /// </summary>
        private int j, iAnswer;
        /// <summary>
        /// Set to 1 when magnetic or gravity grids are named; they gate the checks against the
        /// magnetics and gravity observation planes.
        /// </summary>
        private int iMYes, iGYes;
        /// <summary>
        /// iErrCount counts every logged warning and error and decides the final ERROR flag and
        /// message; iNsurf is the number of surfaces and iFixMode the clip choice for the current
        /// crossed pair.
        /// </summary>
        private int iTmp, iType, iDiag, iErrCount, iNsurf, iNlayers, iRows, iCols, iVal;
        private int iNGrids, iLayer, iSurf, iTop, iFixMode;
        private int iDenSrc, iSuscSrc, iNumDens;
        //Reals
        private double rConvert, rGZref, rMZref, rDenDif, rZBottom;
        /// <summary>
        /// Loaded together with the other model settings at the start of the checks.
        /// </summary>
        private int iDensity;
        private double rDx, rDy, rX0, rY0, rRot;
        private int iNoSurf, iItems, iDummies;
        /// <summary>
        /// rTopSurfMin and rBottomSurfMin keep the minima of the top and bottom surfaces for the
        /// sign check that follows; rMin and rMax are overwritten by each GridStatExt call.
        /// </summary>
        private double rTopSurfMin, rBottomSurfMin, rMin, rMax, rMean, rStddev;

        /// <summary>
        /// Log writer; every report line is written through it, and it is disposed before several
        /// of the aborts so the text already written stays in the file.
        /// </summary>
        private CWA hLogWA = null;

        /// <summary>
        /// Current map, if one is open, whose grids are re-zoned after a restore or a clip.
        /// </summary>
        private CEMAP hEMap = null;

        /// <summary>
        /// Images used to compute the difference of two surfaces into a temporary grid; they are
        /// disposed right after each use and also in the finally block.
        /// </summary>
        private CIMG hGrd1IMG = null, hGrd2IMG = null, hGrdTmpIMG = null;

        /// <summary>
        /// Expression object that applies the clip formula to the pair of surfaces loaded as G1 and
        /// G2.
        /// </summary>
        private CIEXP hIEXP = null;

        /// <summary>
        /// Index grid image and its projection, opened only to test whether the index grid is
        /// geographic.
        /// </summary>
        private CIMG IMGhIdx = null;

        private CIPJ IPJhIdx = null;

        /// <summary>
        /// 1 when the index grid is geographic, which stops the run because degrees cannot serve as
        /// model length units.
        /// </summary>
        private int iIdxHasGeographicProjection = 0;
        /// <summary>
        /// 1 when the model sets GDRAPED, which compares the top surface with the GTARGETSURF
        /// surface instead of the flat gravity plane.
        /// </summary>
        private int iIsGDraped = 0;
        private string sMessage;

        #endregion



        /// <summary>
        /// Adds the NGA_E3GRID entry named by sKey to LSThGrids under that same key, but only when
        /// the workspace holds it, so unused observation components are skipped. The path passes
        /// through the shared sTemp field, so its earlier value is lost.
        /// </summary>
        private void GRID2LST(String sKey)
        {
            if (CSYS.iExistString("NGA_E3GRID", sKey) == 1)
            {
                CSYS.GtString("NGA_E3GRID", sKey, ref sTemp);
                LSThGrids.AddItem(sKey, sTemp);
            }

        }



        #region Executed Subroutine

        /// <summary>
        /// Runs either the undo pass or the full check. With iDiag at 1 in an interactive run it
        /// restores backed-up grids and exits; otherwise it loads the model, logs the logic and
        /// conformity checks, checks the surfaces against the planes, ZBottom and each other, saves
        /// the undo list, and reports the error count. The finally block releases every list and
        /// handle that is still set, however the try block is left.
        /// </summary>
        private void Execute()
        {
            try
            {
                // Every warning and error below adds one here; at the end a count of 0 sets
                // GMS3CHECK.ERROR to 0 and any other count sets it to 1.
                iErrCount = 0;
                // iDiag carries the undo codes listed in the comment below; it starts at -1 and is
                // not assigned again in this method.
                iDiag = -1;

                //Fetch model name
                if (CSYS.iExistString(_n("NGA_3MODEL"), _n("NAME")) == 0)
                {
                    // model no longer exists!
                    CSYS.Abort(_("NGA_3MODEL.NAME workspace parameter does not exist.  No open model?"));
                }

                // The model name is used only in the log header.
                CSYS.GtString(_n("NGA_3MODEL"), _n("NAME"), ref sName);

                if (CSYS.iInteractive() == 1)
                {	// Check for Undo
                    //
                    //		Dialog went up asking whether to undo any interactive editing.
                    //		The undo code is set in the current interactive dialog in the
                    //		OK callback.  Here we now check that code.
                    //
                    //		iDiag = -1;	Cancel
                    //			= 0;	No, Don't undo any
                    //			= 1;	Yes, undo selected grids
                    //

                    if (iDiag == -1)
                        CSYS.Cancel();

                    if (iDiag == 1)
                    {	// Re-align grids : go through each grid, make sure new contours are within model area.
                        //
                        //		The undo dialog will name each grid, giving the user the
                        //		opportunity to select the ones to undo (check the box).

                        LSThUndo = CLST.Create(1024);
                        // NBU is the number of grids backed up by a previous run; a dummy value
                        // means none were recorded, so it counts as zero.
                        iNGrids = CSYS.iGetInt(_n("GMS3CHECK"), _n("NBU"));

                        if (iNGrids == CSYS.iDUMMY)
                            iNGrids = 0;

                        // Copies each stored UNDO_j key and path into LSThUndo so entries can be
                        // removed while the list is walked.
                        for (j = 0; j < iNGrids; j++)
                        {
                            NUM_PAR(ref sPar, _n("UNDO_"), j);
                            CSYS.GtString(_n("GMS3CHECK"), sPar, ref sGrd);
                            LSThUndo.AddItem(sPar, sGrd);
                        }


                        // j moves on only when a grid is kept (iDiag 0); after a restore the entry
                        // is deleted and iNGrids shrinks, so the next entry slides into slot j.
                        // For example, with three entries that are all restored, j stays 0 while
                        // iNGrids goes 3, 2, 1, 0.
                        for (j = 0; j < iNGrids; )
                        {
                            // The key built here is replaced on the next line by the key stored in
                            // the list.
                            NUM_PAR(ref sPar, _n("UNDO_"), j);
                            LSThUndo.GtItem(0, j, ref sPar);
                            LSThUndo.GtItem(1, j, ref sGrd);

                            if (iDiag == -1)
                            {	// cancel
                                break;
                            }
                            else if (iDiag == 0)
                                j++;
                            else
                            {

                                //		get path to dir containing saved files (in GMS3Edit_Interactive.gx)
                                //		then copy saved grd and GST files into it as current
                                //		(and ensure respectful extensions)
                                CSYS.GtString(_n("GMS3CHECK"), _n("GRDBACKUP"), ref sGrdBackup);
                                // Restores the saved copy over the grid from the single GRDBACKUP
                                // path, which the crossed-surface clipping writes each time it
                                // makes a backup.
                                CSYS.RestoreGeoFile(sGrdBackup, sGrd);

                                //
                                //		have to remap affected grid if it is currently in a map
                                

                                hEMap = CEMAP.CurrentIfExists();
                                // Only a current map that shows this grid is re-zoned; its
                                // statistics are taken first, and the map handle is released
                                // inside that branch.
                                if (hEMap.Handle != 0)
                                {
                                    //		get current map name
                                    hEMap.IGetName(ref sTemp);
                                    //		see if grd is there
                                    if (Helpers.GridInMap(sGrd, sTemp, 0))
                                    {	//	rezone grd in map if found
                                        CIMU.GridStatExt(sGrd, 1, ref iItems, ref iDummies, ref rMin, ref rMax, ref rMean, ref rStddev);
                                        Helpers.ReZone(sGrd);
                                        hEMap.Dispose();
                                    }
                                }


                                //
                                //		Perhaps a display is necessary...
                                iVal = GridInModel(sGrd);
                                // The restored grid is redisplayed only if it is a surface, the
                                // density reference or an anomaly grid; interactive mode is turned
                                // off while gms3display.gx runs and turned back on after it.
                                if (iVal == GIM_SURF || iVal == GIM_DDREF || iVal == GIM_ANOM)
                                {
                                    if (iVal == GIM_ANOM)
                                        CSYS.SetString(_n("GMS3DISPLAY"), _n("SURF_0"), sGrd);
                                    else
                                        CSYS.SetString(_n("GMS3DISPLAY"), _n("SURF_1"), sGrd);

                                    CSYS.SetInteractive(0);
                                    CSYS.iRunGX(_n("gms3display.gx"));
                                    CSYS.SetInteractive(1);
                                }

                                // Removing the entry keeps j in place, so the next loop pass reads
                                // the entry that moved into its slot.
                                LSThUndo.DelItem(j);
                                iNGrids -= 1;

                            }	//	End else

                        }	//	End for()

                        // Writes the remaining entries back as UNDO_0 upwards, so kept grids are
                        // renumbered: entries at UNDO_0 and UNDO_2 become UNDO_0 and UNDO_1.
                        // Higher numbered entries left from before stay in the workspace, but NBU
                        // limits how many are read.
                        CSYS.SetInt(_n("GMS3CHECK"), _n("NBU"), iNGrids);
                        for (j = 0; j < iNGrids; j++)
                        {
                            LSThUndo.GtItem(1, j, ref sGrd);
                            NUM_PAR(ref sPar, _n("UNDO_"), j);
                            CSYS.SetString(_n("GMS3CHECK"), sPar, sGrd);
                        }

                        LSThUndo.Dispose();
                        // The undo pass ends with Exit instead of going on to the checks.
                        CSYS.Exit();
                    }
                }

                CSYS.Progress(1);
                // Progress is updated per grid in the conformity loop and turned off once the
                // checks finish.
                CSYS.ProgName(_("Grid Checking"), 0);

                //
                //		Get the index grid name from NGA_E3GRID.IDX
                CSYS.GtString(_n("NGA_E3GRID"), _n("IDX"), ref sIdx);

                //		Fetch the model parameters
                iNsurf = CSYS.iGetInt(_n("NGA_3MODEL"), _n("NLAYERS"));

                // NLAYERS is preferred as the surface count; if it is zero, negative or dummy,
                // NSURF is used instead.
                if (iNsurf <= 0 || iNsurf == CSYS.iDUMMY)
                {
                    iNsurf = CSYS.iGetInt(_n("NGA_3MODEL"), _n("NSURF"));
                }

                // Model settings read once: iType picks the crossing rule and the sign check,
                // while GZREF, MZREF and ZBOTTOM bound the top and bottom surfaces.
                iType = CSYS.iGetInt(_n("NGA_3MODEL"), _n("MODEL_TYPE"));
                rConvert = CSYS.rGetReal(_n("NGA_3MODEL"), _n("CONVERT"));
                rGZref = CSYS.rGetReal(_n("NGA_3MODEL"), _n("GZREF"));
                rMZref = CSYS.rGetReal(_n("NGA_3MODEL"), _n("MZREF"));
                iDensity = CSYS.iGetInt(_n("NGA_3MODEL"), _n("IDENSITY"));
                rDenDif = CSYS.rGetReal(_n("NGA_3MODEL"), _n("DENDIFF"));
                iNlayers = CSYS.iGetInt(_n("NGA_3MODEL"), _n("NLAYERS"));
                rZBottom = CSYS.rGetReal(_n("NGA_3MODEL"), _n("ZBOTTOM"));

                // GDRAPED gets a default of 0 before it is read, so a model that lacks the setting
                // follows the flat-plane branch.
                CSYS.DefaultInt(_n("NGA_3MODEL"), _n("GDRAPED"), 0);
                iIsGDraped = CSYS.iGetInt(_n("NGA_3MODEL"), _n("GDRAPED"));
                CSYS.GtString(_n("NGA_E3GRID"), _n("GTARGETSURF"), ref sGTargetSurface);

                rDx = CSYS.rGetReal(_n("NGA_3MODEL"), _n("DX"));
                rDy = CSYS.rGetReal(_n("NGA_3MODEL"), _n("DY"));
                rX0 = CSYS.rGetReal(_n("NGA_3MODEL"), _n("X0"));
                rY0 = CSYS.rGetReal(_n("NGA_3MODEL"), _n("Y0"));
                rRot = CSYS.rGetReal(_n("NGA_3MODEL"), _n("ROT"));
                iCols = CSYS.iGetInt(_n("NGA_3MODEL"), _n("NX"));
                iRows = CSYS.iGetInt(_n("NGA_3MODEL"), _n("NY"));

                //	get observed and calculated grid names

                CSYS.GtString(_n("NGA_E3GRID"), _n("GOBS"), ref sGObs);
                CSYS.GtString(_n("NGA_E3GRID"), _n("MOBS"), ref sMObs);
                CSYS.GtString(_n("NGA_E3GRID"), _n("MCALC"), ref sMCalc);
                CSYS.GtString(_n("NGA_E3GRID"), _n("DDREFSUR"), ref sDDRefSur);
                CSYS.GtString(_n("NGA_E3GRID"), _n("GCALC"), ref sGCalc);

                // Magnetics counts as present when either the observed or the calculated grid is
                // named; with MOBS empty but MCALC set, iMYes is still 1 and the magnetics plane
                // is checked.
                if (CSTR.iStrlen(sMObs) == 0 && CSTR.iStrlen(sMCalc) == 0)
                    iMYes = 0;
                else
                    iMYes = 1;

                // Same rule for gravity: either GOBS or GCALC being named sets iGYes, which gates
                // the gravity-plane and draped-surface checks.
                if (CSTR.iStrlen(sGObs) == 0 && CSTR.iStrlen(sGCalc) == 0)
                    iGYes = 0;
                else
                    iGYes = 1;

                //
                //		Get Logfile name, and create it

                CSTR.IStrcpy(ref sLogfile, _n("gms3check.log"));
                // The log is opened before any check so every later step can write to it; the
                // header holds the run date and time, then the model name.
                hLogWA = CWA.Create(sLogfile, 0);
                CSTR.IFormatDate(CSYS.rDate(), ref sDate, 10, 1);
                CSTR.IFormatTime(CSYS.rTime(), ref sTime, 11, 0, 1);

                CSTR.IStrcpy(ref sTemp, _("-- -- -- GMS3Check -- -- -- "));
                CSTR.IStrcat(ref sTemp, sDate);
                CSTR.IStrcat(ref sTemp, " ");
                CSTR.IStrcat(ref sTemp, sTime);
                hLogWA.Puts(sTemp);
                hLogWA.NewLine();

                CSTR.IStrcpy(ref sTemp, _("-- Model Name: "));
                CSTR.IStrcat(ref sTemp, sName);
                hLogWA.Puts(sTemp);
                hLogWA.NewLine();

                //
                //  LSThFixed lists grids which have had overlap errors rectified
                //  LSThGrids lists grids in the model

                LSThFixed = CLST.Create(1024);
                LSThGrids = CLST.Create(1024);
                LSThSurfs = CLST.Create(1024);

                //		add Idx to grids

                if (CSYS.iExistString(_n("NGA_E3GRID"), _n("IDX")) != 1)
                {
                    // A model without an IDX entry cannot be checked, since every grid is compared
                    // with the index grid.
                    CSYS.Abort(_("Model must have an index grid!"));
                }
                else
                {
                    CSYS.GtString(_n("NGA_E3GRID"), _n("IDX"), ref sTemp);
                    // The index grid is added first, so it is the first entry checked in the
                    // conformity loop.
                    LSThGrids.AddItem(_n("IDX"), sTemp);
                }

                // sTemp still holds the index grid path read above, because the branch that leaves
                // it unset has already aborted.
                if (CSYS.iFileExist(sTemp) != 1)
                {
                    sMessage = string.Format(_("Model index grid: {0} Does not exist"), sTemp);
                    CSYS.Abort(sMessage);
                }

                // The index grid is opened only to read its projection, and both handles are
                // disposed at once; a geographic projection then aborts the run.
                IMGhIdx = CIMG.CreateFile(5, sIdx, 0);
                IPJhIdx = CIPJ.Create();
                IMGhIdx.GetIPJ(IPJhIdx);
                IMGhIdx.Dispose();
                iIdxHasGeographicProjection = IPJhIdx.iIsGeographic();
                IPJhIdx.Dispose();

                if (iIdxHasGeographicProjection == 1)
                {
                    sMessage = string.Format(_("Index grid: {0} has Geographic projection {1} Degrees may not be used as model length units"), sIdx, Environment.NewLine);
                    CSYS.Abort(sMessage);
                }

                // Observation grids join the conformity list only when named; the tensor
                // components GXXOBS to GYZOBS are handled the same way as GOBS and MOBS.
                GRID2LST(_n("GOBS"));
                GRID2LST(_n("MOBS"));
                GRID2LST(_n("GXXOBS"));
                GRID2LST(_n("GYYOBS"));
                GRID2LST(_n("GZZOBS"));
                GRID2LST(_n("GXYOBS"));
                GRID2LST(_n("GXZOBS"));
                GRID2LST(_n("GYZOBS"));

                //
                //		add surface layers to grids and str

                iSurf = 0;
                // Adds SURF_0 to SURF_{iNsurf-1} in order to both lists; with iNsurf 3 that is
                // SURF_0, SURF_1 and SURF_2.
                while (iSurf < iNsurf)
                {
                    NUM_PAR(ref sSurfPar, _n("SURF_"), iSurf);
                    CSYS.GtString(_n("NGA_E3GRID"), sSurfPar, ref sTemp);
                    LSThGrids.AddItem(sSurfPar, sTemp);
                    LSThSurfs.AddItem(sSurfPar, sTemp);
                    iSurf = iSurf + 1;
                }
                // Key of the last surface, for example SURF_2 when iNsurf is 3.
                NUM_PAR(ref sLastSurfPar, _n("SURF_"), iNsurf - 1);

                //
                //	log errors in model logic
                sMessage = string.Format(_("{0} ========== Model Logic Checks======= {0}"), Environment.NewLine);
                LogS(hLogWA);

                // Set when any surface file is missing; the run still logs every layer and aborts
                // only after the loop.
                iNoSurf = 0;
                for (j = 0; j < LSThSurfs.iSize(); j++)
                {
                    LSThSurfs.GtItem(0, j, ref sSurfPar);
                    LSThSurfs.GtItem(1, j, ref sGrd1);


                    // Layer settings are numbered from 1 while surfaces are numbered from 0, so
                    // surface SURF_0 reads DENSRC_1 and its other layer-1 settings.
                    iLayer = j + 1;

                    // A missing surface is logged and the loop goes on, so every missing file
                    // reaches the log; sMissingSurface keeps the last one found for the abort
                    // message.
                    if (CSYS.iFileExist(sGrd1) != 1)
                    {
                        sMessage = string.Format(_("** ERROR! **  Surface grid file does not exist: {0}{1} "), sGrd1, Environment.NewLine);
                        LogS(hLogWA);
                        iNoSurf = 1;
                        CSTR.IStrcpy(ref sMissingSurface, sGrd1);
                    }

                    NUM_PAR(ref sTemp, _n(""), iLayer); 
                    iSuscSrc = CSYS.iGetInt(_n("NGA_3MODEL"), sTemp);

                    NUM_PAR(ref sTemp, _n("DENSRC_"), iLayer);
                    // The density source for this layer selects which of the checks below apply.
                    iDenSrc = CSYS.iGetInt(_n("NGA_3MODEL"), sTemp);

                    // A dummy or non-positive NUMDENS means the model has no density/depth table,
                    // which a VDD layer needs.
                    iNumDens = CSYS.iGetInt(_n("NGA_3DDTAB"), _n("NUMDENS"));

                    // A VDD layer needs an existing DDREFSUR grid; with two VDD layers the
                    // reference grid is added twice and so checked twice for conformity.
                    if (iDenSrc == DEN_VDD)
                    {
                        // find density/depth reference grid and add to grids
                        if (CSYS.iExistString(_n("NGA_E3GRID"), _n("DDREFSUR")) == 1)
                        {
                            CSYS.GtString(_n("NGA_E3GRID"), _n("DDREFSUR"), ref sTemp);

                            if (CSYS.iFileExist(sTemp) == 1)
                            {
                                LSThGrids.AddItem(_n("DDREFSUR"), sTemp);
                            }
                            else
                            {
                                sMessage = string.Format(_("** WARNING! **  Vertical Density Distribution Reference grid does not exist: {0} {1}"), sTemp, Environment.NewLine);
                                LogS(hLogWA);
                                iErrCount += 1;
                            }
                        }
                        else
                        {
                            sMessage = string.Format(_("** WARNING **  Grid: {0} is a VDD layer, but no Density/Depth Reference grid has been specified. {1} "), sGrd1, Environment.NewLine);
                            LogS(hLogWA);
                            iErrCount += 1;

                        }

                        if (iNumDens == CSYS.iDUMMY || iNumDens <= 0)
                        {
                            sMessage = string.Format(_("** WARNING! ** Grid: {0} is a VDD layer, but no Density/Depth table is defined for the model.{1}"), sGrd1, Environment.NewLine);
                            LogS(hLogWA);
                            iErrCount += 1;
                        }
                    }

                    // An LDD layer needs a DENGRID_ entry for its layer number whose file exists;
                    // an existing grid is added for conformity checking.
                    if (iDenSrc == DEN_LDD)
                    {
                        NUM_PAR(ref sPar, _n("DENGRID_"), iLayer);
                        if (CSYS.iExistString(_n("NGA_E3GRID"), sPar) == 1)
                        {
                            CSYS.GtString(_n("NGA_E3GRID"), sPar, ref sGrd);
                            if (CSYS.iFileExist(sGrd) == 1)
                            {
                                LSThGrids.AddItem(sPar, sGrd);
                            }
                            else
                            {
                                sMessage = string.Format(_("** WARNING! **  Lateral Density Distribution grid does not exist: {0} {1} "), sGrd, Environment.NewLine);
                                LogS(hLogWA);
                                iErrCount += 1;
                            }
                        }
                        else
                        {
                            STokI2(iErrCount, 3);
                            sMessage = string.Format(_("** WARNING! ** Grid: {0} is an LDD layer, but no Lateral Density grid has been specified.{1}"), sGrd1, Environment.NewLine);
                            LogS(hLogWA);
                            iErrCount += 1;
                        }
                    }
                    // An LSD layer needs a SUSCGRID_ entry for its layer number whose file exists,
                    // handled the same way as the density grids.
                    if (iSuscSrc == SUSC_LSD)
                    {
                        NUM_PAR(ref sPar, _n("SUSCGRID_"), iLayer);
                        if (CSYS.iExistString(_n("NGA_E3GRID"), sPar) == 1)
                        {
                            CSYS.GtString(_n("NGA_E3GRID"), sPar, ref sGrd);
                            if (CSYS.iFileExist(sGrd) == 1)
                            {
                                LSThGrids.AddItem(sPar, sGrd);
                            }
                            else
                            {
                                sMessage = string.Format(_("** WARNING! **  Lateral Susceptibility Distribution grid does not exist: {0} {1}"), sGrd, Environment.NewLine);
                                LogS(hLogWA);
                                iErrCount += 1;
                            }
                        }
                        else
                        {
                            STokI2(iErrCount, 3);
                            sMessage = string.Format(_("** WARNING! ** Grid: {0} is an LSD layer, but no Lateral Susceptibility grid has been specified.{1}"), sGrd1, Environment.NewLine);
                            LogS(hLogWA);
                            iErrCount += 1;
                        }
                    }
                }
                // Aborts only now, so the log already lists each missing surface; the log is
                // disposed first so its text is kept.
                if (iNoSurf == 1)
                {
                    hLogWA.Dispose();
                    sMessage = string.Format(_("At least one surface grid does not exist: {0}\r\nPlease see log file: {1} for details. {2}"), sMissingSurface, sLogfile, Environment.NewLine);
                    CSYS.Abort(sMessage);
                }
                // Main TASK : check grid conformity

                sMessage = string.Format(_("{0} ========== Grid Conformity Checks ================= {0}"), Environment.NewLine);
                LogS(hLogWA);
                // Checks every collected grid against the index grid, the index grid included;
                // each grid first gets a 'Checking' line in the log.
                iNGrids = LSThGrids.iSize();
                for (j = 0; j < iNGrids; j++)
                {
                    LSThGrids.GtItem(0, j, ref sSurfPar);
                    LSThGrids.GtItem(1, j, ref sGrd1);
                    CSYS.ProgUpdateL(j, iNGrids);
                    sMessage = string.Format(_("Checking {0}{1}: {2} "), string.Empty, sSurfPar, sGrd1);
                    LogS(hLogWA);

                    // The returned code picks the branch below; i keeps the last code after the
                    // loop and is read again in the crossed-surface and log-display steps.
                    i = Gms3ChkImg(sGrd1);
                    if (i == -1)
                    {
                        sMessage = string.Format(_("GMS3CHECK: Fatal error in GMS3CHKIMG checking: {0} "), sGrd1);
                        CSYS.Abort(sMessage);
                    }

                    switch (i)
                    {
                        case 0:
                            //			{ case = kIMG_MATCH }
                            sMessage = string.Format(_(" Ok {0}"), Environment.NewLine);
                            LogS(hLogWA);
                            break;
                        // These mismatches can be repaired: the warning and its reason are logged
                        // and counted, then an interactive user may choose to realign the grid.
                        case BADDIMENSIONS:
                        case BADCELLSIZE:
                        case BADORIGIN:
                        case BADKX:
                        case BADPROJECTION:
                        case BADUNITS:
                            //			{ case = kIMG_DIMENSIONS | kIMG_CELLSIZE | kIMG_ORIGIN | kIMG_ORIENTATION 
                            //			  : kIMG_PROJECTION | kIMG_UNITS }
                            //
                            //			   NOTE: The above cases do not include kIMG_ROTATION which results in case BADROTATION: {0 - error!}

                            sMessage = _("**WARNING! ** ");
                            LogS(hLogWA);
                            GMS3CHKIMG_GETERR(sGrd1, i);
                            LogS(hLogWA);
                            iErrCount += 1;

                            // The index grid is the reference itself, so a mismatch there cannot
                            // be realigned and the run aborts after logging.
                            if (CSTR.iStrcmp(sSurfPar, _n("IDX"), 0) == 0)
                            {
                                sMessage = string.Format(_("The index grid: {0} Does not match the model.{1}As the index grid is the source of the model parameters, this means {1} that something is seriously wrong. Try running GMS3MDEF again.{1}"), sGrd1, Environment.NewLine);
                                LogS(hLogWA);
                                hLogWA.Dispose();
                                CSYS.Abort(sMessage);
                            }

                            // Batch runs only log the mismatch and move on to the next grid.
                            if (CSYS.iInteractive() != 1)
                                break;

                            sMessage = string.Format(_("{0} does not conform to the index grid! Do you want to make it coincident?"), sGrd1);
                            iAnswer = CSYS.iDisplayQuestion(_("GMS3CHECK.GX"), sMessage);

                            if (iAnswer != 1)
                                break;

                            // An orientation mismatch is corrected in place with GridTrns, so the
                            // grid path does not change.
                            if (i == BADKX)
                            { // kIMG_ORIENTATION
                                CIMU.GridTrns(sGrd1, 0);
                                sMessage = string.Format(_("{0} aligned with index grid: {1} {2} "), sGrd1, sIdx, Environment.NewLine);
                                LogS(hLogWA);
                                break;
                            }

                            // The matching program takes the grid and the index grid as IN1 and
                            // IN2 and reports the new grid as OUT; a nonzero return aborts.
                            CSYS.SetString(_n(""), _n("IN1"), sGrd1);
                            CSYS.SetString(_n(""), _n("IN2"), sIdx);

                            if (CSYS.iRunGX(_n("")) != 0)
                            {
                                CSYS.Abort(_("GMS3CHECK: ngagrdmch.gx failed."));
                            }

                            CSYS.GtString(_n(""), "OUT", ref sZout);
                            sMessage = string.Format(_("{0} aligned with index grid: {1} {2} "), sGrd1, sIdx, Environment.NewLine);
                            LogS(hLogWA);
                            sMessage = string.Format(_("resulting in new grid:{0} {1} "), sZout, Environment.NewLine);
                            LogS(hLogWA);

                            // The new path is stored under the grid's own key, such as SURF_1 or
                            // GOBS, so later steps that read NGA_E3GRID use the realigned grid.
                            CSTR.IStrcpy(ref sGrd1, sZout);
                            CSYS.SetString(_n("NGA_E3GRID"), sSurfPar, sGrd1);







                            break;
                        // A rotation mismatch is logged as an error and counted, but no
                        // realignment is offered for it.
                        case BADROTATION:
                            //			{case = kIMG_ROTATION 
                            sMessage = _("**ERROR! ** ");
                            LogS(hLogWA);
                            GMS3CHKIMG_GETERR(sGrd1, i);
                            LogS(hLogWA);
                            iErrCount += 1;


                            break;
                        // Dummies are only logged and counted; no change is offered.
                        case BADDUMMIES:
                            //			{case = kIMG_DUMMIES
                            sMessage = _("**WARNING! ** ");
                            LogS(hLogWA);
                            GMS3CHKIMG_GETERR(sGrd1, i);
                            LogS(hLogWA);

                            iErrCount += 1;


                            break;
                        // These codes concern a missing name or file, which the earlier steps are
                        // meant to rule out, so they are logged and counted as unexpected.
                        case BADNAME:
                        case BADFILE:
                            //			{case = kIMG_NAME | kIMG_NOFILE
                            sMessage = _("**WARNING! ** GMS3Check: Program logic error. ");
                            LogS(hLogWA);
                            GMS3CHKIMG_GETERR(sGrd1, i);
                            LogS(hLogWA);
                            sMessage = string.Format(_("Things are probably OK, but we'd like to know about this {0}"), Environment.NewLine);
                            LogS(hLogWA);
                            iErrCount += 1;

                            break;
                        // Any code not listed above is logged as unknown and counted.
                        default:
                            if (i != 0)
                            {
                                //			case else
                                sMessage = string.Format(_("**WARNING! ** GMS3Check: Unknown error code from Gms3GhkIMG() {0}"), Environment.NewLine);
                                LogS(hLogWA);
                                sMessage = string.Format(_("Things are probably OK, but we'd like to know about this {0}"), Environment.NewLine);
                                LogS(hLogWA);
                                iErrCount += 1;

                            }
                            break;
                    }
                }

                //
                //	log errors in surfaces wrt rGZref, rMZref, rZBottom	
                // ============================================================================================================
                sMessage = string.Format(_("{0} ========== Check top surface against Observation planes ======== {0}"), Environment.NewLine);
                LogS(hLogWA);
                // The first surface entry is taken as the top surface.
                LSThSurfs.GtItem(1, 0, ref sGrd1);

                // Draped case: temp = target minus top, so a negative minimum marks where the top
                // rises above the target; with top 50 and target 40 at a cell, temp is -10 and
                // warning 112 is logged.
                if (iIsGDraped == 1)
                {
                    if (iGYes == 1)
                    {
                        if (CSTR.iStrcmp(sGrd1, sGTargetSurface, 0) == 0)
                        {
                            sMessage = string.Format(_("{0} OK wrt Surfaces identical {1}"), sGrd1, Environment.NewLine);
                            LogS(hLogWA);
                        }
                        else
                        {
                            //The following is a check to make sure the TopSurface is greater than the GTargetSurface
                            hGrd1IMG = CIMG.CreateFile(5, sGrd1, 2);
                            hGrd2IMG = CIMG.CreateFile(5, sGTargetSurface, 2);
                            // The difference goes to a temporary grid that is deleted as soon as
                            // its statistics are read.
                            CSTR.IStrcpy(ref sGrdTmp, "Temp_Grd.grd(GRD)");

                            hGrdTmpIMG = CIMG.CreateOutFile(5, sGrdTmp, hGrd1IMG);
                            // Computes 1.0 × target plus -1.0 × top into the temporary grid.
                            CIMU.GridAdd(hGrd2IMG, 1.0d, hGrd1IMG, -1.0d, hGrdTmpIMG);
                            hGrdTmpIMG.Dispose();
                            hGrd1IMG.Dispose();
                            hGrd2IMG.Dispose();
                            CIMU.GridStatExt(sGrdTmp, 1, ref iItems, ref iDummies, ref rMin, ref rMax, ref rMean, ref rStddev);
                            DELETEGRID(sGrdTmp);
                            // this should be 0
                            if (rMin < 0)
                            {
                                iErrCount += 1;
                                STokI2(iErrCount, 3);
                                sMessage = string.Format(_("- Warning 112: Grid: {0} crosses the plane of Draped Surface: {1} {2}"), sGrd1, sGTargetSurface, Environment.NewLine);
                                LogS(hLogWA);
                            }
                            else
                            {
                                sMessage = string.Format(_("{0} OK wrt GTargetSurface {1}"), sGrd1, Environment.NewLine);
                                LogS(hLogWA);
                            }
                        }
                    }

                    // The magnetics plane and the time-model check below take the top surface's
                    // own range, which the draped check above does not read.
                    CIMU.GridStatExt(sGrd1, 1, ref iItems, ref iDummies, ref rMin, ref rMax, ref rMean, ref rStddev);
                    rTopSurfMin = rMin;
                }
                else
                {
                    // Flat-plane case: the top surface must stay at or below GZREF, checked only
                    // when gravity data is named; with GZREF 0 and a top maximum of 15, warning
                    // 112 is logged.
                    CIMU.GridStatExt(sGrd1, 1, ref iItems, ref iDummies, ref rMin, ref rMax, ref rMean, ref rStddev);
                    rTopSurfMin = rMin;

                    if (rMax > rGZref && iGYes == 1)
                    {
                        iErrCount += 1;
                        STokI2(iErrCount, 3);
                        sMessage = string.Format(_("- Warning 112: Grid: {0} crosses the plane of Gravity Observations{1}"), sGrd1, Environment.NewLine);
                        LogS(hLogWA);
                    }
                    else
                    {
                        sMessage = string.Format(_("{0} OK wrt GZref {1}"), sGrd1, Environment.NewLine);
                        LogS(hLogWA);
                    }
                }

                // rMax here is the top surface's maximum from the last statistics call in either
                // branch; with MZREF 100 and a top maximum of 120, the magnetics warning is logged
                // when magnetic grids are named.
                if (rMax > rMZref && iMYes == 1)
                {
                    iErrCount += 1;
                    STokI2(iErrCount, 3);
                    sMessage = string.Format(_("- Warning 112: Grid: {0} crosses the plane of Magnetics Observations{1}"), sGrd1, Environment.NewLine);
                    LogS(hLogWA);
                }
                else
                {
                    sMessage = string.Format(_("{0} OK wrt MZref {1}"), sGrd1, Environment.NewLine);
                    LogS(hLogWA);
                }


                //
                //	log errors in surfaces wrt rZBottom	
                // ============================================================================================================
                sMessage = string.Format(_("{0} ========== Check bottom surface against ZBottom ======= {0}"), Environment.NewLine);
                LogS(hLogWA);
                // The last surface entry is taken as the bottom surface.
                LSThSurfs.GtItem(1, LSThSurfs.iSize() - 1, ref sGrd1);
                CIMU.GridStatExt(sGrd1, 1, ref iItems, ref iDummies, ref rMin, ref rMax, ref rMean, ref rStddev);
                rBottomSurfMin = rMin;

                // The bottom must not go below ZBOTTOM: with ZBOTTOM -5000 and a bottom minimum of
                // -5200, warning 113 is logged.
                if (rMin < rZBottom)
                {
                    iErrCount += 1;
                    STokI2(iErrCount, 3);
                    sMessage = string.Format(_("- Warning 113: Grid: {0} extends below the base of the model{1}"), sGrd1, Environment.NewLine);
                    LogS(hLogWA);
                }
                else
                {
                    sMessage = string.Format(_("{0} OK wrt ZBottom {1}"), sGrd1, Environment.NewLine);
                    LogS(hLogWA);
                }


                //
                //	log errors in surfaces of time model if any are -<0
                // ============================================================================================================
                sMessage = string.Format(_("{0} ========== Check for negatives in time model ======= {0}"), Environment.NewLine);
                LogS(hLogWA);
                // Type 1 skips this check; for any other type a negative top minimum, bottom
                // minimum or ZBOTTOM aborts the run, because the following checks cannot work with
                // them.
                if (iType == 1)
                {
                    sMessage = string.Format(_(" OK... not a time model in the first place {0}"), Environment.NewLine);
                    LogS(hLogWA);
                }
                else if (rTopSurfMin < 0 || rBottomSurfMin < 0 || rZBottom < 0)
                {
                    sMessage = string.Format(_("TIME model with negative horizons or bottom.{0}This is not allowed and will cause subsequent checks to fail{0}Perhaps this is really a DEPTH model and its type has been accidently changed?{0}"), Environment.NewLine);
                    LogS(hLogWA);
                    hLogWA.Dispose();
                    CSYS.Abort(sMessage);
                }



                //
                //	log errors in surfaces crossing
                // ============================================================================================================
                sMessage = string.Format(_("{0} ========== Crossed Surfaces Checks ======= {0}"), Environment.NewLine);
                LogS(hLogWA);
                // Compares each surface with the one above it; iSurf advances at the end of the
                // loop, and it may step back after the upper grid is clipped.
                for (iSurf = 1; iSurf < iNsurf; )
                {		// check the top of each surface against the base of the one above it
                    // Reset for each pair, so a pair that does not cross always moves on to the
                    // next surface.
                    iFixMode = 0;
                    iTop = iSurf - 1;

                    //	name of top grid
                    SURF_PAR(iTop); //Expands the macro
                    // SURF_PAR writes the key into the sSurfPar field, which this read uses
                    // directly.
                    CSYS.GtString(_n("NGA_E3GRID"), sSurfPar, ref sGrd1);

                    //	name of bottom grid
                    SURF_PAR(iSurf); //Expands the macro
                    CSYS.GtString(_n("NGA_E3GRID"), sSurfPar, ref sGrd2);

                    sMessage = string.Format(_("     {0} and {1} {2}"), sGrd1, sGrd2, Environment.NewLine);
                    LogS(hLogWA);

                    // Same difference method as the draped check, here temp = upper minus lower.
                    hGrd1IMG = CIMG.CreateFile(5, sGrd1, 2);
                    hGrd2IMG = CIMG.CreateFile(5, sGrd2, 2);
                    CSTR.IStrcpy(ref sGrdTmp, _n("Temp_Grd.grd(GRD)"));

                    hGrdTmpIMG = CIMG.CreateOutFile(5, sGrdTmp, hGrd1IMG);
                    CIMU.GridAdd(hGrd1IMG, 1.0d, hGrd2IMG, -1.0d, hGrdTmpIMG);
                    hGrdTmpIMG.Dispose();
                    hGrd1IMG.Dispose();
                    hGrd2IMG.Dispose();
                    CIMU.GridStatExt(sGrdTmp, 1, ref iItems, ref iDummies, ref rMin, ref rMax, ref rMean, ref rStddev);
                    DELETEGRID(sGrdTmp);

                    // For type 1 the upper surface must not be below the lower one, so a negative
                    // minimum means a crossing: upper 100 and lower 120 at a cell gives -20. For
                    // type 2 the sign is reversed and a positive maximum is a crossing.
                    if ((rMin < 0 && iType == 1) || (rMax > 0 && iType == 2))
                    {
                        iErrCount += 1;
                        sTemp = string.Format(_("{0} SURFACES CROSSED: {1} and {2}"), iErrCount, sGrd1, sGrd2);
                        hLogWA.Puts(sTemp);
                        hLogWA.NewLine();

                        if (CSYS.iInteractive() == 1)
                        {
                            if (i != 1)
                            {
                                CSYS.Cancel();
                            }

                            // The clip choice is read from NGA_3CHECK; 0 only logs that the pair
                            // was left as it is.
                            iFixMode = CSYS.iGetInt(_n("NGA_3CHECK"), _n("IFIXMODE"));
                            if (iFixMode == 0)
                            {
                                sMessage = string.Format(_("Crossed surfaces NOT fixed {0}"), Environment.NewLine);
                                LogS(hLogWA);
                            }
                            else
                            {
                                // ClipToUpper targets the lower grid and ClipToLower the upper
                                // grid; sGrd holds the grid that will be rewritten.
                                if (iFixMode == ClipToUpper)
                                {
                                    sExp = _n("");
                                    CSTR.IStrcpy(ref sGrd, sGrd2);
                                    sMessage = string.Format(_("{0}Lower grid clipped at upper grid{0}"), Environment.NewLine);
                                }

                                if (iFixMode == ClipToLower)
                                {
                                    sExp = _n("");
                                    CSTR.IStrcpy(ref sGrd, sGrd1);
                                    sMessage = string.Format(_("{0}Upper grid clipped at Lower grid{0}"), Environment.NewLine);
                                }


                                // Each grid is backed up only the first time it changes in this
                                // run; its key is UNDO_ plus the current list size, so keys run
                                // UNDO_0, UNDO_1 and so on.
                                if (-1 == LSThFixed.iFindItem(1, sGrd))
                                {	//		add undo grids to list model  (if not already there)
                                    NUM_PAR(ref sPar, _n("UNDO_"), LSThFixed.iSize());
                                    LSThFixed.AddItem(sPar, sGrd);

                                    // GRDBACKUP is overwritten with each new backup path and is
                                    // what the undo pass restores from.
                                    BackupGeoFile(sGrd, ref sGrdBackup);
                                    //store path to saved grd and gst to be used as Undo grids and gsts
                                    CSYS.SetString(_n("GMS3CHECK"), _n("GRDBACKUP"), sGrdBackup);
                                    sMessage = string.Format(_("{0}Copied to Ixritra Temp Directory.{0}"), Environment.NewLine);
                                    LogS(hLogWA);
                                }

                                else
                                {
                                    sMessage = string.Format(_("{0}{1} Already backed up.{0}"), Environment.NewLine, sGrd);
                                    LogS(hLogWA);
                                }

                                // Loads both surfaces as G1 and G2 so the expression in sExp can
                                // refer to them, then applies it.
                                hGrd1IMG = CIMG.CreateFile(5, sGrd1, 2);
                                hGrd2IMG = CIMG.CreateFile(5, sGrd2, 2);
                                hIEXP = CIEXP.Create();
                                hIEXP.AddGrid(hGrd1IMG, "G1");
                                hIEXP.AddGrid(hGrd2IMG, "G2");
                                hIEXP.DoFormula(sExp, 256);
                                hGrd1IMG.Dispose();
                                hGrd2IMG.Dispose();

                                // Resets sGrd to the grid that was rewritten, for the map refresh
                                // and redisplay that follow.
                                if (iFixMode == ClipToLower)
                                    CSTR.IStrcpy(ref sGrd, sGrd1);

                                else
                                    CSTR.IStrcpy(ref sGrd, sGrd2);

                                // Same map refresh as in the undo pass: a current map that shows
                                // the clipped grid is re-zoned.
                                hEMap = CEMAP.CurrentIfExists();
                                if (hEMap.Handle != 0)
                                {
                                    //		get current map name
                                    hEMap.IGetName(ref sTemp);
                                    //		see if grd is there
                                    if (Helpers.GridInMap(sGrd, sTemp, 0))
                                    {	// rezone grd in map if found
                                        CIMU.GridStatExt(sGrd, 1, ref iItems, ref iDummies, ref rMin, ref rMax, ref rMean, ref rStddev);
                                        Helpers.ReZone(sGrd);
                                        hEMap.Dispose();
                                    }
                                }

                                //		Perhaps a display is necessary...
                                iVal = GridInModel(sGrd);
                                if (iVal == GIM_SURF || iVal == GIM_DDREF || iVal == GIM_ANOM)
                                {
                                    if (iVal == GIM_ANOM)
                                        CSYS.SetString(_n("GMS3DISPLAY"), _n("SURF_0"), sGrd);

                                    else
                                        CSYS.SetString(_n("GMS3DISPLAY"), _n("SURF_1"), sGrd);

                                    CSYS.SetInteractive(0);
                                    CSYS.iRunGX(_n("gms3display.gx"));
                                    CSYS.SetInteractive(1);
                                }
                            }
                        }
                    }

                    // Clipping the upper grid can make it cross the surface above it, so the pair
                    // above is checked again: at iSurf 3 a ClipToLower rewrites SURF_2, and the
                    // next pass compares SURF_1 with SURF_2. At iSurf 1 there is no pair above, so
                    // the loop moves on.
                    if (iFixMode == ClipToLower && iSurf >= 2)
                        iSurf -= 1;
                    else
                        iSurf += 1;
                }


                //If no grids were fixed then don't save the undo grids list

                iNGrids = LSThFixed.iSize();
                // The undo list is written only when at least one grid was backed up; otherwise
                // the earlier NBU and UNDO_ entries are left unchanged.
                if (iNGrids >= 1)
                {
                    CSYS.SetInt(_n("GMS3CHECK"), _n("NBU"), iNGrids);
                    for (j = 0; j < iNGrids; j++)
                    {
                        LSThFixed.GtItem(0, j, ref sPar);
                        LSThFixed.GtItem(1, j, ref sGrd);
                        CSYS.SetString(_n("GMS3CHECK"), sPar, sGrd);
                    }
                }

                LSThFixed.Dispose();

                //
                //	Clean up and inform the user of the state of affairs
                //
                CSYS.Progress(0);

                // GMS3CHECK.ERROR records the outcome for later steps: 0 for a clean check and 1
                // when anything was counted.
                if (iErrCount == 0)
                {
                    CSYS.SetInt(_n("GMS3CHECK"), _n("ERROR"), 0);
                    sTemp = _("Gridcheck complete with no errors");
                    hLogWA.Puts(sTemp);
                    hLogWA.NewLine();
                }
                else
                {
                    CSYS.SetInt(_n("GMS3CHECK"), _n("ERROR"), 1);
                    hLogWA.NewLine();
                    hLogWA.Puts(_("ERRORS FOUND WITH GMS3CHECK"));
                    hLogWA.NewLine();
                    // Picks singular or plural wording; the same count goes to the log and to the
                    // message box.
                    if (iErrCount == 1)
                    {
                        sMessage = string.Format(_("{0} Error reported in Logfile"), iErrCount);
                        hLogWA.Puts(sMessage);
                        hLogWA.NewLine();
                        CSYS.DisplayMessage(_("GMS3CHECK"), sMessage);
                    }
                    else
                    {
                        sMessage = string.Format(_("{0} Errors reported in Logfile"), iErrCount);
                        hLogWA.Puts(sMessage);
                        hLogWA.NewLine();
                        CSYS.DisplayMessage(_("GMS3CHECK"), sMessage);
                    }
                }

                // The log is closed before the offer to display it.
                hLogWA.Dispose();

                if (iErrCount != 0)
                {
                    CSTR.IStrcpy(ref sTemp, _("Display Error Log File ?"));
                    i = CSYS.iDisplayQuestion(_("GM3CHECK"), sTemp);
                }

                // When errors were counted, i holds the answer to the question, and a yes opens
                // the log file through the EDIT program as a child window.
                if (i == 1)
                {
                    CSYS.SetString(_n("EDIT"), _n("FILE"), sLogfile);
                    CSYS.SetString(_n("EDIT"), _n("CHILD"), _n("Child"));
                    CSYS.SetInteractive(1);

                    iTmp = CSYS.iRunGX(_n("EDIT"));
                }
            }
            finally
            {

                // Each list and handle field that is set is disposed here, including those already
                // disposed in the normal path.
                if (LSThUndo != null)
                    LSThUndo.Dispose();

                if (LSThFixed != null)
                    LSThFixed.Dispose();

                if (LSThGrids != null)
                    LSThGrids.Dispose();

                if (LSThSurfs != null)
                    LSThSurfs.Dispose();

                if (hLogWA != null)
                    hLogWA.Dispose();

                if (hEMap != null)
                    hEMap.Dispose();

                if (hGrd1IMG != null)
                    hGrd1IMG.Dispose();

                if (hGrd2IMG != null)
                    hGrd2IMG.Dispose();

                if (hGrdTmpIMG != null)
                    hGrdTmpIMG.Dispose();

                if (hIEXP != null)
                    hIEXP.Dispose();

                if (IMGhIdx != null)
                    IMGhIdx.Dispose();

                if (IPJhIdx != null)
                    IPJhIdx.Dispose();

            }

        }

        /// <summary>
        /// Sets sMessage to the grid name, the reason for errorNumber and a newline, ready for the
        /// next LogS call. BADNAME has no name to show, so its text omits it, and a code not listed
        /// leaves sMessage as just the grid name.
        /// </summary>
        private void GMS3CHKIMG_GETERR(String gridName, int errorNumber)
        {
            sMessage = gridName;
            switch (errorNumber)
            {
                case BADDIMENSIONS:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid dimensions do not match model"), Environment.NewLine);
                    break;
                case BADCELLSIZE:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid cell size does not match model"), Environment.NewLine);
                    break;
                case BADORIGIN:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid origin does not match model"), Environment.NewLine);
                    break;
                case BADROTATION:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid rotation angle does not match model"), Environment.NewLine);
                    break;
                case BADKX:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid orientation (kx) does not match model"), Environment.NewLine);
                    break;
                case BADDUMMIES:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid contains dummies"), Environment.NewLine);
                    break;
                case BADNAME:
                    sMessage = string.Format(_("{0}{1}"), _("No grid name specified"), Environment.NewLine);
                    break;
                case BADFILE:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid does not exist"), Environment.NewLine);
                    break;
                case BADPROJECTION:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid projection does not match index grid"), Environment.NewLine);
                    break;
                case BADUNITS:
                    sMessage = string.Format(_("{0}{1}{2}"), sMessage, _(": Grid horizontal units do not match index grid"), Environment.NewLine);
                    break;
            }
        }

        /// <summary>
        /// Sets the shared sSurfPar field to the SURF_ key for number, for example SURF_2 for 2;
        /// callers read sSurfPar right after the call.
        /// </summary>
        private void SURF_PAR(int number)
        {
            NUM_PAR(ref sSurfPar, _n("SURF_"), number);
        }

        #endregion
    }
}
