using System;

using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GravityAndMagneticsModeling.Blakely
{
    /// <summary>
    /// The calculation behind the GBox form: the gravity anomaly (mGal) of a uniform rectangular
    /// prism (density contrast in g/cm³) on a grid of observation points at one elevation.
    /// </summary>
    public class GBoxCoreCalculations
    {
        /// <summary>G in the units that give mGal for g/cm³ and metres (6.674e-11 · 1000 · 1e5).</summary>
        private const double G = 6.674e-3;

        /// <summary>Size of the calculated grid.</summary>
        public GridProperties InputGridProperties = new GridProperties();

        /// <summary>Grid size: nX columns by nY rows.</summary>
        public class GridProperties
        {
            public int nX;
            public int nY;
        }

        private readonly PrismGrid prismGrid = new PrismGrid();
        private double density;

        /// <summary>Reads the grid, the prism and DENSITY from the parameter group.</summary>
        public void LoadAllRequiredProperties(string group)
        {
            prismGrid.Load(group);
            density = CSYS.rGetReal(group, TranslateForm._n("DENSITY"));
            InputGridProperties.nX = prismGrid.NX;
            InputGridProperties.nY = prismGrid.NY;
        }

        public void InitializeCalculationCore()
        {
            prismGrid.Initialize();
        }

        public void CalculateGridResponse()
        {
            prismGrid.Calculate(Gravity);
        }

        public void CreateCalculatedGrid()
        {
            prismGrid.Write();
        }

        /// <summary>Frees the pager; safe to call twice.</summary>
        public void RelaseAllResources()
        {
            prismGrid.Release();
        }

        /// <summary>
        /// The downward attraction at (x, y, z): Gρ times the volume integral of −w/r³, whose
        /// antiderivative is u·ln(v + r) + v·ln(u + r) − w·atan(uv / (wr)).
        /// </summary>
        private double Gravity(double x, double y, double z)
        {
            return G * density * prismGrid.CornerSum(x, y, z, (u, v, w, r) =>
            {
                double term = 0.0;
                if (u != 0)
                {
                    term += u * PrismGrid.LogPlus(v, r, u * u + w * w);
                }
                if (v != 0)
                {
                    term += v * PrismGrid.LogPlus(u, r, v * v + w * w);
                }
                if (w != 0)
                {
                    term -= w * Math.Atan(u * v / (w * r));
                }
                return term;
            });
        }
    }
}
