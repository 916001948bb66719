using System;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Helpers for two-dimensional arrays.
    /// </summary>
    public static class ArrayTools
    {
        /// <summary>
        /// Minimum and maximum of the array's values, dummies (-1e32) left out.
        /// </summary>
        /// <param name="a">The array.</param>
        /// <param name="min">Set to the minimum.</param>
        /// <param name="max">Set to the maximum.</param>
        public static void daaRange(ref double[,] a, ref double min, ref double max)
        {
            foreach (double value in a)
            {
                if (value <= -9.9E31)
                {
                    continue;
                }
                min = Math.Min(min, value);
                max = Math.Max(max, value);
            }
        }
    }
}
