using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Reads and writes grid files as pagers.
    /// </summary>
    public static class GridIO
    {
        public static CPG PagerFromGridfile(string grid)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public static void PagerToGridfile(CPG pg, string templateGrid, string outGrid)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public static void PagerToGridfile(CPG pg, GSGridInfo georef, string outGrid)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public static void CellSizeFromGridfile(string grid, ref double dx, ref double dy)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }
    }
}
