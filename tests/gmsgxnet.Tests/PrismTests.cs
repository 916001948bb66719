/*
 * Tests the prism gravity and magnetics jobs against closed forms. The far field is compared with
 * a point mass or a dipole, a wide thin prism with the infinite slab, and a prism at the pole with
 * its symmetry. Set writes the grid geometry and prism bounds into the job's group, and every job
 * writes out.grd, which ReadGrid reads back in row order.
 */
using System;
using System.IO;
using System.Linq;
using GeoEngine.Core.GXNet;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// Gravity (GBox) and magnetics (MBox) of a rectangular prism on a grid.
    /// </summary>
    public class PrismTests : GxTest
    {
        private const string GBox = "IXRITRA_GMS3D_GBOX";
        private const string MBox = "IXRITRA_GMS3D_MBOX";

        /// <summary>The grid (origin, cell size, rotation, elevation 0), the prism and the output name.</summary>
        private static void Set(string group, int nx, int ny, double x0, double y0, double cell, double rotation, params double[] prism)
        {
            // The prism values must come in this order, six of them: X1, X2, Y1, Y2, Z1, Z2.
            string[] keys = { "PRISM_X1", "PRISM_X2", "PRISM_Y1", "PRISM_Y2", "PRISM_Z1", "PRISM_Z2" };
            CSYS.SetInt(group, "NX", nx);
            CSYS.SetInt(group, "NY", ny);
            CSYS.SetReal(group, "ORIGIN_X_DOUBLE", x0);
            CSYS.SetReal(group, "ORIGIN_Y_DOUBLE", y0);
            CSYS.SetReal(group, "DX", cell);
            CSYS.SetReal(group, "DY", cell);
            CSYS.SetReal(group, "ROTATION", rotation);
            CSYS.SetReal(group, "ELEVATION_Z", 0);
            for (int i = 0; i < keys.Length; i++)
            {
                CSYS.SetReal(group, keys[i], prism[i]);
            }
            CSYS.SetString(group, "OUTPUT_GRID_FILENAME", ".\\out.grd");
        }

        [Fact]
        public void GBoxFarFromThePrismIsThePointMass()
        {
            // Rotated 90°: the nodes run north, (0, 0) to (0, 2000); the last is over a prism corner.
            Set(GBox, 3, 1, 0, 0, 1000, 90, 0, 100, 2000, 2100, -150, -50);
            // The expected mass uses 2000 kg/m³ for this 2.0.
            CSYS.SetReal(GBox, "DENSITY", 2.0);

            Assert.Equal(0, Run("Blakely.GBox;Run"));

            double[] g = ReadGrid("out.grd");
            double mass = 2000.0 * 100 * 100 * 100;
            // Distance from node 0 at (0, 0, 0) to the prism centre at (50, 2050, -100).
            double r = Math.Sqrt(50 * 50 + 2050 * 2050 + 100 * 100);
            // Vertical pull G·m·z / r³ with z = 100 m, times 1e5 to convert m/s² to mGal.
            double pointMass = 6.674e-11 * mass * 100 / (r * r * r) * 1e5;
            // Precision 3 means the ratio rounds to 1.000, a relative error of 0.05 % or less.
            Assert.Equal(1.0, g[0] / pointMass, 3);
            // The corner node, at (0, 2000), must give a large but finite value, well above node 1
            // at (0, 1000).
            Assert.True(g[2] > 10 * g[1] && !double.IsInfinity(g[2]));
        }

        [Fact]
        public void GBoxOverAWideThinPrismIsTheSlab()
        {
            Set(GBox, 1, 1, 0, 0, 1, 0, -1e6, 1e6, -1e6, 1e6, -110, -100);
            CSYS.SetReal(GBox, "DENSITY", 0.5);

            Assert.Equal(0, Run("Blakely.GBox;Run"));

            // Slab 2πGρt with t = 10 m. Here 6.674e-3 is G × 1000 (g/cc to kg/m³) × 1e5 (mGal),
            // which gives about 0.2097.
            Assert.Equal(2 * Math.PI * 6.674e-3 * 0.5 * 10, ReadGrid("out.grd")[0], 4);
        }

        [Fact]
        public void MBoxAtThePoleIsPositiveOverThePrismOnTheInputGrid()
        {
            // The stored geometry is stale; the input grid's (3 x 3, 50 m, nodes over the corners) wins.
            Set(MBox, 2, 2, 1000, 1000, 7, 0, -50, 50, -50, 50, -150, -50);
            // Nodes fall at -50, 0 and 50 on each axis, so the corners sit over the prism's
            // corners and node 4 over its centre.
            WriteGrid("obs.grd", 3, 3, -50, -50, 50, new double[9]);
            CSYS.SetString(MBox, "INPUT_GRID_FILENAME", ".\\obs.grd");
            CSYS.SetReal(MBox, "SUSCEPTIBILITY_DOUBLE", 0.01);
            // A vertical field at 90° makes the anomaly symmetric about the prism.
            CSYS.SetReal(MBox, "REGIONAL_FIELD_INCLINATION_DOUBLE", 90);
            CSYS.SetReal(MBox, "REGIONAL_FIELD_DECLINATION_DOUBLE", 0);
            CSYS.SetReal(MBox, "REGIONAL_FIELD_STRENGTH_DOUBLE", 50000);

            Assert.Equal(0, Run("Blakely.MBox;Run"));

            double[] t = ReadGrid("out.grd");
            // Nine values means the output follows the 3 × 3 input grid, not the stored 2 × 2.
            Assert.Equal(9, t.Length);
            Assert.Contains("CS UTM33N", File.ReadAllText("out.grd"));
            Assert.True(t[4] > 0 && t[4] == t.Max());
            Assert.True(t.All(v => !double.IsNaN(v) && !double.IsInfinity(v)));
            // Opposite corners must agree to 6 decimals by symmetry at the pole.
            Assert.Equal(t[0], t[8], 6);
        }

        [Fact]
        public void MBoxFarFromThePrismIsTheDipole()
        {
            // A 100 m cube centred at (1500, 800, -300), far from the single node at the origin.
            Set(MBox, 1, 1, 0, 0, 1, 0, 1450, 1550, 750, 850, -350, -250);
            CSYS.SetReal(MBox, "SUSCEPTIBILITY_DOUBLE", 0.01);
            CSYS.SetReal(MBox, "REGIONAL_FIELD_INCLINATION_DOUBLE", 60);
            CSYS.SetReal(MBox, "REGIONAL_FIELD_DECLINATION_DOUBLE", 30);
            CSYS.SetReal(MBox, "REGIONAL_FIELD_STRENGTH_DOUBLE", 50000);

            Assert.Equal(0, Run("Blakely.MBox;Run"));

            // Dipole kFV/4π along f (east, north, up), seen from (0, 0, 0): (3 (f·r̂)² − 1) / r³.
            double i = Math.PI / 3, d = Math.PI / 6;
            // Unit field vector (east, north, up). A positive inclination points down, so the up
            // component is -sin i.
            double[] f = { Math.Cos(i) * Math.Sin(d), Math.Cos(i) * Math.Cos(d), -Math.Sin(i) };
            double r = Math.Sqrt(1500 * 1500 + 800 * 800 + 300 * 300);
            // r̂ runs from the centre to the observer, (-1500, -800, 300) / r.
            double fr = (-1500 * f[0] - 800 * f[1] + 300 * f[2]) / r;
            // k = 0.01, F = 50000 nT and V = 100³ = 1e6 m³.
            double dipole = 0.01 * 50000 * 1e6 / (4 * Math.PI) * (3 * fr * fr - 1) / (r * r * r);
            Assert.Equal(1.0, ReadGrid("out.grd")[0] / dipole, 3);
        }

        [Theory]
        [InlineData("GBox", -50.0)]
        [InlineData("MBox", -150.0)]
        public void ReversedOrFlatPrismAborts(string form, double z2)
        {
            string group = "IXRITRA_GMS3D_" + form.ToUpperInvariant();
            // Z1 = -50, and Z2 is either equal to it (flat, GBox) or below it (reversed, MBox).
            Set(group, 1, 1, 0, 0, 1, 0, -50, 50, -50, 50, -50, z2);
            // Every property is set to 1, so only the Z bounds can cause the abort.
            foreach (string key in new[] { "DENSITY", "SUSCEPTIBILITY_DOUBLE", "REGIONAL_FIELD_INCLINATION_DOUBLE", "REGIONAL_FIELD_DECLINATION_DOUBLE", "REGIONAL_FIELD_STRENGTH_DOUBLE" })
            {
                CSYS.SetReal(group, key, 1.0);
            }

            Assert.Equal(1, Run("Blakely." + form + ";Run"));

            Assert.Contains("Min/Max reversed", CSYS.LastAbortMessage);
            // An aborted run writes no grid.
            Assert.False(File.Exists("out.grd"));
        }
    }
}
