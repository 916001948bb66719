/*
 * Constant factors converting milliseconds and microseconds to seconds.
 */
namespace Ixritra.GravityAndMagneticsModeling.UnitConversions
{
    internal class TimeUnitConversionFactors
    {
        public const double Milli2Second = 1e-3;

        public const double Micro2Second = 1e-6;
    }
}
