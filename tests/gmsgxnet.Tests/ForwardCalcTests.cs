/*
 * Tests of the layered-model forward calculation: each test writes a small model into the
 * parameter store and grid files, runs a GX entry point, and checks the grids and parameters it
 * leaves against slab sums worked out by hand. Model and Top build the model, and Slabs gives the
 * expected flat-slab gravity at a node. The Theory rows cover the Parker/Pearson split, with the
 * Parker share checked to a looser tolerance than the exact slab cases.
 */
using System;
using System.IO;
using System.Linq;
using GeoEngine.Core.GXNet;
using Ixritra.GravityAndMagneticsModeling;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// The forward calculation of a layered model (gravity, draped or not; magnetics), the
    /// diagnostic sub-model runs and the voxel-layer flag; the Parker/Pearson split rule.
    /// </summary>
    public class ForwardCalcTests : GxTest
    {
        /// <summary>2πG: mGal per g/cm³ and metre of slab.</summary>
        private const double K = 2 * Math.PI * 6.674e-3;
        /// <summary>
        /// Nodes per side; Centre is row 10, column 10 (10 · 21 + 10 = 220), the middle node, which
        /// lies on the plateau.
        /// </summary>
        private const int N = 21;
        private const int Centre = 10 * N + 10;

        /// <summary>
        /// A 21 x 21 model, cells of 100 m: SURF_0 at 100 m with a 10 m high plateau over the
        /// middle 15 x 15 nodes, SURF_1 flat, ZBOTTOM -1000; DEN 0, 2.0, 2.67.
        /// </summary>
        private static void Model(double surf1)
        {
            WriteFlatGrid("idx.grd", N, N, 100, 0);
            WriteGrid("s0.grd", N, N, 0, 0, 100, Enumerable.Range(0, N * N).Select(Top).ToArray());
            WriteFlatGrid("s1.grd", N, N, 100, surf1);
            CSYS.SetString("NGA_3MODEL", "NAME", ".\\m.g3d");
            CSYS.SetInt("NGA_3MODEL", "NLAYERS", 2);
            CSYS.SetInt("NGA_3MODEL", "NX", N);
            CSYS.SetInt("NGA_3MODEL", "NY", N);
            CSYS.SetReal("NGA_3MODEL", "ZBOTTOM", -1000);
            for (int i = 0; i <= 2; i++)
            {
                // DEN_0 is 0, so the density contrasts across SURF_0 and SURF_1 are 2.0 and 0.67.
                CSYS.SetReal("NGA_3MODEL", "DEN_" + i, new[] { 0, 2.0, 2.67 }[i]);
            }
            CSYS.SetString("NGA_E3GRID", "IDX", ".\\idx.grd");
            CSYS.SetString("NGA_E3GRID", "SURF_0", ".\\s0.grd");
            CSYS.SetString("NGA_E3GRID", "SURF_1", ".\\s1.grd");
        }

        private static double Top(int node)
        {
            int row = node / N;
            int col = node % N;
            // Rows and columns 3 to 17 form the 15 x 15 plateau at 110 m; the ring of three nodes
            // around it stays at 100 m.
            return row >= 3 && row <= 17 && col >= 3 && col <= 17 ? 110 : 100;
        }

        /// <summary>The sum of the two contrast slabs at a node, with SURF_1 at -200.</summary>
        private static double Slabs(int node)
        {
            // Layer 1 runs from the top down to ZBOTTOM, so at the centre it is 110 + 1000 = 1110
            // m thick at contrast 2.0. Layer 2 runs from -200 to -1000, so it is 800 m thick at
            // contrast 0.67. Centre therefore gives K · (2220 + 536).
            return K * (2.0 * (Top(node) + 1000) + 0.67 * 800);
        }

        [Fact]
        public void ForwardCalcWritesTheSumOfTheSlabsAndObsMinusCalc()
        {
            Model(-200);
            WriteFlatGrid("obs.grd", N, N, 100, 120);
            CSYS.SetString("NGA_E3GRID", "GOBS", ".\\obs.grd");
            CSYS.SetString("NGA_E3GRID", "GERR", ".\\err.grd");
            CSYS.SetString("NGA_E3GRID", "GILFILTER", ".\\f.con");

            // Run returns 0 on success and 1 on an abort, as the failing tests below expect.
            Assert.Equal(0, Run("ForwardCalc;Run"));

            double[] calc = ReadGrid("gcalc.grd");
            double[] err = ReadGrid("err.grd");
            foreach (int node in new[] { 0, Centre })
            {
                Assert.Equal(Slabs(node), calc[node], 9);
                Assert.Equal(120 - Slabs(node), err[node], 9);
            }
            // The GILFILTER path is expected to be copied into CONFIL of MAGMAP1.
            Assert.Equal(".\\f.con", Get("MAGMAP1", "CONFIL"));
            Assert.Contains("gms3mcalcf.gx: layers 1 to 2", File.ReadAllText("DrapedForwardCalcs.log"));
        }

        /// <summary>
        /// Without draping, the result is the exact slab sum and no layer is Parker. With a flat
        /// target at 150 m, no layer is Parker either. When draped onto SURF_0, layer 1 becomes
        /// Parker, its response grid is kept, and the spectral part matches only to 0.02 mGal.
        /// </summary>
        [Theory]
        [InlineData(0, null, 0, 1e-9)]
        [InlineData(1, 150.0, 0, 1e-9)]
        [InlineData(1, null, 1, 0.02)]
        public void DrapedCalcsSplitsTheModelAndSumsItsParts(int draped, double? flatTarget, int lastParker, double tolerance)
        {
            Model(-200);
            CSYS.SetInt("NGA_3MODEL", "GDRAPED", draped);
            CSYS.SetReal("NGA_3MODEL", "GZREF", 500);
            if (flatTarget.HasValue)
            {
                WriteFlatGrid("target.grd", N, N, 100, flatTarget.Value);
            }
            CSYS.SetString("NGA_E3GRID", "GTARGETSURF", flatTarget.HasValue ? ".\\target.grd" : ".\\s0.grd");

            Assert.Equal(0, Run("GMS3DrapedCalcs;Run"));

            double[] calc = ReadGrid("gcalc.grd");
            Assert.Equal(Slabs(0), calc[0], tolerance);
            Assert.Equal(Slabs(Centre), calc[Centre], tolerance);
            Assert.Equal(lastParker, CSYS.iGetInt("NGA_3CALCF", "LASTPARKERLAYER"));
            Assert.Equal(lastParker == 1, File.Exists("LayerResponse1.grd"));
            // GZREF must come back to its model value after the run.
            Assert.Equal(500, CSYS.rGetReal("NGA_3MODEL", "GZREF"));
        }

        [Fact]
        public void AFailedDrapedPearsonRunKeepsTheModelGzRef()
        {
            Model(-200);
            CSYS.SetInt("NGA_3MODEL", "GDRAPED", 1);
            CSYS.SetReal("NGA_3MODEL", "GZREF", 500);
            CSYS.SetString("NGA_E3GRID", "GTARGETSURF", ".\\s0.grd");
            // A blank ZBOTTOM makes the Pearson step abort; the assert on GZREF checks that the
            // run's own reference level is not left behind.
            CSYS.SetString("NGA_3MODEL", "ZBOTTOM", "");

            Assert.Equal(1, Run("GMS3DrapedCalcs;Run"));

            Assert.Equal("Pearson Gravity Calculation failed", CSYS.LastAbortMessage);
            Assert.Equal(500, CSYS.rGetReal("NGA_3MODEL", "GZREF"));
        }

        [Fact]
        public void MagForwardCalcWritesTheSusceptibilitySlabs()
        {
            Model(-200);
            CSYS.SetInt("NGA_3CALCF", "IMAG", 1);
            CSYS.SetReal("NGA_3MODEL", "DEN_1", 0.01);
            CSYS.SetReal("NGA_3MODEL", "DEN_2", 0.02);
            CSYS.SetString("NGA_E3GRID", "MCALC", ".\\mcalc.grd");
            WriteFlatGrid("mobs.grd", N, N, 100, 0);
            CSYS.SetString("NGA_E3GRID", "MOBS", ".\\mobs.grd");

            Assert.Equal(0, Run("MagForwardCalc;Run"));

            // Susceptibilities stand in for densities: a 0.01 step over 1110 m plus a 0.01 step
            // over 800 m.
            Assert.Equal(K * (0.01 * 1110 + 0.01 * 800), ReadGrid("mcalc.grd")[Centre], 9);
            // Only the inputs and MCALC may remain, so the run leaves no gcalc.grd or per-layer
            // grids behind.
            Assert.Equal(new[] { "idx.grd", "mcalc.grd", "mobs.grd", "s0.grd", "s1.grd" }, Directory.GetFiles(".", "*.grd").Select(Path.GetFileName).OrderBy(f => f));
        }

        [Theory]
        [InlineData(1, 2.0 * 1110, 0.02)]
        [InlineData(2, 0.67 * 800, 1e-9)]
        public void ParkerLayerGravityIsTheReliefOnItsSurfacePlusTheSlab(int layer, double slabs, double tolerance)
        {
            Model(-200);
            CSYS.SetInt("DFCTEST", "LAYER", layer);

            Assert.Equal(0, Run("GMS3DrapedCalcs;ParkerLayerGravity"));

            double[] response = ReadGrid("LayerResponse.grd");
            Assert.Equal(N * N, response.Length);
            Assert.Equal(K * slabs, response[Centre], tolerance);
            // Node (3, 3) is the plateau's corner, so layer 1's relief there must give at least
            // 0.01 less than at the centre; layer 2 is flat and skips the check.
            Assert.True(layer == 2 || response[3 * N + 3] < response[Centre] - 0.01);
        }

        [Fact]
        public void ParkerSubModelGravitySumsTheLayersThatReachTheTopography()
        {
            // With SURF_1 at 100, layer 2 is 1100 m thick and reaches the topography, so both
            // layers count as Parker.
            Model(100);

            Assert.Equal(0, Run("GMS3DrapedCalcs;ParkerSubModelGravity"));

            Assert.Equal(K * (2.0 * 1110 + 0.67 * 1100), ReadGrid("ParkerResponse.grd")[Centre], 0.02);
            Assert.True(File.Exists("LayerResponse2.grd"));
            // MODE of GMS3VUP1 is expected to be dummy when the run ends.
            Assert.Equal(CSYS.iDUMMY, CSYS.iGetInt("GMS3VUP1", "MODE"));
        }

        [Fact]
        public void PearsonSubModelGravityIsTheSlabsAtTheTopoMinimum()
        {
            Model(-200);

            Assert.Equal(0, Run("GMS3DrapedCalcs;PearsonSubModelGravity"));

            Assert.Equal(Slabs(Centre), ReadGrid("PearsonAtTopoMin.grd")[Centre], 9);
            // GZREF ends at 100, the lowest node of SURF_0.
            Assert.Equal(100, CSYS.rGetReal("NGA_3MODEL", "GZREF"));
        }

        /// <summary>
        /// The flag follows the source of layer 2 that matches IMAG: DENSRC for gravity and SUSCSRC
        /// for magnetics. HASVOXLAYER is preset to the opposite value, so each row proves that the
        /// run wrote it.
        /// </summary>
        [Theory]
        [InlineData(0, 4, 1, 1)]
        [InlineData(1, 4, 1, 0)]
        [InlineData(1, 1, 4, 1)]
        public void CheckForVoxLayersFlagsASourceOfFourForTheResponseType(int imag, int densrc2, int suscsrc2, int flag)
        {
            Model(-200);
            CSYS.SetInt("NGA_3CALCF", "IMAG", imag);
            CSYS.SetInt("NGA_3CALCF", "HASVOXLAYER", 1 - flag);
            CSYS.SetInt("NGA_3MODEL", "DENSRC_2", densrc2);
            CSYS.SetInt("NGA_3MODEL", "SUSCSRC_2", suscsrc2);

            Assert.Equal(0, Run("GMS3DrapedCalcs;CheckForVoxLayers"));

            Assert.Equal(flag, CSYS.iGetInt("NGA_3CALCF", "HASVOXLAYER"));
        }

        /// <summary>
        /// Each surface is two nodes, the second holding its maximum, against topography from 100
        /// to 110. The Theory rows give the Parker layer count per case: SURF_1 topping out at 50
        /// gives 1; SURF_1 at 100 with SURF_2 at 50 gives 2; both at 110 or above gives all 3. An
        /// undraped model gives 0, and so does a flat target.
        /// </summary>
        [Theory]
        [InlineData(0, false, 120, 110, 0)]
        [InlineData(1, true, 120, 110, 0)]
        [InlineData(1, false, 50, 110, 1)]
        [InlineData(1, false, 100, 50, 2)]
        [InlineData(1, false, 120, 110, 3)]
        public void TheParkerLayersAreTheTopOnesThatReachTheTopographyRange(int draped, bool flatTarget, double surf1Max, double surf2Max, int lastParker)
        {
            Model(-200);
            CSYS.SetInt("NGA_3MODEL", "NLAYERS", 3);
            WriteGrid("s1.grd", 2, 1, 0, 0, 100, 0, surf1Max);
            WriteGrid("s2.grd", 2, 1, 0, 0, 100, -100, surf2Max);
            WriteFlatGrid("target.grd", 2, 1, 100, 150);
            CSYS.SetString("NGA_E3GRID", "SURF_2", ".\\s2.grd");
            CSYS.SetInt("NGA_3MODEL", "GDRAPED", draped);
            CSYS.SetString("NGA_E3GRID", "GTARGETSURF", flatTarget ? ".\\target.grd" : ".\\s0.grd");

            // The split is set first; LastParkerLayer and FirstPearsonLayer then read it back, one
            // apart.
            G3dCalcsBase.SetParkerPearsonSplit();

            Assert.Equal(lastParker, G3dCalcsBase.LastParkerLayer());
            Assert.Equal(lastParker + 1, G3dCalcsBase.FirstPearsonLayer());
        }

        [Theory]
        [InlineData("", "Draped flag set, but no target surface is specified")]
        [InlineData(".\\none.grd", "target surface doesn't seem to exist")]
        public void DrapedWithoutATargetSurfaceAbortsWithItsMessage(string target, string message)
        {
            Model(-200);
            CSYS.SetInt("NGA_3MODEL", "GDRAPED", 1);
            CSYS.SetString("NGA_E3GRID", "GTARGETSURF", target);

            Assert.Equal(1, Run("GMS3DrapedCalcs;Run"));

            Assert.Contains(message, CSYS.LastAbortMessage);
            // The abort must come before any gravity grid is written.
            Assert.False(File.Exists("gcalc.grd"));
        }
    }
}
