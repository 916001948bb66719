using System;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Expands a voxel laterally and fills its dummies, as GridExpandAndFill does for grids.
    /// </summary>
    public class VoxelExpandAndFill : IDisposable
    {
        public VoxelExpandAndFill(string voxel)
        {
            throw new NotImplementedException("voxels");
        }

        public void Expand()
        {
            throw new NotImplementedException("voxels");
        }

        public void FillDefault()
        {
            throw new NotImplementedException("voxels");
        }

        public void SaveVoxel(string output)
        {
            throw new NotImplementedException("voxels");
        }

        public void Dispose()
        {
        }
    }
}
