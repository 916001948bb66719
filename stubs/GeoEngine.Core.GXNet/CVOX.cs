// Stand-in for the SDK's voxel class CVOX over a plain-text voxel file (see README.md).
using System;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// An open voxel.
    /// </summary>
    public class CVOX : IDisposable
    {
        public static CVOX Create(string voxel)
        {
            throw new NotImplementedException("voxels");
        }

        public static CVOX Math(string inputVoxel, string inputSymbol, string outputVoxel, string outputSymbol, string formula, CLST grids)
        {
            throw new NotImplementedException("voxels");
        }

        public void WindowXYZ(double x0, double y0, double z0, double x1, double y1, double z1, string outputVoxel, int flag)
        {
            throw new NotImplementedException("voxels");
        }

        public CST GetStats()
        {
            throw new NotImplementedException("voxels");
        }

        public void GetInfo(ref int type, ref int arraySize, ref int nx, ref int ny, ref int nz)
        {
            throw new NotImplementedException("voxels");
        }

        public void GetSimpleLocation(ref double ox, ref double oy, ref double oz, ref double dx, ref double dy, ref double dz)
        {
            throw new NotImplementedException("voxels");
        }

        public int iIsThematic()
        {
            throw new NotImplementedException("voxels");
        }

        public void GetIPJ(CIPJ ipj)
        {
            throw new NotImplementedException("voxels");
        }

        public void Dispose()
        {
        }
    }
}
