using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Expands a voxel laterally and fills its dummies, as GridExpandAndFill does for grids: the
    /// same margins as the default grid expansion, so that the expanded voxel lies on the expanded
    /// layer grids.
    /// </summary>
    public class VoxelExpandAndFill : IDisposable
    {
        /// <summary>
        /// Expansion in percent of the size, the grids' default (GMSEXPFILL/EXPANSION_PCT).
        /// </summary>
        private const double ExpansionPercent = 10.0;

        private CVOX voxel;
        private double[] values;
        private int nx, ny, nz;
        private int marginX, marginY;
        private double ox, oy, oz;
        private double dx, dy, dz;

        /// <summary>
        /// Reads the voxel.
        /// </summary>
        /// <param name="voxelName">The voxel file.</param>
        public VoxelExpandAndFill(string voxelName)
        {
            voxel = CVOX.Create(voxelName);
            int type = 0, arraySize = 0;
            voxel.GetInfo(ref type, ref arraySize, ref nx, ref ny, ref nz);
            voxel.GetSimpleLocation(ref ox, ref oy, ref oz, ref dx, ref dy, ref dz);
            values = new double[nx * ny * nz];
            voxel.GetData(values);
        }

        /// <summary>
        /// Adds ceil(n * 10 / 200) dummy cells on each side in X and Y, the original in the middle.
        /// </summary>
        public void Expand()
        {
            marginX = (int)Math.Ceiling(nx * ExpansionPercent / 200.0);
            marginY = (int)Math.Ceiling(ny * ExpansionPercent / 200.0);
            int nxe = nx + 2 * marginX;
            int nye = ny + 2 * marginY;
            double[] expanded = new double[nxe * nye * nz];
            for (int n = 0; n < expanded.Length; n++)
            {
                expanded[n] = CSYS.rDUMMY;
            }
            for (int k = 0; k < nz; k++)
            {
                for (int j = 0; j < ny; j++)
                {
                    Array.Copy(values, (k * ny + j) * nx, expanded, (k * nye + j + marginY) * nxe + marginX, nx);
                }
            }

            values = expanded;
            nx = nxe;
            ny = nye;
            ox -= marginX * dx;
            oy -= marginY * dy;
        }

        /// <summary>
        /// Replaces each dummy by the nearest cell of the original (unexpanded) block in its layer
        /// when that one has a value, else by the mean of the layer; a layer with no values stays
        /// dummy.
        /// </summary>
        public void FillDefault()
        {
            int nxo = nx - 2 * marginX;
            int nyo = ny - 2 * marginY;
            double[] filled = (double[])values.Clone();
            for (int k = 0; k < nz; k++)
            {
                double sum = 0.0;
                int count = 0;
                for (int n = k * nx * ny; n < (k + 1) * nx * ny; n++)
                {
                    if (values[n] != CSYS.rDUMMY)
                    {
                        sum += values[n];
                        count++;
                    }
                }
                double mean = count > 0 ? sum / count : CSYS.rDUMMY;

                for (int j = 0; j < ny; j++)
                {
                    for (int i = 0; i < nx; i++)
                    {
                        int n = (k * ny + j) * nx + i;
                        if (values[n] != CSYS.rDUMMY)
                        {
                            continue;
                        }
                        int iEdge = marginX + Math.Min(Math.Max(i - marginX, 0), nxo - 1);
                        int jEdge = marginY + Math.Min(Math.Max(j - marginY, 0), nyo - 1);
                        double edge = values[(k * ny + jEdge) * nx + iEdge];
                        filled[n] = edge != CSYS.rDUMMY ? edge : mean;
                    }
                }
            }
            values = filled;
        }

        /// <summary>
        /// Writes the voxel as it is now.
        /// </summary>
        /// <param name="output">The voxel file to write.</param>
        public void SaveVoxel(string output)
        {
            CVOX.CreateFromArray(output, voxel, nx, ny, nz, ox, oy, oz, values).Dispose();
        }

        public void Dispose()
        {
            if (voxel != null)
            {
                voxel.Dispose();
                voxel = null;
            }
        }
    }
}
