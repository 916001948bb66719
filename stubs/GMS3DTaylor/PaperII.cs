// Stand-in for the GMS3DTaylor library: Parker's series for the gravity of a layer observed on its
// own surface. Compiled into gmsgxnet (its fields are the project's Utility types).
using System;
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
        public GSGridInfo geoRef;
        public GSGridInfo geoRefSquare;
        public int iAnnularSize;
        public double dAccuracy;
        public double dCellSize;
        public GridExpandAndFill SurfaceExpFill = new GridExpandAndFill();

        public static double[,] daaCPGToArray(CPG pg)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public static CPG oPGArrayToCPG(ref double[,] a)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public double[,] daaCalculateGravity(ref double[,] topo, ref double[,] density)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }
    }
}
