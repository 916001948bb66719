/*
 * Tests the model consistency check in batch mode. The constructor describes a sound three-layer
 * model through the NGA_3MODEL and NGA_E3GRID parameters and flat grids in the working directory.
 * Each test breaks one thing, then reads the gms3check.log file and the GMS3CHECK ERROR value.
 * Problems the check can report leave the run returning 0 with ERROR "1". An unusable model aborts
 * with 1 and leaves ERROR unwritten.
 */
using System.IO;
using GeoEngine.Core.GXNet;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// The model consistency check (GMS3CHECK), in batch mode.
    /// </summary>
    public class ModelCheckerTests : GxTest
    {
        /// <summary>
        /// The class path is relative to the namespace that GxTest.Run prepends.
        /// </summary>
        private const string Job = "Model.ModelChecker;Run";

        /// <summary>
        /// A sound three-layer depth model on a 3 x 2 index grid: surfaces at 0, -100 and -200,
        /// observations at GZREF 10 on a gravity grid, base at -1000.
        /// </summary>
        public ModelCheckerTests()
        {
            // An all-zero 3 × 2 index grid with 100 m cells at (0, 0), matching the NX, NY, DX and
            // X0 entries written below.
            WriteFlatGrid("idx.grd", 3, 2, 100, 0);
            WriteFlatGrid("gobs.grd", 3, 2, 100, 1);
            // SURF keys count from 0 while DENSRC keys count from 1. The paths stay as given and
            // are echoed verbatim in the log.
            for (int i = 0; i < 3; i++)
            {
                WriteFlatGrid("s" + i + ".grd", 3, 2, 100, -100 * i);
                CSYS.SetString("NGA_E3GRID", "SURF_" + i, ".\\s" + i + ".grd");
                CSYS.SetInt("NGA_3MODEL", "DENSRC_" + (i + 1), 1);
            }
            CSYS.SetString("NGA_3MODEL", "NAME", ".\\m.g3d");
            // Each "KEY=value" pair is stored as a string, numbers included.
            foreach (string entry in "NLAYERS=3 MODEL_TYPE=1 GZREF=10 ZBOTTOM=-1000 NX=3 NY=2 DX=100 DY=100 X0=0 Y0=0 ROT=0".Split(' '))
            {
                CSYS.SetString("NGA_3MODEL", entry.Split('=')[0], entry.Split('=')[1]);
            }
            CSYS.SetString("NGA_E3GRID", "IDX", ".\\idx.grd");
            CSYS.SetString("NGA_E3GRID", "GOBS", ".\\gobs.grd");
            CSYS.SetString("NGA_E3GRID", "GTARGETSURF", ".\\s1.grd");
        }

        /// <summary>
        /// The property rereads the file on every access, so it always returns what the last run
        /// wrote.
        /// </summary>
        private static string Log
        {
            get { return File.ReadAllText("gms3check.log"); }
        }

        [Fact]
        public void ASoundModelIsOkForEachGrid()
        {
            Assert.Equal(0, Run(Job));

            // Every grid line in the log has the form "Checking KEY: path" followed by two spaces
            // and "Ok".
            foreach (string grid in new[] { "IDX: .\\idx.grd", "GOBS: .\\gobs.grd", "SURF_0: .\\s0.grd", "SURF_1: .\\s1.grd", "SURF_2: .\\s2.grd" })
            {
                Assert.Contains("Checking " + grid + "  Ok", Log);
            }
            Assert.Contains("Gridcheck complete with no errors", Log);
            Assert.Equal("0", Get("GMS3CHECK", "ERROR"));
        }

        [Fact]
        public void AMissingSurfaceGridAborts()
        {
            File.Delete("s1.grd");

            Assert.Equal(1, Run(Job));

            Assert.StartsWith("At least one surface grid does not exist: .\\s1.grd", CSYS.LastAbortMessage);
            Assert.Contains("Surface grid file does not exist: .\\s1.grd", Log);
            // On abort the job never writes ERROR at all, so the value is not even "0".
            Assert.Equal(0, CSYS.iExistString("GMS3CHECK", "ERROR"));
        }

        [Theory]
        [InlineData(1, -1)]
        [InlineData(2, 1)]
        public void CrossedSurfacesAreCountedAsErrors(int modelType, int down)
        {
            // Type 1 with down = -1: s1 lies at -100 and s2 at -200, except node 4 at -50, which
            // is above s1. Type 2 with down = +1 mirrors this with positive values, and s2's 50
            // lies above s1's 100. Either way, one crossed pair gives ERROR "1".
            CSYS.SetInt("NGA_3MODEL", "MODEL_TYPE", modelType);
            CSYS.SetInt("NGA_3MODEL", "ZBOTTOM", 1000 * down);
            WriteFlatGrid("s1.grd", 3, 2, 100, 100 * down);
            // Rows run from Y0 northwards, so index 4 is the middle node of the second row.
            WriteGrid("s2.grd", 3, 2, 0, 0, 100, 200 * down, 200 * down, 200 * down, 200 * down, 50 * down, 200 * down);

            Assert.Equal(0, Run(Job));

            Assert.Contains(" SURFACES CROSSED: .\\s1.grd and .\\s2.grd", Log);
            Assert.Equal("1", Get("GMS3CHECK", "ERROR"));
        }

        [Theory]
        [InlineData("NX 3\nNY 2", "NX 2\nNY 3", "**WARNING! ** .\\gobs.grd: Grid dimensions do not match model")]
        [InlineData("DX 100", "DX 50", ": Grid cell size does not match model")]
        [InlineData("X0 0", "X0 10", ": Grid origin does not match model")]
        [InlineData("ROT 0", "ROT 30", "**ERROR! ** .\\gobs.grd: Grid rotation angle does not match model")]
        [InlineData("\n1 1 1", "\n1 * 1", ": Grid contains dummies")]
        [InlineData("CS UTM33N m 1", "CS UTM34N m 1", ": Grid projection does not match index grid")]
        [InlineData("CS UTM33N m 1", "CS UTM33N ft 0.3048", ": Grid horizontal units do not match index grid")]
        public void AGridNotMatchingTheModelIsAnError(string header, string changed, string expected)
        {
            // Replace changes every match. For the dummy row, both data rows match "\n1 1 1", so
            // each gets a dummy in its middle. The size change is logged as a warning and the
            // rotation as an error, yet every row sets ERROR "1".
            File.WriteAllText("gobs.grd", File.ReadAllText("gobs.grd").Replace(header, changed));

            Assert.Equal(0, Run(Job));

            Assert.Contains(expected, Log);
            Assert.Equal("1", Get("GMS3CHECK", "ERROR"));
        }

        [Theory]
        [InlineData("NGA_3MODEL", "GZREF", "-10", "Warning 112: Grid: .\\s0.grd crosses the plane of Gravity Observations")]
        [InlineData("NGA_3MODEL", "GDRAPED", "1", "Warning 112: Grid: .\\s0.grd crosses the plane of Draped Surface: .\\s1.grd")]
        [InlineData("NGA_E3GRID", "MOBS", ".\\gobs.grd", "Warning 112: Grid: .\\s0.grd crosses the plane of Magnetics Observations")]
        [InlineData("NGA_3MODEL", "ZBOTTOM", "-150", "Warning 113: Grid: .\\s2.grd extends below the base of the model")]
        [InlineData("NGA_3MODEL", "DENSRC_2", "2", "Grid: .\\s1.grd is a VDD layer, but no Density/Depth Reference grid")]
        [InlineData("NGA_3MODEL", "DENSRC_2", "3", "Grid: .\\s1.grd is an LDD layer, but no Lateral Density grid")]
        public void AModelRuleBrokenIsAnError(string group, string key, string value, string expected)
        {
            // Each row breaks one rule. GZREF -10 lies below s0 at 0. ZBOTTOM -150 lies above s2
            // at -200. Layer 2 is switched to types whose extra grid is never set.
            CSYS.SetString(group, key, value);

            Assert.Equal(0, Run(Job));

            Assert.Contains(expected, Log);
            Assert.Equal("1", Get("GMS3CHECK", "ERROR"));
        }

        [Fact]
        public void ADrapedModelChecksTheTopSurfaceAgainstTheMagneticsPlane()
        {
            CSYS.SetInt("NGA_3MODEL", "GDRAPED", 1);
            CSYS.SetString("NGA_E3GRID", "MOBS", ".\\gobs.grd");
            // With GDRAPED on, s0 at 0 lies above the magnetics plane at -50 and is reported as
            // crossing it.
            CSYS.SetReal("NGA_3MODEL", "MZREF", -50);

            Assert.Equal(0, Run(Job));

            Assert.Contains("Warning 112: Grid: .\\s0.grd crosses the plane of Magnetics Observations", Log);
        }

        [Theory]
        [InlineData("NGA_E3GRID", "IDX", ".\\none.grd", "Model index grid: .\\none.grd Does not exist")]
        [InlineData("NGA_3MODEL", "DX", "50", "The index grid: .\\idx.grd Does not match the model.")]
        [InlineData("NGA_3MODEL", "MODEL_TYPE", "2", "TIME model with negative horizons or bottom.")]
        public void AnUnusableModelAborts(string group, string key, string value, string expected)
        {
            // Three rows: a missing index grid, a DX of 50 against the index grid's 100, and a
            // type-2 model built on negative surfaces. Each makes the model unusable, so the run
            // aborts.
            CSYS.SetString(group, key, value);

            Assert.Equal(1, Run(Job));

            Assert.StartsWith(expected, CSYS.LastAbortMessage);
            Assert.Equal(0, CSYS.iExistString("GMS3CHECK", "ERROR"));
        }
    }
}
