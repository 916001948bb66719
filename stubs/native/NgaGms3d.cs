// Plain stand-in for the host's native nga_gms3d.dll, managed half: libnga_gms3d.so (nga_gms3d.c)
// hands each TaylorLevel2Draped call to Continue here. Not the host's code.
using System;
using System.Globalization;
using System.Numerics;
using System.Runtime.InteropServices;
using GeoEngine.Core.GXNet;
using MathNet.Numerics.IntegralTransforms;

namespace HostNative
{
    /// <summary>
    /// Taylor-series continuation from a level to a draped surface. The grid pager holds the
    /// spectrum GridFFT.ForwardPager made of the expanded, filled input: NY rows by 2·NX columns,
    /// F[r, c] as (real, imaginary) in columns 2c and 2c + 1, unscaled. The target pager holds the
    /// height of each target node above the starting level, on the input grid's nodes, which lie
    /// centred in the expanded grid (as GridExpandAndFill places them). The result replaces the
    /// grid pager's contents, on the target's nodes.
    /// </summary>
    internal static class NgaGms3d
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int TaylorHandler(IntPtr geo, ref int logWA, ref int targetPG, ref int gridPG, int terms, ref double dx, ref double dy);

        [DllImport("libnga_gms3d.so", EntryPoint = "gx_set_callback")]
        private static extern void SetCallback(TaylorHandler handler);

        /// <summary>Kept alive for as long as the native library may call it.</summary>
        private static TaylorHandler handler;

        /// <summary>Hands the native library its handler, once.</summary>
        public static void Register()
        {
            if (handler == null)
            {
                handler = Continue;
                SetCallback(handler);
            }
        }

        /// <summary>
        /// f(z0 + h) = Σ_{n &lt; terms} (-h)ⁿ/n! · Dₙ, Dₙ the inverse transform of |k|ⁿ·F (the n-th
        /// derivative downwards; Z is up, so a field above its sources falls off upwards). 0 done,
        /// -1 failed (the reason goes to the log).
        /// </summary>
        private static int Continue(IntPtr geo, ref int logWA, ref int targetPG, ref int gridPG, int terms, ref double dx, ref double dy)
        {
            CWA log = Handles.Get<CWA>(logWA);
            try
            {
                CPG target = Handles.Get<CPG>(targetPG);
                CPG grid = Handles.Get<CPG>(gridPG);
                int rows = grid.iNRows();
                int cols = grid.iNCols() / 2;
                int outRows = target.iNRows();
                int outCols = target.iNCols();
                int row0 = (rows - outRows) / 2;
                int col0 = (cols - outCols) / 2;
                Log(log, string.Format(CultureInfo.InvariantCulture, "TaylorLevel2Draped: {0} terms, spectrum {1} x {2}, target {3} x {4}, cell {5} x {6}", terms, cols, rows, outCols, outRows, dx, dy));

                Complex[,] spectrum = new Complex[rows, cols];
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        spectrum[r, c] = new Complex(grid[r, 2 * c], grid[r, 2 * c + 1]);
                    }
                }
                double[,] k = Wavenumbers(rows, cols, dx, dy);

                double[] result = new double[outRows * outCols];
                double factorial = 1.0;
                for (int n = 0; n < terms; n++)
                {
                    factorial *= Math.Max(n, 1);
                    Complex[,] derivative = new Complex[rows, cols];
                    for (int r = 0; r < rows; r++)
                    {
                        for (int c = 0; c < cols; c++)
                        {
                            derivative[r, c] = spectrum[r, c] * Math.Pow(k[r, c], n);
                        }
                    }
                    Inverse(derivative);
                    for (int r = 0; r < outRows; r++)
                    {
                        for (int c = 0; c < outCols; c++)
                        {
                            double h = target[r, c];
                            result[r * outCols + c] = GridFile.IsDummy(h) ? GridFile.Dummy : result[r * outCols + c] + Math.Pow(-h, n) / factorial * derivative[row0 + r, col0 + c].Real;
                        }
                    }
                }

                grid.ReAllocate(outRows, outCols);
                Array.Copy(result, grid.Data, result.Length);
                return 0;
            }
            catch (Exception ex)
            {
                Log(log, "TaylorLevel2Draped failed: " + ex.Message);
                return -1;
            }
        }

        /// <summary>|k| in radians per unit length for each node of the spectrum.</summary>
        private static double[,] Wavenumbers(int rows, int cols, double dx, double dy)
        {
            double[,] k = new double[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                double ky = 2.0 * Math.PI * (r <= rows / 2 ? r : r - rows) / (rows * dy);
                for (int c = 0; c < cols; c++)
                {
                    double kx = 2.0 * Math.PI * (c <= cols / 2 ? c : c - cols) / (cols * dx);
                    k[r, c] = Math.Sqrt(kx * kx + ky * ky);
                }
            }
            return k;
        }

        /// <summary>Scaled inverse 2-D transform in place: rows, then columns.</summary>
        private static void Inverse(Complex[,] a)
        {
            int rows = a.GetLength(0);
            int cols = a.GetLength(1);
            Complex[] line = new Complex[cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    line[c] = a[r, c];
                }
                Fourier.Inverse(line, FourierOptions.Matlab);
                for (int c = 0; c < cols; c++)
                {
                    a[r, c] = line[c];
                }
            }
            line = new Complex[rows];
            for (int c = 0; c < cols; c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    line[r] = a[r, c];
                }
                Fourier.Inverse(line, FourierOptions.Matlab);
                for (int r = 0; r < rows; r++)
                {
                    a[r, c] = line[r];
                }
            }
        }

        private static void Log(CWA log, string text)
        {
            if (log != null)
            {
                log.Puts(text);
                log.NewLine();
            }
        }
    }
}
