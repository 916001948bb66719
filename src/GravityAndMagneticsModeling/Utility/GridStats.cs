using System;
using System.Diagnostics;
using System.Globalization;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Statistics of grids and pagers, written to the trace log.
    /// </summary>
    public static class GridStats
    {
        /// <summary>
        /// Statistics of a grid file. The caller disposes the result.
        /// </summary>
        /// <param name="gridName">Grid file name.</param>
        public static CST GetStatsForGrid(string gridName)
        {
            CST stats = CST.Create();
            CIMU.GridST(gridName, stats);
            return stats;
        }

        /// <summary>
        /// Statistics of a pager. The caller disposes the result.
        /// </summary>
        /// <param name="pg">The pager.</param>
        public static CST GetStatsForPG(CPG pg)
        {
            CST stats = CST.Create();
            pg.Statistics(stats);
            return stats;
        }

        /// <summary>
        /// Writes the minimum, maximum, mean and dummy count to the trace log.
        /// </summary>
        /// <param name="stats">The statistics.</param>
        public static void LogStats(CST stats)
        {
            Trace.WriteLine(string.Format("min/max: {0},{1}  mean: {2}  dummies: {3}",
                PrettyPrint(stats.rGetInfo(3)), PrettyPrint(stats.rGetInfo(4)), PrettyPrint(stats.rGetInfo(6)), stats.rGetInfo(2)));
        }

        /// <summary>
        /// A number for the log: "*" for a dummy, else six significant digits.
        /// </summary>
        /// <param name="value">The number.</param>
        public static string PrettyPrint(double value)
        {
            return value <= -9.9E31 ? "*" : value.ToString("G6", CultureInfo.InvariantCulture);
        }
    }
}
