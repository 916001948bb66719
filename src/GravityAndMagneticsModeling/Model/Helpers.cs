/*
 * GridInMap reports whether a grid file is the first image of any aggregate in a map, and ReZone
 * hands a grid name to two GX scripts run one after the other. GridInMap works on the current map:
 * it loads the named map first when iSearch is 1, locks the map with redraw turned off, and walks
 * the map's aggregate list. Both the searched name and each aggregate's grid name are made
 * absolute and stripped of qualifiers, then compared without regard to case. The finally block
 * releases every object it created and unlocks the map, even when the search fails partway.
 */
using System;
using Ixritra.GX.Controls.Helpers;
using GeoEngine.Core.GXNet;
using Ixritra.Desktop.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Model
{
	internal class Helpers : NoTranslateClass
	{
        /// <summary>
        /// Only an iSearch of 1 loads Map; any other value ignores Map and searches whatever map is
        /// current. The result is true as soon as one aggregate matches, and false when the list is
        /// empty or nothing matches.
        /// </summary>
        public static Boolean GridInMap(String gridName, String Map, Int32 iSearch)
        {
            CEMAP oCEMAP = null;
            CMAP oCMAP = null;
            CAGG oCAGG = null;
            CLST oCLST = null;
            CVV oCVV = null;
            Boolean ok = false;
            String sGridToFind = "";
            String sAGGName = "";
            String sGridName = "";
            String sAGGGridName = "";
            Boolean found = false;

            try
            {
                if (iSearch == 1) CEMAP.Load(Map);

                oCEMAP = CEMAP.CurrentIfExists();

                // The lock is held for the whole scan and released only by UnLock in the finally
                // block.
                oCMAP = oCEMAP.Lock();
                oCEMAP.SetRedrawFlag(0);

                ok = false;

                oCLST = CLST.Create(1024);
                oCVV = CVV.CreateExt(-1024 - 16, 0);

                oCMAP.AGGList(oCLST, 0);

                // The same two normalising steps are applied to each aggregate's grid name below,
                // so the comparison sees both names in one form.
                CSYS.IAbsoluteFileName(gridName, ref sGridToFind);
                FileUtil.strStripQualifiers(ref sGridToFind);

                for (Int32 i = 0; i < oCLST.iSize(); i++)
                {
                    oCLST.GtItem(0, i, ref sAGGName);

                    // The previous aggregate is released before it is replaced; the last one is
                    // released below.
                    if (oCAGG != null) oCAGG.Dispose();
                    oCAGG = CAGG.CreateMap(oCMAP, sAGGName);
                    {
                        oCVV.SetLen(0);
                        oCAGG.iListImg(oCVV);
                        // The grid name is the first entry of this aggregate's own image list.
                        oCVV.IGetString(0, ref sGridName);
                    }

                    CSYS.IAbsoluteFileName(sGridName, ref sAGGGridName);
                    FileUtil.strStripQualifiers(ref sAGGGridName);

                    // The comparison ignores case, and the first match ends the loop, leaving that
                    // aggregate for the finally block to dispose.
                    if (String.Compare(sGridToFind, sAGGGridName, true) == 0)
                    {
                        found = true;
                        break;
                    }
                }
            }
            finally
            {
                if (oCVV != null) oCVV.Dispose();
                if (oCLST != null) oCLST.Dispose();
                // Only the last aggregate is left to dispose here; each earlier one was disposed
                // in the loop.
                if (oCAGG != null) oCAGG.Dispose();

                if (oCEMAP != null)
                {
                    oCEMAP.UnLock();
                    if (ok) oCEMAP.Redraw();
                }
            }

            return found;
        }

        /// <summary>
        /// The grid name goes into the NGA_3REZONE settings group and interactive mode is switched
        /// off, which this method does not restore. gms3rezone.gx runs only when gms3regmap.gx
        /// returns 0.
        /// </summary>
        public static void ReZone(String sGrd)
        {
            CSYS.SetString("NGA_3REZONE", "GRIDNAME", sGrd);
            CSYS.SetInteractive(0);
		    if (CSYS.iRunGX("gms3regmap.gx") == 0)
                CSYS.iRunGX("gms3rezone.gx");
        }
	}
}
