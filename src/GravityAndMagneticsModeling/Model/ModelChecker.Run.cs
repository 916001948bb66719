using System;
using System.Diagnostics;
using System.IO;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GravityAndMagneticsModeling.Model
{
    /// <summary>
    /// The model consistency check (GMS3CHECK): its start and the helpers Execute uses.
    /// </summary>
    public partial class ModelChecker
    {
        /// <summary>The last number formatted by STokI2.</summary>
        private string sTok = "";

        /// <summary>
        /// For the forms designer and scripts.
        /// </summary>
        public ModelChecker()
        {
        }

        /// <summary>
        /// Built by the GX host.
        /// </summary>
        public ModelChecker(int iGeo)
        {
        }

        /// <summary>
        /// Checks the open model: writes gms3check.log and sets GMS3CHECK/ERROR.
        /// </summary>
        [CGXAttribute("")]
        public void Run()
        {
            Execute();
        }

        /// <summary>
        /// Sets <paramref name="target"/> to the key <paramref name="prefix"/> followed by <paramref name="n"/>.
        /// </summary>
        private void NUM_PAR(ref string target, string prefix, int n)
        {
            target = prefix + n.ToString();
        }

        /// <summary>
        /// Writes the current message to the log; adds no newline.
        /// </summary>
        private void LogS(CWA wa)
        {
            wa.Puts(sMessage);
        }

        /// <summary>
        /// Formats a number right-aligned in <paramref name="width"/> characters.
        /// </summary>
        private void STokI2(int value, int width)
        {
            sTok = value.ToString().PadLeft(width);
        }

        /// <summary>
        /// What a grid is in the model, from the NGA_E3GRID key that names it: GIM_SURF (SURF_i),
        /// GIM_ANOM (observed, calculated or error grids), GIM_LDD (DENGRID_i, SUSCGRID_i),
        /// GIM_DDREF (DDREFSUR), GIM_OTHER (any other key) or GIM_NOT.
        /// </summary>
        private int GridInModel(string sGrid)
        {
            CREG hReg = CREG.Create(1024);
            try
            {
                string sKey = "";
                string sValue = "";
                CSYS.GetREG(hReg, _n("NGA_E3GRID"));
                for (int k = 0; k < hReg.iEntries(); k++)
                {
                    hReg.GetOne(k, ref sKey, ref sValue);
                    if (CSTR.iStrcmp(sValue, sGrid, 0) != 0)
                        continue;

                    sKey = sKey.Substring(sKey.IndexOf('.') + 1).ToUpperInvariant();
                    if (sKey.StartsWith(_n("SURF_")))
                        return GIM_SURF;
                    if (sKey.EndsWith(_n("OBS")) || sKey.EndsWith(_n("CALC")) || sKey.EndsWith(_n("ERR")))
                        return GIM_ANOM;
                    if (sKey.StartsWith(_n("DENGRID_")) || sKey.StartsWith(_n("SUSCGRID_")))
                        return GIM_LDD;
                    if (sKey == _n("DDREFSUR"))
                        return GIM_DDREF;
                    return GIM_OTHER;
                }
                return GIM_NOT;
            }
            finally
            {
                hReg.Dispose();
            }
        }

        /// <summary>
        /// Checks a grid against the model: 0 when it conforms, else the first BAD* code found:
        /// no name, no file, units and projection against the index grid, dimensions, cell size,
        /// origin and rotation against the model parameters (taken from the index grid), orientation
        /// (KX) against the index grid, dummies. -1 when a grid cannot be read.
        /// </summary>
        private int Gms3ChkImg(string sGrid)
        {
            if (CSTR.iStrlen(sGrid) == 0)
                return BADNAME;
            if (CSYS.iFileExist(sGrid) != 1)
                return BADFILE;

            CIMG hImg = null, hIdxImg = null;
            CIPJ hIpj = null, hIdxIpj = null;
            try
            {
                int iGType = 0, iNX = 0, iNY = 0, iKX = 0, iIdxKX = 0, iN = 0, iDum = 0;
                double rGDx = 0, rGDy = 0, rGX0 = 0, rGY0 = 0, rGRot = 0, rBase = 0, rMult = 0;
                double rFactor = 0, rIdxFactor = 0, rLo = 0, rHi = 0, rAvg = 0, rStd = 0;
                string sUnit = "", sIdxUnit = "";

                hImg = CIMG.CreateFile(5, sGrid, 0);
                hIdxImg = CIMG.CreateFile(5, sIdx, 0);
                hIpj = CIPJ.Create();
                hIdxIpj = CIPJ.Create();
                hImg.GetIPJ(hIpj);
                hIdxImg.GetIPJ(hIdxIpj);
                hIpj.IGetUnits(ref rFactor, ref sUnit);
                hIdxIpj.IGetUnits(ref rIdxFactor, ref sIdxUnit);
                if (CSTR.iStrcmp(sUnit, sIdxUnit, 0) != 0 || rFactor != rIdxFactor)
                    return BADUNITS;
                if (hIpj.iCoordinateSystemsAreTheSame(hIdxIpj) != 1)
                    return BADPROJECTION;

                CIMU.GridStat(sIdx, ref iGType, ref iNX, ref iNY, ref rGDx, ref rGDy, ref iIdxKX, ref rGX0, ref rGY0, ref rGRot, ref rBase, ref rMult);
                CIMU.GridStat(sGrid, ref iGType, ref iNX, ref iNY, ref rGDx, ref rGDy, ref iKX, ref rGX0, ref rGY0, ref rGRot, ref rBase, ref rMult);
                if (iNX != iCols || iNY != iRows)
                    return BADDIMENSIONS;
                if (Differs(rGDx, rDx) || Differs(rGDy, rDy))
                    return BADCELLSIZE;
                if (Differs(rGX0, rX0) || Differs(rGY0, rY0))
                    return BADORIGIN;
                if (Differs(rGRot, rRot))
                    return BADROTATION;
                if (iKX != iIdxKX)
                    return BADKX;

                CIMU.GridStatExt(sGrid, 1, ref iN, ref iDum, ref rLo, ref rHi, ref rAvg, ref rStd);
                if (iDum > 0)
                    return BADDUMMIES;
                return 0;
            }
            catch (CERROR e)
            {
                Trace.WriteLine(e.Message);
                return -1;
            }
            finally
            {
                if (hImg != null)
                    hImg.Dispose();
                if (hIdxImg != null)
                    hIdxImg.Dispose();
                if (hIpj != null)
                    hIpj.Dispose();
                if (hIdxIpj != null)
                    hIdxIpj.Dispose();
            }
        }

        /// <summary>
        /// True when two header values differ by more than rounding in the grid files.
        /// </summary>
        private static bool Differs(double a, double b)
        {
            return Math.Abs(a - b) > 1e-9 * Math.Max(1.0, Math.Max(Math.Abs(a), Math.Abs(b)));
        }

        /// <summary>
        /// Deletes a temporary grid.
        /// </summary>
        private void DELETEGRID(string sGrid)
        {
            CSYS.iDeleteGridFile(sGrid);
        }

        /// <summary>
        /// Copies a grid to the temporary directory before it is fixed; <paramref name="sBackup"/>
        /// gets the copy's path, for CSYS.RestoreGeoFile.
        /// </summary>
        private void BackupGeoFile(string sGrid, ref string sBackup)
        {
            CSYS.ITempFileName(sGrid, ref sBackup);
            File.Copy(CSYS.LocalPath(sGrid), sBackup, true);
        }
    }
}
