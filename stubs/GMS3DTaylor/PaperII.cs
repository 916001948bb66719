// Stand-in for the GMS3DTaylor library: Parker's series for the gravity of a layer observed on its
// own surface. Compiled into gmsgxnet (its fields are the project's Utility types).
using System;
using System.Numerics;
using GeoEngine.Core.GXNet;
using Ixritra.GravityAndMagneticsModeling.Utility;

namespace GMS3DTaylor
{
    /// <summary>
    /// Physical constants.
    /// </summary>
    public static class PhysCons
    {
        /// <summary>The gravitational constant in units that give 2πGΔρt in mGal for g/cm³ and m.</summary>
        public static double G = 6.674e-3;
    }

    /// <summary>
    /// Gravity of a layer by Parker's series.
    /// </summary>
    public class PaperII
    {
        private const int MaxTerms = 12;

        public GSGridInfo geoRef;
        public GSGridInfo geoRefSquare;
        public int iAnnularSize;
        public double dAccuracy;
        public double dCellSize;
        public GridExpandAndFill SurfaceExpFill = new GridExpandAndFill();

        /// <summary>A copy of a pager as an array [row, column].</summary>
        public static double[,] daaCPGToArray(CPG pg)
        {
            double[,] a = new double[pg.iNRows(), pg.iNCols()];
            for (int r = 0; r < a.GetLength(0); r++)
            {
                for (int c = 0; c < a.GetLength(1); c++)
                {
                    a[r, c] = pg.rGet(r, c);
                }
            }
            return a;
        }

        /// <summary>A new double pager from an array [row, column].</summary>
        public static CPG oPGArrayToCPG(ref double[,] a)
        {
            CPG pg = CPG.Create(a.GetLength(0), a.GetLength(1), 5);
            for (int r = 0; r < a.GetLength(0); r++)
            {
                for (int c = 0; c < a.GetLength(1); c++)
                {
                    pg.SetReal(r, c, a[r, c]);
                }
            }
            return pg;
        }

        /// <summary>
        /// Gravity (mGal) at each node of a relief h (m, Z up, no dummies) of density contrast
        /// Δρ (g/cm³) that fills the space between the relief and its zero level, observed on the
        /// relief itself. At a node of height h0 it is the slab 2πGΔρh0 less the terrain effect
        /// G Σ Δρ A (1/ρ - 1/√(ρ² + (h - h0)²)) of every other node at horizontal distance ρ.
        /// Nodes within iAnnularSize cells are summed as they are; beyond, the terrain effect is
        /// Parker's series Σ c_n (h - h0)^2n / ρ^(2n+1), each term a sum of convolutions done with
        /// FFTs (periodic over the square, which the caller has expanded and filled), added until a
        /// term is below dAccuracy (mGal) or stops decreasing.
        /// </summary>
        /// <param name="topo">The relief, metres above its minimum.</param>
        /// <param name="density">The density contrast at each node, g/cm³.</param>
        public double[,] daaCalculateGravity(ref double[,] topo, ref double[,] density)
        {
            int rows = topo.GetLength(0);
            int cols = topo.GetLength(1);
            int annulus = iAnnularSize > 0 ? iAnnularSize : 2;
            double accuracy = dAccuracy > 0 ? dAccuracy : 0.005;
            double area = dCellSize * dCellSize;

            // Heights about their mean keep the binomial sums below from losing precision.
            double mean = 0.0;
            foreach (double h in topo)
            {
                mean += h / topo.Length;
            }
            double[,] height = new double[rows, cols];
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    height[r, c] = topo[r, c] - mean;
                    result[r, c] = 2.0 * Math.PI * PhysCons.G * density[r, c] * topo[r, c];
                }
            }

