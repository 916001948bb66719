using System;
using System.Numerics;
using GeoEngine.Core.GXNet;
using GMS3DTaylor;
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
        /// routine reads: the pager is replaced by one of NY rows by 2·NX columns holding F[r, c]
        /// as (real, imaginary) in columns 2c and 2c + 1, unscaled (e^-i, rows then columns).
        /// The old pager is disposed.
        /// </summary>
        /// <param name="pg">The pager; replaced by its spectrum.</param>
        public static void ForwardPager(ref CPG pg)
        {
            double[,] values = PaperII.daaCPGToArray(pg);
            int rows = values.GetLength(0);
            int cols = values.GetLength(1);

            Complex[,] spectrum = new Complex[rows, cols];
            Complex[] line = new Complex[cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    line[c] = new Complex(values[r, c], 0.0);
                }
                Fourier.Forward(line, FourierOptions.Matlab);
                for (int c = 0; c < cols; c++)
                {
                    spectrum[r, c] = line[c];
                }
            }
            line = new Complex[rows];
            for (int c = 0; c < cols; c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    line[r] = spectrum[r, c];
                }
                Fourier.Forward(line, FourierOptions.Matlab);
                for (int r = 0; r < rows; r++)
                {
                    spectrum[r, c] = line[r];
                }
            }

            double[,] packed = new double[rows, 2 * cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    packed[r, 2 * c] = spectrum[r, c].Real;
                    packed[r, 2 * c + 1] = spectrum[r, c].Imaginary;
                }
            }
            CPG transformed = PaperII.oPGArrayToCPG(ref packed);
            pg.Dispose();
            pg = transformed;
        }
    }
}
