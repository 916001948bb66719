// Plain stand-in for the host's ngaglayer.gx (response of a voxel layer); not the host's program.
using GeoEngine.Core.GXNet;

namespace HostGx
{
    /// <summary>
    /// ngaglayer.gx: the slab response of each column of the voxel NGA_GLAYER/VOX_FILE_NAME,
    /// 2πG·Σ value·dz (G = 6.674e-3: mGal for g/cm³ and metres; dummy cells count 0), written to
    /// NGA_GLAYER/G_OUT_GRD on the voxel's X-Y grid.
    /// </summary>
    internal static class NgaGlayer
    {
        private const double G = 6.674e-3;

        public static int Run()
        {
            string voxelName = string.Empty;
            string output = string.Empty;
            CSYS.GtString("NGA_GLAYER", "VOX_FILE_NAME", ref voxelName);
            CSYS.GtString("NGA_GLAYER", "G_OUT_GRD", ref output);
            VoxelFile voxel = VoxelFile.Read(voxelName);

            GridFile grid = new GridFile
            {
                NX = voxel.NX,
                NY = voxel.NY,
                X0 = voxel.X0,
                Y0 = voxel.Y0,
                DX = voxel.DX,
                DY = voxel.DY,
                Rotation = -voxel.Cs.Azimuth,
                Cs = voxel.Cs.Clone(),
                Values = new double[voxel.NX * voxel.NY]
            };
            double factor = 2.0 * System.Math.PI * G * voxel.DZ * voxel.Cs.Factor;
            for (int k = 0; k < voxel.NZ; k++)
            {
                for (int n = 0; n < grid.Values.Length; n++)
                {
                    double value = voxel.Values[k * grid.Values.Length + n];
                    if (!GridFile.IsDummy(value))
                    {
                        grid.Values[n] += factor * value;
                    }
                }
            }
            grid.Write(output);
            return 0;
        }
    }
}
