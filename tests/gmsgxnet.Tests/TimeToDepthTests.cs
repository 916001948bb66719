/*
 * Tests for a GX job that converts a two-way-time layered model into a depth model. Each test
 * first calls TimeModel to write the time grids and fill the NGA_3MODEL, NGA_E3GRID and
 * IXRITRA_GMS3D_TIME_TO_DEPTH parameters. It then runs the job and reads back the depth grids and
 * the parameters the job rewrote. Each expected depth comes from halving a time step, scaling it
 * by the time unit and multiplying it by that interval's velocity.
 */
using System.Globalization;
using System.IO;
using GeoEngine.Core.GXNet;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// Time-to-depth model conversion.
    /// </summary>
    public class TimeToDepthTests : GxTest
    {
        private const string Job = "TimeToDepth.TimeToDepth;Run";

        /// <summary>A time model of 2 x 2 time grids t1.grd, t2.grd, ...; velocities VEL_0.. as given.</summary>
        private static void TimeModel(string units, int datum, double maxTime, double[][] times, params double[] velocities)
        {
            CSYS.SetString("NGA_3MODEL", "NAME", ".\\time.g3d");
            CSYS.SetInt("NGA_3MODEL", "NLAYERS", times.Length);
            CSYS.SetString("NGA_3MODEL", "TIME_UNITS", units);
            CSYS.SetInt("NGA_3MODEL", "TIME_DATUM", datum);
            CSYS.SetReal("NGA_3MODEL", "MAX_TIME", maxTime);
            // VEL_i is the velocity from the surface above (the datum for i = 0) down to surface
            // i. The last velocity, one more than the layers, covers the span from the deepest
            // surface down to MAX_TIME.
            for (int i = 0; i < velocities.Length; i++)
            {
                CSYS.SetReal("NGA_3MODEL", "VEL_" + i, velocities[i]);
            }
            for (int i = 0; i < times.Length; i++)
            {
                // Each grid is 2 x 2 with origin (0, 0) and 100 m cells. A NaN cell stays NaN in
                // every depth grid below it.
                WriteGrid("t" + (i + 1) + ".grd", 2, 2, 0, 0, 100, times[i]);
                CSYS.SetString("NGA_E3GRID", "SURF_" + i, ".\\t" + (i + 1) + ".grd");
            }
            CSYS.SetString("IXRITRA_GMS3D_TIME_TO_DEPTH", "DEPTH_MODEL_NAME_STRING", "depth");
            CSYS.SetString("IXRITRA_GMS3D_TIME_TO_DEPTH", "DEPTH_GRID_PREFIX_STRING", "D_");
        }

        [Fact]
        public void ConvertsTheTimeModelToADepthModel()
        {
            // With datum 100 and times in ms, cell 0 gets 100 - 1.0/2 * 2000 = -900 on t1. It then
            // gets -900 - (2.0 - 1.0)/2 * 3000 = -2400 on t2, and -2400 - (3.0 - 2.0)/2 * 4000 =
            // -4400 at MAX_TIME.
            TimeModel("ms (milli seconds)", 100, 3000, new[] { new[] { 1000, 1200, 1000, double.NaN }, new double[] { 2000, 2000, 2400, 2500 } }, 2000, 3000, 4000);

            Assert.Equal(0, Run(Job));

            // The time model is saved to time.g3d before the parameters are switched to the depth
            // model.
            Assert.Contains("SURF_1=.\\t2.grd", File.ReadAllText("time.g3d"));
            Assert.Equal(".\\depth.g3d", Get("NGA_3MODEL", "NAME"));
            // The new top surface is a flat grid at the datum, and the index grid points to it.
            Assert.Equal(new double[] { 100, 100, 100, 100 }, ReadGrid(Get("NGA_E3GRID", "SURF_0")));
            Assert.Equal(Get("NGA_E3GRID", "SURF_0"), Get("NGA_E3GRID", "IDX"));
            Assert.Equal(new[] { -900, -1100, -900, double.NaN }, ReadGrid("D_t1.grd"));
            Assert.Equal(new[] { -2400, -2300, -3000, double.NaN }, ReadGrid("D_t2.grd"));
            Assert.Equal(new[] { -4400, -4300, -4200, double.NaN }, ReadGrid("D_dmax.grd"));
            Assert.Equal(".\\D_t2.grd", Get("NGA_E3GRID", "SURF_2"));
            Assert.Equal(".\\D_dmax.grd", Get("NGA_E3GRID", "SURF_3"));
            // ZBOTTOM lies one unit below the deepest depth, -4400.
            Assert.Equal("-4401", Get("NGA_3MODEL", "ZBOTTOM"));
            // The four layers are the datum surface, the two converted surfaces and the MAX_TIME
            // surface.
            Assert.Equal(4, CSYS.iGetInt("NGA_3MODEL", "NLAYERS"));
            // The added last layer gets density source 1 with density 0.
            Assert.Equal("1 0", Get("NGA_3MODEL", "DENSRC_4") + " " + Get("NGA_3MODEL", "DEN_4"));
            Assert.Equal(1, CSYS.iGetInt("NGA_3MODEL", "MODEL_TYPE"));
        }

        [Theory]
        [InlineData("s (seconds)", -2000)]
        [InlineData("MS (Milli Seconds)", -2)]
        [InlineData("µs (micro seconds)", -0.002)]
        [InlineData("", -2000)]
        public void TimeUnitsScaleTheTwoWayTime(string units, double depth)
        {
            // Two units of two-way time at velocity 2000 give 1 * 2000 = 2000 below datum 0. Unit
            // names are matched ignoring case: ms divides by 1000, µs by a million, and an empty
            // unit counts as seconds.
            TimeModel(units, 0, 2, new[] { new double[] { 2, 2, 2, 2 } }, 2000, 2000);

            Assert.Equal(0, Run(Job));

            Assert.Equal(depth, ReadGrid("D_t1.grd")[0], 9);
        }

        [Theory]
        [InlineData(2000, "-1002", "en-US")]
        [InlineData(2465.13578, "-1234.567", "de-DE")]
        public void ZBottomLiesOneUnitBelowTheBottomWithThreeDecimals(double velocity, string zBottom, string culture)
        {
            // The de-DE case checks that ZBOTTOM is written with a point, not the current
            // culture's comma.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            // Layer one ends at -1 (1 s / 2 * 2), and the MAX_TIME surface lies 0.5 * velocity
            // further down. So 2465.13578 gives -1233.56789 and ZBOTTOM -1234.56789, which is
            // written as -1234.567 with the fourth decimal cut off, not rounded.
            TimeModel("s (seconds)", 0, 2, new[] { new double[] { 1, 1, 1, 1 } }, 2, velocity);

            Assert.Equal(0, Run(Job));

            Assert.Equal(zBottom, Get("NGA_3MODEL", "ZBOTTOM"));
        }

        [Fact]
        public void AMissingTimeGridAbortsAndLeavesTheModelTypeUnset()
        {
            TimeModel("s (seconds)", 0, 3, new[] { new double[] { 1, 1, 1, 1 }, new double[] { 2, 2, 2, 2 } }, 2000, 2000, 2000);
            // Deleting the second grid makes the job fail after the first grid is converted, which
            // is why D_t1.grd is still found.
            File.Delete("t2.grd");

            Assert.Equal(1, Run(Job));

            Assert.Equal("The time model could not be converted to a depth model.", CSYS.LastAbortMessage);
            Assert.True(File.Exists("D_t1.grd"));
            // MODEL_TYPE is written only when the conversion completes.
            Assert.Equal(0, CSYS.iExistInt("NGA_3MODEL", "MODEL_TYPE"));
        }
    }
}
