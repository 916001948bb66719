// Stand-in for the SDK's grid utilities that combine and re-orient grid files (CIMU); only what
// the plug-ins call.
namespace GeoEngine.Core.GXNet
{
    public static partial class CIMU
    {
        /// <summary>
        /// Writes g1·m1 + g2·m2 node by node into <paramref name="result"/>; a dummy on either side
        /// gives a dummy. The three grids must have the same dimensions.
        /// </summary>
        public static void GridAdd(CIMG g1, double m1, CIMG g2, double m2, CIMG result)
        {
            if (g1.iNX() != g2.iNX() || g1.iNY() != g2.iNY() || g1.iNX() != result.iNX() || g1.iNY() != result.iNY())
            {
                throw new CERROR("CIMU.GridAdd: the grids have different dimensions.");
            }
            double[] a = g1.Grid.Values, b = g2.Grid.Values;
            for (int i = 0; i < a.Length; i++)
            {
                result.Grid.Values[i] = GridFile.IsDummy(a[i]) || GridFile.IsDummy(b[i]) ? GridFile.Dummy : a[i] * m1 + b[i] * m2;
            }
        }

        /// <summary>
        /// Transposes a grid file in place: rows become columns, NX/NY and DX/DY swap.
        /// </summary>
        public static void GridTrns(string grid, int option)
        {
            GridFile g = GridFile.Read(grid);
            double[] values = new double[g.Values.Length];
            for (int row = 0; row < g.NY; row++)
            {
                for (int col = 0; col < g.NX; col++)
                {
                    values[col * g.NY + row] = g.Values[row * g.NX + col];
                }
            }
            int nx = g.NX;
            double dx = g.DX;
            g.NX = g.NY;
            g.NY = nx;
            g.DX = g.DY;
            g.DY = dx;
            g.Values = values;
            g.Write(grid);
        }
    }
}
