// Plain stand-in for the host's VoxelSection GX of geogxnet.dll (a section grid through a voxel);
// not the host's program.
using GeoEngine.Core.GXNet;

namespace HostGx
{
    /// <summary>
    /// geogxnet.dll(Ixritra.GX.VoxUtils.VoxelSection;Run): the section of the voxel
    /// VOXLINESECTIONGRID/VOXEL along its middle row, as a grid of distance (X, from 0) by
    /// elevation (Y, from the bottom cell), written to VOXLINESECTIONGRID/GRID and named in
    /// OUTPUT_GRIDS.
    /// </summary>
    internal static class VoxelSection
    {
        public static int Run()
        {
            string voxelName = string.Empty;
            string output = string.Empty;
            CSYS.GtString("VOXLINESECTIONGRID", "VOXEL", ref voxelName);
            CSYS.GtString("VOXLINESECTIONGRID", "GRID", ref output);
            VoxelFile voxel = VoxelFile.Read(voxelName);

            GridFile section = new GridFile
            {
                NX = voxel.NX,
                NY = voxel.NZ,
                X0 = 0.0,
                Y0 = voxel.Z0,
                DX = voxel.DX,
                DY = voxel.DZ,
                Cs = voxel.Cs.Clone(),
                Values = new double[voxel.NX * voxel.NZ]
            };
            int row = voxel.NY / 2;
            for (int k = 0; k < voxel.NZ; k++)
            {
                for (int i = 0; i < voxel.NX; i++)
                {
                    section.Values[k * voxel.NX + i] = voxel.Values[voxel.Index(i, row, k)];
                }
            }
            section.Write(output);
            CSYS.SetString("VOXLINESECTIONGRID", "OUTPUT_GRIDS", output);
            return 0;
        }
    }
}
