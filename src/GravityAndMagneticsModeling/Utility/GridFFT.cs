using System;
using System.Numerics;
using GeoEngine.Core.GXNet;
using MathNet.Numerics.IntegralTransforms;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Fourier transforms of pagers.
    /// </summary>
    public static class GridFFT
    {
        /// <summary>
        /// Forward 2-D transform of an expanded, filled pager, in the layout the native Taylor
        /// routine reads: the pager is reshaped in place to NY rows by 2·NX columns holding F[r, c]
        /// as (real, imaginary) in columns 2c and 2c + 1, unscaled (e^-i, rows then columns).
        /// </summary>
        /// <param name="pg">The pager; its values become their spectrum.</param>
        public static void ForwardPager(ref CPG pg)
        {
            int rows = pg.iNRows();
            int cols = pg.iNCols();

            Complex[,] spectrum = new Complex[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    spectrum[r, c] = new Complex(pg.rGet(r, c), 0.0);
                }
            }
            Transform(spectrum, true);

            pg.ReAllocate(rows, 2 * cols);
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    pg.SetReal(r, 2 * c, spectrum[r, c].Real);
                    pg.SetReal(r, 2 * c + 1, spectrum[r, c].Imaginary);
                }
            }
        }
        /// <summary>
        /// 2-D transform in place, rows then columns; the inverse is scaled by 1/(rows·columns).
        /// The library's own 2-D transform needs a native provider, so the passes are made here.
        /// </summary>
        /// <param name="s">The values, replaced by their transform.</param>
        /// <param name="forward">True for the forward transform (e^-i), false for the inverse.</param>
        public static void Transform(Complex[,] s, bool forward)
        {
            int rows = s.GetLength(0);
            int cols = s.GetLength(1);
            Complex[] line = new Complex[cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    line[c] = s[r, c];
                }
                Run(line, forward);
                for (int c = 0; c < cols; c++)
                {
                    s[r, c] = line[c];
                }
            }
            line = new Complex[rows];
            for (int c = 0; c < cols; c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    line[r] = s[r, c];
                }
                Run(line, forward);
                for (int r = 0; r < rows; r++)
                {
                    s[r, c] = line[r];
                }
            }
        }

        private static void Run(Complex[] line, bool forward)
        {
            if (forward)
            {
                Fourier.Forward(line, FourierOptions.Matlab);
            }
            else
            {
                Fourier.Inverse(line, FourierOptions.Matlab);
            }
        }
    }
}
