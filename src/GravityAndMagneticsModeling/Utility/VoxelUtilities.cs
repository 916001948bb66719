using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Voxel geometry helpers.
    /// </summary>
    public static class VoxelUtilities
    {
        public static void ComputeOriginInRealCoOrdinates(CIPJ ipj, ref double x, ref double y, ref double z)
        {
            throw new NotImplementedException("voxels");
        }

        public static double GetVoxelAzimuth(CIPJ ipj)
        {
            throw new NotImplementedException("voxels");
        }
    }
}
