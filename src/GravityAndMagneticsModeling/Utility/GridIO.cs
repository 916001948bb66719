using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Reads and writes grid files as pagers.
    /// </summary>
    public static class GridIO
    {
        /// <summary>
        /// The whole grid in a new pager of NY rows by NX columns; the caller disposes it.
        /// </summary>
        /// <param name="grid">Grid file name.</param>
        public static CPG PagerFromGridfile(string grid)
        {
            CIMG img = null;
            try
            {
                img = CIMG.CreateFile(5, grid, 0);
                CPG pg = CPG.Create(img.iNY(), img.iNX(), 5);
                img.GetPG(pg);
                return pg;
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes (or overwrites) a grid file from a pager, with the georeference of a template grid.
        /// </summary>
        /// <param name="pg">The pager.</param>
        /// <param name="templateGrid">Grid whose origin, cell size, rotation and coordinate system are used.</param>
        /// <param name="outGrid">Output grid file name.</param>
        public static void PagerToGridfile(CPG pg, string templateGrid, string outGrid)
        {
            using (GSGridInfo georef = new GSGridInfo(templateGrid))
            {
                PagerToGridfile(pg, georef, outGrid);
            }
        }

        /// <summary>
        /// Writes (or overwrites) a grid file from a pager, with an explicit georeference; the grid
        /// takes the pager's size.
        /// </summary>
        /// <param name="pg">The pager.</param>
        /// <param name="georef">Origin, cell size, rotation and coordinate system.</param>
        /// <param name="outGrid">Output grid file name.</param>
        public static void PagerToGridfile(CPG pg, GSGridInfo georef, string outGrid)
        {
            CIMG img = null;
            try
            {
                img = CIMG.CreateNewFile(5, 1, pg.iNCols(), pg.iNRows(), outGrid);
                img.SetInfo(georef.DX, georef.DY, georef.X0, georef.Y0, georef.Rotation);
                img.SetIPJ(georef.oIPJ);
                img.SetPG(pg);
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }
        }

        /// <summary>
        /// The cell sizes of a grid file.
        /// </summary>
        /// <param name="grid">Grid file name.</param>
        /// <param name="dx">Set to the cell size along X.</param>
        /// <param name="dy">Set to the cell size along Y.</param>
        public static void CellSizeFromGridfile(string grid, ref double dx, ref double dy)
        {
            using (GSGridInfo info = new GSGridInfo(grid))
            {
                dx = info.DX;
                dy = info.DY;
            }
        }
    }
}
