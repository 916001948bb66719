/*
 * Converts a layered model whose horizons are time grids into a depth model, writing new depth
 * grids and rewriting the model's layer settings. CreateDepthModel runs a fixed sequence. It reads
 * the time grid names into TimeModelGrids and renames the model. It then builds a constant datum
 * grid, the first depth horizon, each later horizon from the one before it, and a final bottom
 * grid. Each step registers its output under the next SURF_ index and resets that layer's density.
 * prevInGridName carries the last time grid name into the final step.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixritra.GX.Controls.Helpers;
using Ixritra.Desktop.GXNet;
using Ixritra.GravityAndMagneticsModeling.UnitConversions;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.TimeToDepth
{
    /// <summary>
    /// DepthModelName and DepthGridPrefixes are read during CreateDepthModel, so set them before
    /// calling it.
    /// </summary>
    internal class TimeToDepthModelConverter : NoTranslateClass
    {
        private const int GS_DOUBLE = 5;
        private const int IMG_FILE_READONLY = 0;

        public string DepthModelName { get; set; }
        public string DepthGridPrefixes { get; set; }
        /// <summary>
        /// Backed by the NLAYERS setting, not a field. CreateDepthModel reads it at the start and
        /// raises it at the end, so its value depends on when it is read.
        /// </summary>
        public int ModelLayers
        {
            get { return CSYS.iGetInt(_n("NGA_3MODEL"), _n("NLAYERS")); }
            set { CSYS.SetString(_n("NGA_3MODEL"), _n("NLAYERS"), value.ToString()); }
        }
        
        private string[] TimeModelGrids;
        private string prevInGridName;
        /// <summary>
        /// The time-unit factor is kept as text so it can go straight into the grid formulas, e.g.
        /// "0.001" for milliseconds.
        /// </summary>
        private string TimeMultiplier;

        /// <summary>
        /// Velocity of layer i; every converter halves it before use.
        /// </summary>
        private double getVelocity(int i)
        {
            return CSYS.rGetReal(_n("NGA_3MODEL"), String.Format(_n("VEL_{0}"), i));
        }

        private void getLayerGridName(int i, ref string gridName)
        {
            CSYS.GtString(_n("NGA_E3GRID"), String.Format(_n("SURF_{0}"), i), ref gridName);
        }

        /// <summary>
        /// Puts DepthGridPrefixes in front of the file-name part only, so the depth grid sits
        /// beside its time grid. For example, prefix "D_" turns "C:\g\t1.grd" into "C:\g\D_t1.grd"
        /// and "t1.grd" into "D_t1.grd".
        /// </summary>
        private void addGridPrefix(ref string gridName)
        {
            int pos = gridName.LastIndexOf('\\');
            if (pos != -1)
            {
                gridName = gridName.Insert(pos + 1, DepthGridPrefixes);
            }
            else
            {
                gridName = DepthGridPrefixes + gridName;
            }
        }

        /// <summary>
        /// Returns false when a CERROR or CREFERENCE_ERROR is raised. Grids and settings written
        /// before the failure stay as they are, and MODEL_TYPE is left unchanged.
        /// </summary>
        public bool CreateDepthModel()
        {
            try
            {
                // Saving comes before the rename and before any setting is rewritten.
                Model.ModelG3D.Save();

                createTimeGridArray();
                Model.ModelG3D.ChangeModelName(DepthModelName);

                // Set before the horizon steps, because all three formulas embed it.
                TimeMultiplier = timeUnits;
                createInitialDepthHorizon();
                convertTimeHorizonsToDepthHorizons();
                createFinalDepthHorizonAndBottom();

                CSYS.SetInt(_n("NGA_3MODEL"), _n("MODEL_TYPE"), 1);
            }
            catch (CERROR e)
            {
                System.Diagnostics.Trace.TraceInformation(e.Message + e.StackTrace);
                return false;
            }
            catch (CREFERENCE_ERROR e)
            {
                System.Diagnostics.Trace.TraceInformation(e.Message + e.StackTrace);
                return false;
            }

            return true;
        }

        private void createTimeGridArray()
        {
            // One name per layer, read from SURF_0 up to SURF_{NLAYERS-1} before the later steps
            // overwrite those settings.
            TimeModelGrids = new string[ModelLayers];
            for (int i = 0; i < TimeModelGrids.Length; i++)
            {
                getLayerGridName(i, ref TimeModelGrids[i]);
                System.Diagnostics.Debugger.Log(1, _n("Info"), TimeModelGrids[i]);
            }
        }

        /// <summary>
        /// Writes "&lt;prefix&gt;datum.grd", a grid shaped like the first time grid but holding the
        /// constant Datum everywhere. It registers that grid as both IDX and SURF_0.
        /// </summary>
        private void createDatumGrid()
        {
            CIMG inGrid = null;
            CIMG outGrid = null;

            string inGridName = TimeModelGrids[0];
            // Seeds prevInGridName for the final step when the conversion loop does not run, as
            // with a single layer.
            prevInGridName = inGridName;

            inGrid = CIMG.CreateFile(GS_DOUBLE, inGridName, IMG_FILE_READONLY);
            inGridName = String.Format(_n("{0}datum.grd"), DepthGridPrefixes);

            CSYS.SetString(_n("NGA_E3GRID"), _n("IDX"), inGridName);
            CSYS.SetString(_n("NGA_E3GRID"), _n("SURF_0"), inGridName);

            outGrid = CIMG.CreateOutFile(GS_DOUBLE, inGridName, inGrid);

            CIEXP iexp = CIEXP.Create();
            iexp.AddGrid(inGrid, _n("TH1"));
            iexp.AddGrid(outGrid, _n("DH0"));
            string str = String.Format(_n("DH0 = {0};"), Datum);
            iexp.DoFormula(str, str.Length + 1);
            inGrid.Dispose();
            outGrid.Dispose();
            iexp.Dispose();

            UpdateDensityOfLayer(0);
        }

        /// <summary>
        /// DH1 = Datum - TH1*factor*VEL_0/2. For example, Datum 0, TH1 1000 ms (factor 0.001) and
        /// VEL_0 2000 give 0 - 1000*0.001*1000 = -1000, so values fall below the datum as time
        /// grows.
        /// </summary>
        private void createInitialDepthHorizon()
        {
            createDatumGrid();

            CIMG inGrid = null;
            CIMG outGrid = null;
            string inGridName = TimeModelGrids[0];

            inGrid = CIMG.CreateFile(GS_DOUBLE, inGridName, IMG_FILE_READONLY);

            addGridPrefix(ref inGridName);
            CSYS.SetString(_n("NGA_E3GRID"), _n("SURF_1"), inGridName);
            UpdateDensityOfLayer(1);
            outGrid = CIMG.CreateOutFile(GS_DOUBLE, inGridName, inGrid);

            CIEXP iexp = CIEXP.Create();
            iexp.AddGrid(inGrid, _n("TH1"));
            iexp.AddGrid(outGrid, _n("DH1"));

            double velocity = getVelocity(0) / 2.0;
            // Invariant culture keeps the decimal separator a dot whatever the locale, so the
            // expression parses.
            string str = String.Format(CultureInfo.InvariantCulture, _n("DH1 = {0}-(TH1*{1}*{2});"), Datum, TimeMultiplier, velocity);
            iexp.DoFormula(str, str.Length + 1);
            inGrid.Dispose();
            outGrid.Dispose();
            iexp.Dispose();
        }

        /// <summary>
        /// Surface j = i + 1 gets the previous depth minus (THn - THnp) times factor times VEL_i/2.
        /// Each pass reads the depth grid written by the pass before it (or by
        /// createInitialDepthHorizon), so passes must run in order. With NLAYERS 3, i runs 1..2 and
        /// writes SURF_2 and SURF_3.
        /// </summary>
        public void convertTimeHorizonsToDepthHorizons()
        {
            string inGridName = new string(' ', 1040); // blank string
            int numLayers = ModelLayers;

            // convert following grids
            for (int i = 1, j = 2; i <= numLayers - 1; i++, j++)
            {
                CIEXP iexp = CIEXP.Create();

                // previous time grid 
                CIMG THnp = CIMG.CreateFile(GS_DOUBLE, TimeModelGrids[i - 1], IMG_FILE_READONLY);
                iexp.AddGrid(THnp, _n("THnp"));

                // previous depth grid
                prevInGridName = TimeModelGrids[i - 1];
                addGridPrefix(ref prevInGridName);
                CIMG DHnp = CIMG.CreateFile(GS_DOUBLE, prevInGridName, IMG_FILE_READONLY);
                iexp.AddGrid(DHnp, _n("DHnp"));

                // grid of interest
                inGridName = TimeModelGrids[i];
                CIMG THn = CIMG.CreateFile(GS_DOUBLE, inGridName, IMG_FILE_READONLY);
                iexp.AddGrid(THn, _n("THn"));

                // After the last pass this holds the last time grid name, unprefixed, which
                // createFinalDepthHorizonAndBottom relies on.
                prevInGridName = inGridName;
                addGridPrefix(ref inGridName);

                CSYS.SetString(_n("NGA_E3GRID"), String.Format(_n("SURF_{0}"), j), inGridName);

                UpdateDensityOfLayer(j);
                // depth grid
                CIMG DHn = CIMG.CreateOutFile(GS_DOUBLE, inGridName, THn);
                iexp.AddGrid(DHn, _n("DHn"));

                double velocity = getVelocity(i) / 2.0;
                string str = String.Format(CultureInfo.InvariantCulture, _n("DHn = DHnp-((THn-THnp)*{0}*{1});"), TimeMultiplier, velocity);
                iexp.DoFormula(str, str.Length + 1);
                THn.Dispose();
                DHn.Dispose();
                DHnp.Dispose();
                THnp.Dispose();
                iexp.Dispose();
            }
        }

        /// <summary>
        /// Extends the last horizon down to MAX_TIME using the velocity below it, then sets ZBOTTOM
        /// and NLAYERS. With NLAYERS 3 it reads VEL_3, writes SURF_4 and leaves NLAYERS at 5.
        /// </summary>
        private void createFinalDepthHorizonAndBottom()
        {
            int numLayers = ModelLayers;
            CIEXP iexp = CIEXP.Create();

            // previous time grid 
            CIMG THnp = CIMG.CreateFile(GS_DOUBLE, prevInGridName, IMG_FILE_READONLY);
            iexp.AddGrid(THnp, _n("THnp"));

            // previous depth grid
            addGridPrefix(ref prevInGridName);
            CIMG DHnp = CIMG.CreateFile(GS_DOUBLE, prevInGridName, IMG_FILE_READONLY);
            iexp.AddGrid(DHnp, _n("DHnp"));

            // grid of interest
            CIMG dmax = CIMG.CreateOutFile(GS_DOUBLE, String.Format(_n("{0}dmax.grd"), DepthGridPrefixes), DHnp);

            // Calculate velocity for layer after the last layer
            double velocity = getVelocity(numLayers) / 2.0;

            numLayers++;
            CSYS.SetString(_n("NGA_E3GRID"), String.Format(_n("SURF_{0}"), numLayers), String.Format(_n(@".\{0}dmax.grd"), DepthGridPrefixes));
            UpdateDensityOfLayer(numLayers);

            iexp.AddGrid(dmax, _n("DHmax"));

            // Get the max time recorded in the model
            double MaxTime = CSYS.rGetReal(_n("NGA_3MODEL"), _n("MAX_TIME"));

            string str = String.Format(CultureInfo.InvariantCulture, _n("DHmax = DHnp-(({0}-THnp)*{1}*{2});"), MaxTime, TimeMultiplier, velocity);
            iexp.DoFormula(str, str.Length + 1);
            dmax.Dispose();
            DHnp.Dispose();
            THnp.Dispose();
            iexp.Dispose();

            // Get the min grid value (deepest point) rounded off upto 3 decimal points. Additional decimals can cause issue in D3 model
            // where they are ending up specifying a depth value less than the depth of the grid with max depth.
            int iItems = 0, iDummies = 0;
            double Min = 0, Max = 0, Mean = 0, Sdev = 0;
            CIMU.GridStatExt(String.Format(_n("{0}dmax.grd"), DepthGridPrefixes), 1, ref iItems, ref iDummies, ref Min, ref Max, ref Mean, ref Sdev);
            // Stepping one unit down before cutting decimals keeps ZBOTTOM below the deepest
            // point. For example, -2345.67891 becomes -2346.67891, then "-2346.678"; cutting
            // raises a negative value by under 0.001.
            Min--;
            string zBottom = Min.ToString(CultureInfo.InvariantCulture);
            int lastPos = zBottom.LastIndexOf(".");
            if (lastPos != -1)
            {
                int countOfDecimalPoints = zBottom.Length - lastPos;
                // The count includes the dot, so more than 4 means more than three decimals;
                // Remove keeps the dot plus three digits.
                if (countOfDecimalPoints > 4)
                {
                    zBottom = zBottom.Remove(lastPos + 4, zBottom.Length - lastPos - 4);
                }
            }
            CSYS.SetString(_n("NGA_3MODEL"), _n("ZBOTTOM"), zBottom);

            // Add one past theg ModelLayer used 
            ModelLayers = numLayers + 1;
        }

        /// <summary>
        /// Factor from the model's TIME_UNITS to seconds, as text. Matching ignores case, and any
        /// unrecognised unit gives "1.0".
        /// </summary>
        public string timeUnits
        {
            get
            {
                string ModelTimeUnits = new string(' ', 1040);
                CSYS.GtString(_n("NGA_3MODEL"), _n("TIME_UNITS"), ref ModelTimeUnits);

                if (String.Compare(ModelTimeUnits, _n("s (seconds)"), true) == 0)
                    return "1.0";
                if (String.Compare(ModelTimeUnits, _n("ms (milli seconds)"), true) == 0)
                    return TimeUnitConversionFactors.Milli2Second.ToString(CultureInfo.InvariantCulture);
                if (String.Compare(ModelTimeUnits, _n("µs (micro seconds)"), true) == 0)
                    return TimeUnitConversionFactors.Micro2Second.ToString(CultureInfo.InvariantCulture);
                return "1.0";      // default to Second conversions
            }
        }

        public int Datum { get { return CSYS.iGetInt(_n("NGA_3MODEL"), _n("TIME_DATUM")); } }

        /// <summary>
        /// The layer number is one more than the surface index, so surface 0 sets DENSRC_1 to "1"
        /// and DEN_1 to "0".
        /// </summary>
        private void UpdateDensityOfLayer(int surfaceIndex)
        {
            int layer = surfaceIndex + 1;
            CSYS.SetString(_n("NGA_3MODEL"), String.Format(_n("DENSRC_{0}"), layer), _n("1"));
            CSYS.SetString(_n("NGA_3MODEL"), String.Format(_n("DEN_{0}"), layer), _n("0"));
        }
    }
}