            // Near zone: the nodes within the annulus, one by one.
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    for (int dr = -annulus; dr <= annulus; dr++)
                    {
                        for (int dc = -annulus; dc <= annulus; dc++)
                        {
                            int d2 = dr * dr + dc * dc;
                            if (d2 == 0 || d2 > annulus * annulus)
                            {
                                continue;
                            }
                            int rr = ((r + dr) % rows + rows) % rows;
                            int cc = ((c + dc) % cols + cols) % cols;
                            double rho = dCellSize * Math.Sqrt(d2);
                            double dh = height[rr, cc] - height[r, c];
                            result[r, c] -= PhysCons.G * density[rr, cc] * area * (1.0 / rho - 1.0 / Math.Sqrt(rho * rho + dh * dh));
                        }
                    }
                }
            }

            // Far zone: spectra of Δρ·h^j, j = 0 .. 2 MaxTerms, made as the terms need them.
            Complex[][,] powers = new Complex[2 * MaxTerms + 1][,];
            double previous = double.MaxValue;
            for (int n = 1; n <= MaxTerms; n++)
            {
                Complex[,] kernel = Spectrum(FarKernel(rows, cols, annulus, area, 2 * n + 1));
                double cn = (n % 2 == 1 ? 1.0 : -1.0) * Factorial(2 * n) / (Math.Pow(4.0, n) * Factorial(n) * Factorial(n));
                double[,] term = new double[rows, cols];
                for (int j = 0; j <= 2 * n; j++)
                {
                    if (powers[j] == null)
                    {
                        double[,] p = new double[rows, cols];
                        for (int r = 0; r < rows; r++)
                        {
                            for (int c = 0; c < cols; c++)
                            {
                                p[r, c] = density[r, c] * Math.Pow(height[r, c], j);
                            }
                        }
                        powers[j] = Spectrum(p);
                    }
                    double[,] convolved = Convolve(kernel, powers[j]);
                    double binomial = Factorial(2 * n) / (Factorial(j) * Factorial(2 * n - j));
                    for (int r = 0; r < rows; r++)
                    {
                        for (int c = 0; c < cols; c++)
                        {
                            term[r, c] += binomial * Math.Pow(-height[r, c], 2 * n - j) * convolved[r, c];
                        }
                    }
                }
                double largest = 0.0;
                foreach (double t in term)
                {
                    largest = Math.Max(largest, Math.Abs(PhysCons.G * cn * t));
                }
                if (largest >= previous)
                {
                    break;
                }
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        result[r, c] -= PhysCons.G * cn * term[r, c];
                    }
                }
                previous = largest;
                if (largest < accuracy)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>A / ρ^power beyond the annulus, at the periodic offsets of a grid.</summary>
        private double[,] FarKernel(int rows, int cols, int annulus, double area, int power)
        {
            double[,] k = new double[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    int dr = r <= rows / 2 ? r : r - rows;
                    int dc = c <= cols / 2 ? c : c - cols;
                    int d2 = dr * dr + dc * dc;
                    if (d2 > annulus * annulus)
                    {
                        k[r, c] = area / Math.Pow(dCellSize * Math.Sqrt(d2), power);
                    }
                }
            }
            return k;
        }

        private static double Factorial(int n)
        {
            double f = 1.0;
            for (int i = 2; i <= n; i++)
            {
                f *= i;
            }
            return f;
        }

        /// <summary>2-D forward FFT of a real array.</summary>
        private static Complex[,] Spectrum(double[,] a)
        {
            Complex[,] s = new Complex[a.GetLength(0), a.GetLength(1)];
            for (int r = 0; r < a.GetLength(0); r++)
            {
                for (int c = 0; c < a.GetLength(1); c++)
                {
                    s[r, c] = a[r, c];
                }
            }
            GridFFT.Transform(s, true);
            return s;
        }

        /// <summary>The periodic convolution of two spectra, back in space.</summary>
        private static double[,] Convolve(Complex[,] a, Complex[,] b)
        {
            int rows = a.GetLength(0);
            int cols = a.GetLength(1);
            Complex[,] p = new Complex[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    p[r, c] = a[r, c] * b[r, c];
                }
            }
            GridFFT.Transform(p, false);
            double[,] result = new double[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    result[r, c] = p[r, c].Real;
                }
            }
            return result;
        }
    }
}
