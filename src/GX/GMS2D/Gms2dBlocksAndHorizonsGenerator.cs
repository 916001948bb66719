/*
 * Factory for the generator: Create passes its five arguments unchanged to a new
 * Gms2dGeoStringGenerator and returns it through IGms2dBlocksAndHorizonsGenerator, so callers hold
 * only the interface.
 */
using System.Collections.Generic;

namespace Ixritra.GX.GMS2D
{
    static public class Gms2dBlocksAndHorizonsGenerator
    {
        public static IGms2dBlocksAndHorizonsGenerator Create(
            List<string> modelFileNames, 
            List<string> blockNames, 
            List<string> horizonNames, 
            Core.Area clipArea, 
            Core.ICoordinateSystem coordinateSystemOfClipArea)
        {
            return new Gms2dGeoStringGenerator(modelFileNames, blockNames, horizonNames, clipArea, coordinateSystemOfClipArea);
        }
    }
}
