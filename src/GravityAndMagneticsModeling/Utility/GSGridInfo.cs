using System;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.Utility
{
    /// <summary>
    /// The header (georeference) of a grid.
    /// </summary>
    public class GSGridInfo : IDisposable
    {
        public CIPJ oIPJ;
        public double DX;
        public int iNX;
        public int iNY;

        public GSGridInfo(string grid)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public GSGridInfo CopyAndMoveOrigin(ref CPG expanded)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void Dispose()
        {
        }
    }
}
