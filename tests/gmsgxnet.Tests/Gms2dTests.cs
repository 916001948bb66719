/*
 * Tests the GMS2D jobs, run through CSYS.iRunGX. These jobs extract named blocks or horizons from
 * two profile model files into a geostring file, or one block into an XYZ file. The constructor
 * runs after GxTest's, so it writes both models and a clip grid into that test's fresh working
 * directory and sets the group parameters the batch jobs read. Batch tests only add the names to
 * extract and then check the output text. Dialog tests go through RunWithDialog, where a WinForms
 * timer acts as the user on whatever form is visible while the job blocks in its modal dialog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// Blocks or horizons of 2D profile models to a geostring file, a block to an XYZ file.
    /// </summary>
    public class Gms2dTests : GxTest
    {
        private const string Group = "GMS2D_GEOSTRING";

        public Gms2dTests()
        {
            // Profile A runs east through (10000, 20000), profile B north through (10000, 21000).
            File.WriteAllText("a.gms", "NAME lineA\nCS UTM33N m 1\nORIGIN 10000 20000 0\nAZIMUTH 90\n"
                + "BLOCK 1000 Basement\n-500 -100\n500 -100\n500 -600\n-500 -600\n"
                + "BLOCK 100 Dyke\n0 0\n10 0\n10 -50\nBLOCK 20 Dyke\n20 0\n30 0\n30 -50\nHORIZON Top\n-1000 0\n1000 20\n");
            // The origin elevation of 50 does not shift output depths in the assertions: block
            // vertex -200 and horizon point 5 come out unchanged.
            File.WriteAllText("b.gms", "NAME lineB\nCS UTM33N m 1\nORIGIN 10000 21000 50\nAZIMUTH 0\n"
                + "BLOCK 200 Basement\n-300 -200\n300 -200\n0 -800\nHORIZON Top\n-500 5\n500 -5\n");
            // X 9000..10200, Y 19000..21400.
            WriteGrid("clip.grd", 3, 5, 9000, 19000, 600, new double[15]);
            // Models are separated by '|', and their order sets section numbers: a.gms becomes
            // SECTION 1 and b.gms SECTION 2.
            CSYS.SetString(Group, "MODELS", "a.gms|b.gms");
            CSYS.SetString(Group, "OUTPUT_FILE", "out.geostring");
            CSYS.SetString(Group, "CLIP_TO_GRID", "clip.grd");
        }

        /// <summary>
        /// Builds the host's "dll(Namespace.Class;Method)" string in the GMS2D namespace, not
        /// GxTest.Run's. The tests expect 0 when the job finishes and 1 when it aborts.
        /// </summary>
        private static int RunGms2d(string classAndMethod)
        {
            return CSYS.iRunGX("gmsgxnet.dll(Ixritra.GX.GMS2D." + classAndMethod + ")");
        }

        /// <summary>
        /// Runs a job with its dialog; each step acts as the user on the dialog or message box
        /// then open, one step per timer tick.
        /// </summary>
        private static int RunWithDialog(string classAndMethod, params Action<Form>[] steps)
        {
            // GxTest starts every test in batch mode, and the job only shows its dialog when
            // interactive.
            CSYS.SetInteractive(1);
            int next = 0;
            // A WinForms timer ticks on the UI thread through the message loop, which the modal
            // dialog keeps pumping while RunGms2d blocks. That is what lets the steps run during
            // the job.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    // One step is used per tick, 200 ms apart, whenever any form is visible. Once
                    // every step is used, further ticks do nothing.
                    if (open != null && next < steps.Length)
                    {
                        Action<Form> step = steps[next++];
                        // The step is posted rather than called, so the tick handler returns
                        // before a step that clicks OK can block inside a nested message box.
                        open.BeginInvoke(step, open);
                    }
                };
                timer.Start();
                // The return is inside the using block, so the timer is disposed only after the
                // job has ended.
                return RunGms2d(classAndMethod);
            }
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Single throws when no control, or more than one, has the name, and that fails the
            // test.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void BlocksGoToOneSectionPerModelClippedToTheGrid()
        {
            CSYS.SetString(Group, "BLOCKS_TEST", "Basement");

            Assert.Equal(0, RunGms2d("ExtractBlocksToGeostring;ExtractBlocksFromModels"));

            string text = File.ReadAllText("out.geostring");
            Assert.StartsWith("FEATURE 1\nNAME=Basement\nDESCRIPTION=\nPOLYGON=1\nCOLOUR=CornflowerBlue\nSNAPPING=\nVALUE=523.6\nSECTION 1\nNAME=lineA\n", text);
            Assert.Contains("PLANE=1 0 0 -10000\n", text);
            // Clipping trace for line A: offsets -500..500 along azimuth 90 from easting 10000
            // give 9500..10500. The grid's east edge of 10200 cuts the 10500 corners back to
            // 10200.
            Assert.Contains("SHAPE 1 1\n9500 20000 -100\n10200 20000 -100\n10200 20000 -600\n9500 20000 -600\nSECTION 2\n", text);
            // Line B runs north from 21000. Offsets -300, 300 and 0 give northings 20700, 21300
            // and 21000, all inside 21400, so no vertex is clipped.
            Assert.EndsWith("SHAPE 1 2\n10000 20700 -200\n10000 21300 -200\n10000 21000 -800\n", text);
            Assert.DoesNotContain("Dyke", text);
        }

        [Fact]
        public void HorizonsAreNotClipped()
        {
            CSYS.SetString(Group, "HORIZONS_TEST", "Top");

            Assert.Equal(0, RunGms2d("ExtractBlocksToGeostring;ExtractHorizonsFromModels"));

            string text = File.ReadAllText("out.geostring");
            Assert.StartsWith("FEATURE 1\nNAME=Top\nDESCRIPTION=\nPOLYGON=0\nCOLOUR=Cyan\nSNAPPING=\nVALUE=117.4\n", text);
            // Horizon offsets -1000 and 1000 give eastings 9000 and 11000. The 11000 lies beyond
            // the grid's 10200 and is still written.
            Assert.Contains("SHAPE 1 1\n9000 20000 0\n11000 20000 20\nSECTION 2\n", text);
            // Northings 20500 and 21500 are kept even though 21500 lies past the grid's north edge
            // of 21400.
            Assert.EndsWith("SHAPE 1 2\n10000 20500 5\n10000 21500 -5\n", text);
        }

        [Fact]
        public void EachBlockOfTheNameIsWrittenAtTheOffsetsWithinItsStrikeExtent()
        {
            // A large easting with a fractional part checks that the coordinates are written with
            // all their digits.
            File.WriteAllText("a.gms", File.ReadAllText("a.gms").Replace("ORIGIN 10000 20000", "ORIGIN 400000.5 7000000"));
            // The de-DE culture writes a decimal comma, so the expected "400000.5" shows the
            // output is culture-independent. GxTest.Dispose restores the culture afterwards.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Exception noModel = null;
            int result = RunWithDialog("ExtractBlockToXYZFile;Run", form =>
            {
                // Record.Exception captures whatever setting a nonexistent model throws, and it is
                // asserted null below.
                noModel = Record.Exception(() => Find<FileEditControl>(form, "fileEditControlSourceModel").ParameterValue = "none.gms");
                Find<FileEditControl>(form, "fileEditControlSourceModel").ParameterValue = "a.gms";
                Find<ComboBoxControl>(form, "comboBoxControlSelectedBlock").SelectedItem = "Dyke";
                Find<FileEditControl>(form, "fileEditControlOutputPolygon").ParameterValue = "dyke.xyz";
                Find<EditRealControl>(form, "editRealControlYOffset").ParameterValue = "50";
                ((Button)form.AcceptButton).PerformClick();
            });

            Assert.Equal(0, result);
            Assert.Null(noModel);
            string rows = "400000.5\t{0}\t0\n400010.5\t{0}\t0\n400010.5\t{0}\t-50\n";
            Assert.Equal("Line 0\n" + string.Format(rows, 7000000) + "Line 0.1\n" + string.Format(rows, 7000050) + "Line 0.2\n" + string.Format(rows, 6999950)
                + "Line 1\n400020.5\t7000000\t0\n400030.5\t7000000\t0\n400030.5\t7000000\t-50\n", File.ReadAllText("dyke.xyz").Replace("\r\n", "\n"));
        }

        [Fact]
        public void OkWithNoNameSelectedShowsTheErrorAndExtractsNothing()
        {
            BaseForm dialog = null;
            string error = null;

            // There are three steps. The first presses OK with nothing selected. The second reads
            // the error-provider text on the selection label and closes the message box. The third
            // cancels the dialog.
            int result = RunWithDialog("ExtractBlocksToGeostring;ExtractBlocksFromModels",
                form =>
                {
                    dialog = (BaseForm)form;
                    ((Button)form.AcceptButton).PerformClick();
                },
                messageBox =>
                {
                    error = dialog.ControlErrorProvider.GetError(Find<LabelControl>(dialog, "labelControlSelected"));
                    messageBox.Close();
                },
                form => ((Button)form.CancelButton).PerformClick());

            // Cancelling after the error still counts as a normal finish, returning 0.
            Assert.Equal(0, result);
            Assert.Equal("At least one block is required.", error);
            Assert.False(File.Exists("out.geostring"));
        }

        [Theory]
        [InlineData("ROT 0", "ROT 30", "Basement", "Rotated grids are not supported.")]
        [InlineData("CS UTM33N m 1", "", "Basement", "Grid does not have a coordinate system.")]
        [InlineData("CS UTM33N m 1", "CS WGS84 deg 1", "Basement", "Grid does not have a projected coordinate system.")]
        [InlineData("ROT 0", "ROT 0", "|", "Failure in the \"ExtractBlocksToGeostring\" GX.NET form (Unable to extract data from test string.)")]
        public void AnUnusableClipGridOrNoTestNamesAbortsTheRun(string header, string replacement, string names, string message)
        {
            // Each row swaps one header line of the clip grid. The last row's ROT 0 to ROT 0
            // leaves the grid intact, so its abort comes only from the "|" test-name list.
            File.WriteAllText("clip.grd", File.ReadAllText("clip.grd").Replace(header, replacement));
            CSYS.SetString(Group, "BLOCKS_TEST", names);

            // Every row aborts with 1, and the message is read back from CSYS.LastAbortMessage.
            Assert.Equal(1, RunGms2d("ExtractBlocksToGeostring;ExtractBlocksFromModels"));

            Assert.Equal(message, CSYS.LastAbortMessage);
            Assert.False(File.Exists("out.geostring"));
        }
    }
}
