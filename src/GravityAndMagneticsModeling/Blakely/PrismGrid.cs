using System;

using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GravityAndMagneticsModeling.Blakely
{
    /// <summary>
    /// What the GBox and MBox calculations share: the uniform rectangular prism and the grid of
    /// observation points read from the form's parameter group, the calculated values in a pager,
    /// and the output grid file. Coordinates are in metres, Z positive up.
    /// </summary>
    internal class PrismGrid
    {
        public int NX;
        public int NY;

        private double x0, y0, dx, dy, rotation, elevation;
        private double[] xs, ys, zs;
        private string inputGrid = string.Empty;
        private string outputGrid = string.Empty;
        private CPG pager;

        /// <summary>
        /// Reads the grid, the prism and the file names. With INPUT_GRID_FILENAME set, the grid's
        /// geometry comes from that grid, as the form shows it.
        /// </summary>
        public void Load(string group)
        {
            NX = CSYS.iGetInt(group, TranslateForm._n("NX"));
            NY = CSYS.iGetInt(group, TranslateForm._n("NY"));
            dx = CSYS.rGetReal(group, TranslateForm._n("DX"));
            dy = CSYS.rGetReal(group, TranslateForm._n("DY"));
            rotation = CSYS.rGetReal(group, TranslateForm._n("ROTATION"));
            elevation = CSYS.rGetReal(group, TranslateForm._n("ELEVATION_Z"));
            x0 = CSYS.rGetReal(group, TranslateForm._n("ORIGIN_X_DOUBLE"));
            y0 = CSYS.rGetReal(group, TranslateForm._n("ORIGIN_Y_DOUBLE"));
            xs = new double[] { CSYS.rGetReal(group, TranslateForm._n("PRISM_X1")), CSYS.rGetReal(group, TranslateForm._n("PRISM_X2")) };
            ys = new double[] { CSYS.rGetReal(group, TranslateForm._n("PRISM_Y1")), CSYS.rGetReal(group, TranslateForm._n("PRISM_Y2")) };
            zs = new double[] { CSYS.rGetReal(group, TranslateForm._n("PRISM_Z1")), CSYS.rGetReal(group, TranslateForm._n("PRISM_Z2")) };
            CSYS.GtString(group, TranslateForm._n("INPUT_GRID_FILENAME"), ref inputGrid);
            CSYS.GtString(group, TranslateForm._n("OUTPUT_GRID_FILENAME"), ref outputGrid);

            if (inputGrid.Length > 0)
            {
                int type = 0;
                int kx = 0;
                double baseValue = 0.0;
                double multiplier = 1.0;
                CIMU.GridStat(inputGrid, ref type, ref NX, ref NY, ref dx, ref dy, ref kx, ref x0, ref y0, ref rotation, ref baseValue, ref multiplier);
            }
        }

        /// <summary>A pager of NY rows by NX columns for the results.</summary>
        public void Initialize()
        {
            pager = CPG.Create(NY, NX, 5);
        }

        /// <summary>
        /// The response at every node. Node (column i, row j) lies i·DX along the grid's X axis,
        /// turned ROTATION degrees counter-clockwise, and j·DY along its Y axis from the origin.
        /// </summary>
        public void Calculate(Func<double, double, double, double> response)
        {
            double cos = Math.Cos(rotation * Math.PI / 180.0);
            double sin = Math.Sin(rotation * Math.PI / 180.0);
            for (int row = 0; row < NY; row++)
            {
                for (int col = 0; col < NX; col++)
                {
                    double x = x0 + col * dx * cos - row * dy * sin;
                    double y = y0 + col * dx * sin + row * dy * cos;
                    pager.SetReal(row, col, response(x, y, elevation));
                }
            }
        }

        /// <summary>
        /// Writes the results to the output grid, on the input grid's georeference when one is set.
        /// </summary>
        public void Write()
        {
            CIMG template = null;
            CIMG output = null;
            try
            {
                if (inputGrid.Length > 0)
                {
                    template = CIMG.CreateFile(5, inputGrid, 0);
                    output = CIMG.CreateOutFile(5, outputGrid, template);
                }
                else
                {
                    output = CIMG.CreateNewFile(5, 1, NX, NY, outputGrid);
                    output.SetInfo(dx, dy, x0, y0, rotation);
                }
                output.SetPG(pager);
            }
            finally
            {
                if (output != null)
                {
                    output.Dispose();
                }
                if (template != null)
                {
                    template.Dispose();
                }
            }
        }

        /// <summary>Frees the pager; a second call does nothing.</summary>
        public void Release()
        {
            if (pager != null)
            {
                pager.Dispose();
                pager = null;
            }
        }

        /// <summary>
        /// The sum over the prism's eight corners of μ·term(u, v, w, r), where (u, v, w) runs from
        /// the point (x, y, z) to the corner, r is its length and μ is the product of +1 for each
        /// upper and −1 for each lower bound: a volume integral over the prism from an
        /// antiderivative in u, v and w.
        /// </summary>
        public double CornerSum(double x, double y, double z, Func<double, double, double, double, double> term)
        {
            double sum = 0.0;
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        double u = xs[i] - x;
                        double v = ys[j] - y;
                        double w = zs[k] - z;
                        double mu = (i + j + k) % 2 == 1 ? 1.0 : -1.0;
                        sum += mu * term(u, v, w, Math.Sqrt(u * u + v * v + w * w));
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// ln(a + r) for r = √(a² + rest²), written as ln(rest² / (r − a)) when a &lt; 0 so that no
        /// precision is lost. On the line rest = 0 (a point straight above a vertical edge) ln(rest²)
        /// is held at ln(1e-300): it enters at both ends of that edge with opposite signs and cancels.
        /// </summary>
        public static double LogPlus(double a, double r, double rest2)
        {
            return a >= 0 ? Math.Log(a + r) : Math.Log(Math.Max(rest2, 1e-300) / (r - a));
        }

        /// <summary>atan(n / d), 0 when n is 0 (the limit the corner sums need).</summary>
        public static double Atan(double n, double d)
        {
            return n == 0 ? 0.0 : Math.Atan(n / d);
        }
    }
}
