using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// Fourier transforms of pagers.
    /// </summary>
    public static class GridFFT
    {
        public static void ForwardPager(ref CPG pg)
        {
            throw new NotImplementedException("Taylor level-to-draped continuation");
        }
    }
}
