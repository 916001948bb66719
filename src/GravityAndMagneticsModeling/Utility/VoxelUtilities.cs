using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Voxel geometry helpers.
    /// </summary>
    public static class VoxelUtilities
    {
        /// <summary>
        /// Converts a point given in a voxel's own axes (as CVOX.GetSimpleLocation gives the origin)
        /// to real coordinates, through the orientation of the voxel's coordinate system.
        /// </summary>
        /// <param name="ipj">The voxel's coordinate system.</param>
        /// <param name="x">X in the voxel's axes; real X on return.</param>
        /// <param name="y">Y in the voxel's axes; real Y on return.</param>
        /// <param name="z">Z in the voxel's axes; real Z on return.</param>
        public static void ComputeOriginInRealCoOrdinates(CIPJ ipj, ref double x, ref double y, ref double z)
        {
            double x0 = 0.0, y0 = 0.0, z0 = 0.0, azimuth = 0.0;
            ipj.GetOrientation(ref x0, ref y0, ref z0, ref azimuth);

            // The azimuth turns clockwise; the rotation below counter-clockwise.
            double angle = -azimuth * Math.PI / 180.0;
            double realX = x0 + x * Math.Cos(angle) - y * Math.Sin(angle);
            double realY = y0 + x * Math.Sin(angle) + y * Math.Cos(angle);
            x = realX;
            y = realY;
            z = z0 + z;
        }

        /// <summary>
        /// The azimuth of a voxel's Y axis, degrees clockwise from north.
        /// </summary>
        /// <param name="ipj">The voxel's coordinate system.</param>
        public static double GetVoxelAzimuth(CIPJ ipj)
        {
            double x0 = 0.0, y0 = 0.0, z0 = 0.0, azimuth = 0.0;
            ipj.GetOrientation(ref x0, ref y0, ref z0, ref azimuth);
            return azimuth;
        }
    }
}
