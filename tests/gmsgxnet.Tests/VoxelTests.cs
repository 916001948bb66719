/*
 * Tests for the voxel jobs: checking a voxel file against the open model, and importing or
 * browsing for one through dialogs. They also cover using a voxel as a layer's density or
 * susceptibility source in the forward calculation, and blanking voxel layers in a cross-section
 * grid. OpenModel writes the two-layer model and grids each test starts from, and the tests write
 * the Voxel text, often with one piece replaced, as the voxel file. RunAnswering hands each dialog
 * shown during a job to a callback. MessageOf and All let those callbacks read a message box's
 * text and find controls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// A voxel layer in the forward calculation, a voxel checked against the
    /// model and chosen for a layer, and voxel layers cut out of the model's cross-section.
    /// </summary>
    public class VoxelTests : GxTest
    {
        /// <summary>Five 50 m layers of cells from -175 up; the top one, above the model, is dummy.</summary>
        private const string Voxel = "NX 4\nNY 3\nNZ 5\nX0 1000\nY0 2000\nZ0 -175\nDX 100\nDY 100\nDZ 50\nCS UTM33N m 1\n"
            + "2.6 2.6 2.6 2.6\n2.6 2.6 2.6 2.6\n2.6 2.6 2.6 2.6\n" + "2.7 2.7 2.7 2.7\n2.7 2.7 2.7 2.7\n2.7 2.7 2.7 2.7\n"
            + "2.5 2.5 2.5 2.5\n2.5 2.5 2.5 2.5\n2.5 2.5 2.5 2.5\n" + "2.4 2.4 2.4 2.4\n2.4 2.4 2.4 2.4\n2.4 2.4 2.4 2.4\n"
            + "* * * *\n* * * *\n* * * *\n";

        /// <summary>
        /// A 4 x 3 model at (1000, 2000) with 100 m cells: layer 1 from 0 down to -200, layer 2 down
        /// to ZBOTTOM -400; the current layer is 1.
        /// </summary>
        private static void OpenModel(double rotation = 0)
        {
            CSYS.SetString("NGA_3MODEL", "NAME", ".\\m.g3d");
            CSYS.SetInt("NGA_3MODEL", "NLAYERS", 2);
            CSYS.SetInt("NGA_3MODEL", "NX", 4);
            CSYS.SetInt("NGA_3MODEL", "NY", 3);
            CSYS.SetReal("NGA_3MODEL", "ZBOTTOM", -400);
            CSYS.SetString("NGA_E3GRID", "IDX", ".\\idx.grd");
            CSYS.SetString("NGA_E3GRID", "SURF_0", ".\\top.grd");
            CSYS.SetString("NGA_E3GRID", "SURF_1", ".\\base.grd");
            CSYS.SetInt("NGA_E3GRID", "CUR_LAYER", 1);
            foreach (var surface in new[] { Tuple.Create("idx.grd", 0.0), Tuple.Create("top.grd", 0.0), Tuple.Create("base.grd", -200.0) })
            {
                WriteGrid(surface.Item1, 4, 3, 1000, 2000, 100, Enumerable.Repeat(surface.Item2, 12).ToArray());
                // Replaces the grid's ROT 0 line with the requested rotation, which the voxel
                // check compares with the voxel's AZ line.
                File.WriteAllText(surface.Item1, File.ReadAllText(surface.Item1).Replace("ROT 0", "ROT " + rotation));
            }
        }

        /// <summary>
        /// Runs a job; meanwhile the dialog on top, whenever there is one, is handed to
        /// <paramref name="answer"/>, which must close it or press a button.
        /// </summary>
        private static int RunAnswering(string job, Action<Form> answer)
        {
            // A Windows Forms timer ticks on the thread that runs Run. So while a job shows a
            // modal dialog, that dialog's message loop keeps firing Tick.
            using (Timer timer = new Timer { Interval = 300 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The last visible form in OpenForms is taken as the one on top. With no form
                    // open the tick does nothing and the timer waits for the next one.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top != null)
                    {
                        // BeginInvoke queues the answer so it runs after Tick returns, on the
                        // form's own thread. A form the answer leaves open is handed to it again
                        // on a later tick.
                        top.BeginInvoke(new Action(() => answer(top)));
                    }
                };
                timer.Start();
                // Returning inside the using stops and disposes the timer once the job finishes,
                // so no tick outlives the job.
                return Run(job);
            }
        }

        /// <summary>The text of a message box, else the form's caption.</summary>
        private static string MessageOf(Form form)
        {
            // A form whose type has a private msgbox_text field is read through that field; any
            // other form returns its caption.
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text != null ? (string)text.GetValue(form) : form.Text;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Flattens the control tree depth first, with each child followed by its own
            // descendants; the parent itself is not included.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// AZ 30 matches grids with ROT -30 but not ROT 0. Shifting, rotating or reshaping the
        /// voxel, or marking it thematic, leaves layer 1 cells without voxel values, so those cases
        /// add the dummies rule.
        /// </summary>
        [Theory]
        [InlineData("X0 1000", "X0 1000", 0, "")]
        [InlineData("CS UTM33N m 1", "CS UTM34N m 1", 0, "is not in the same projection")]
        [InlineData("X0 1000", "X0 1100", 0, "origin does not match|has dummies in the layer")]
        [InlineData("CS UTM33N m 1", "CS UTM33N m 1\nAZ 30", 0, "rotation does not match|has dummies in the layer")]
        [InlineData("CS UTM33N m 1", "CS UTM33N m 1\nAZ 30", -30, "")]
        [InlineData("2.7 2.7 2.7 2.7\n", "2.7 * 2.7 2.7\n", 0, "has dummies in the layer")]
        [InlineData("CS UTM33N m 1", "CS UTM33N m 1\nTHEMATIC 1", 0, "has dummies in the layer")]
        [InlineData("NX 4\nNY 3", "NX 2\nNY 6", 0, "dimensions does not match|has dummies in the layer")]
        public void CheckVoxelAgainstModelNamesTheRulesTheVoxelBreaks(string from, string to, double gridRotation, string broken)
        {
            OpenModel(gridRotation);
            // Each case replaces one piece of the valid voxel. The first case replaces X0 1000
            // with itself, so it must pass with no message.
            File.WriteAllText("v.ixritra_voxel", Voxel.Replace(from, to));
            CSYS.SetString("GMS3D_CHECK_VOXEL", "VOXEL_TO_CHECK", ".\\v.ixritra_voxel");
            CSYS.SetInt("GMS3D_CHECK_VOXEL", "LAYER_TO_CHECK", 1);
            var messages = new List<string>();

            // Every dialog is recorded and closed. The job still returns 0 when rules are broken
            // and reports them only in a message.
            Assert.Equal(0, RunAnswering("Voxel.ImportVoxel;CheckVoxelAgainstModel", f => { messages.Add(MessageOf(f)); f.Close(); }));

            // broken lists the rules in the order they are numbered. For example, origin does not
            // match|has dummies in the layer expects 1. The voxel origin does not match and 2. The
            // voxel has dummies in the layer.
            string[] rules = broken.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // All broken rules go into one message box, and a voxel that fits shows none.
            Assert.Equal(rules.Length == 0 ? 0 : 1, messages.Count);
            for (int i = 0; i < rules.Length; i++)
            {
                Assert.Contains((i + 1) + ". The voxel " + rules[i], messages[0]);
            }
            // Ensures no extra numbered rule follows the expected ones.
            Assert.DoesNotContain((rules.Length + 1) + ". ", string.Concat(messages));
        }

        [Theory]
        [InlineData("VOXEL_TO_CHECK", "Voxel file name not found")]
        [InlineData("LAYER_TO_CHECK", "Layer number not found")]
        public void CheckVoxelAgainstModelWithoutItsParametersSaysWhatIsMissing(string missing, string message)
        {
            OpenModel();
            File.WriteAllText("v.ixritra_voxel", Voxel);
            // Sets only the parameter that is not missing; LAYER_TO_CHECK is given as the string
            // 1.
            CSYS.SetString("GMS3D_CHECK_VOXEL", missing == "VOXEL_TO_CHECK" ? "LAYER_TO_CHECK" : "VOXEL_TO_CHECK", missing == "VOXEL_TO_CHECK" ? "1" : ".\\v.ixritra_voxel");
            var messages = new List<string>();

            // A missing parameter is reported in a single dialog and does not fail the job.
            Assert.Equal(0, RunAnswering("Voxel.ImportVoxel;CheckVoxelAgainstModel", f => { messages.Add(MessageOf(f)); f.Close(); }));

            Assert.Contains(message, messages.Single());
        }

        [Fact]
        public void CheckingALayerBelowTheModelAborts()
        {
            OpenModel();
            File.WriteAllText("v.ixritra_voxel", Voxel);
            CSYS.SetString("GMS3D_CHECK_VOXEL", "VOXEL_TO_CHECK", ".\\v.ixritra_voxel");
            // The model has two layers, so layer 3 is out of range. Unlike a broken rule, this
            // aborts the job with result 1.
            CSYS.SetInt("GMS3D_CHECK_VOXEL", "LAYER_TO_CHECK", 3);

            Assert.Equal(1, Run("Voxel.ImportVoxel;CheckVoxelAgainstModel"));

            Assert.Contains("layer is out of bound.", CSYS.LastAbortMessage);
        }

        [Fact]
        public void ImportVoxelKeepsItsDialogOpenUntilTheVoxelFitsTheLayer()
        {
            OpenModel();
            // The bad voxel is shifted 50 m east, half a cell, so it breaks the origin rule.
            File.WriteAllText("bad.ixritra_voxel", Voxel.Replace("X0 1000", "X0 1050"));
            File.WriteAllText("good.ixritra_voxel", Voxel);
            CSYS.SetInteractive(1);
            var messages = new List<string>();
            int oks = 0;

            int result = RunAnswering("Voxel.ImportVoxel;Run", f =>
            {
                // Any form other than the ImportVoxel dialog is the message box listing broken
                // rules. It is recorded and closed so the dialog can be answered again.
                if (f.Name != "ImportVoxel")
                {
                    messages.Add(MessageOf(f));
                    f.Close();
                    return;
                }
                // The first OK enters the bad voxel and the second the good one. So oks ends at 2
                // only if the dialog came back after the failed check.
                All(f).OfType<TextBox>().Single().Text = oks++ == 0 ? "bad.ixritra_voxel" : "good.ixritra_voxel";
                All(f).OfType<Button>().Single(b => b.Name == "m_btnOK").PerformClick();
            });

            Assert.Equal(0, result);
            Assert.Equal(2, oks);
            Assert.Contains("1. The voxel origin does not match", messages.Single());
            // The file name is stored as typed, and USER_PRESSED_OK records the accepted dialog.
            Assert.Equal("good.ixritra_voxel", Get("GMS3D_IMPORT_VOXEL", "VOXEL"));
            Assert.Equal(1, CSYS.iGetInt("GMS3D_IMPORT_VOXEL", "USER_PRESSED_OK"));
        }

        [Fact]
        public void ImportVoxelInABatchRunAborts()
        {
            OpenModel();
            File.WriteAllText("good.ixritra_voxel", Voxel);
            CSYS.SetString("GMS3D_IMPORT_VOXEL", "VOXEL", "good.ixritra_voxel");

            // Without interactive mode, the job aborts with result 1 and USER_PRESSED_OK is not
            // set to 1.
            Assert.Equal(1, Run("Voxel.ImportVoxel;Run"));

            Assert.Equal("Gx can only be run in interactive mode.", CSYS.LastAbortMessage);
            Assert.NotEqual(1, CSYS.iGetInt("GMS3D_IMPORT_VOXEL", "USER_PRESSED_OK"));
        }

        [Fact]
        public void BrowseForValidVoxelStoresTheChosenVoxelRelativeToTheProject()
        {
            OpenModel();
            File.WriteAllText("good.ixritra_voxel", Voxel);

            Assert.Equal(0, RunAnswering("Voxel.ImportVoxel;BrowseForValidVoxel", f =>
            {
                // A form whose MessageOf differs from its caption is a message box and is closed;
                // the other form is the file dialog.
                if (MessageOf(f) != f.Text)
                {
                    f.Close();
                    return;
                }
                // The editable combo box is the file name box. Typing the full path and pressing
                // Open chooses the file, and the & stripped from the button text marks its
                // keyboard accelerator.
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.Combine(Dir, "good.ixritra_voxel");
                All(f).OfType<Button>().First(b => b.Text.Replace("&", string.Empty) == "Open").PerformClick();
            }));

            // The full path under Dir is stored relative to it.
            Assert.Equal("good.ixritra_voxel", Get("GMS3D_IMPORT_VOXEL", "VOXEL"));
            Assert.Equal(1, CSYS.iGetInt("GMS3D_IMPORT_VOXEL", "USER_PRESSED_OK"));
        }

        [Fact]
        public void CancellingTheBrowseKeepsTheVoxelChosenBefore()
        {
            OpenModel();
            CSYS.SetString("GMS3D_IMPORT_VOXEL", "VOXEL", "good.ixritra_voxel");
            CSYS.SetInt("GMS3D_IMPORT_VOXEL", "USER_PRESSED_OK", 1);
            var shown = new List<string>();

            // Closing the file dialog, the only form shown, cancels the browse, so VOXEL and
            // USER_PRESSED_OK keep the values set above.
            Assert.Equal(0, RunAnswering("Voxel.ImportVoxel;BrowseForValidVoxel", f =>
            {
                shown.Add(f.Text);
                f.Close();
            }));

            Assert.Single(shown);
            Assert.Equal("good.ixritra_voxel", Get("GMS3D_IMPORT_VOXEL", "VOXEL"));
            Assert.Equal(1, CSYS.iGetInt("GMS3D_IMPORT_VOXEL", "USER_PRESSED_OK"));
        }

        [Theory]
        [InlineData(0, "ForwardCalc;Run", "DEN", "gcalc.grd", 1.0, "en-US")]
        [InlineData(1, "MagForwardCalc;Run", "SUSC", "mcalc.grd", 0.01, "de-DE")]
        public void AVoxelLayerAddsItsColumnsToTheLayeredModel(int imag, string job, string source, string output, double unit, string culture)
        {
            OpenModel();
            // The de-DE case checks that voxel values are read with a point whatever the current
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            CSYS.SetInt("NGA_3CALCF", "IMAG", imag);
            CSYS.SetString("NGA_E3GRID", "MCALC", ".\\mcalc.grd");
            CSYS.SetReal("NGA_3MODEL", "DEN_0", 0);
            CSYS.SetReal("NGA_3MODEL", "DEN_1", 2 * unit);
            CSYS.SetReal("NGA_3MODEL", "DEN_2", 2.67 * unit);
            CSYS.SetInt("NGA_3MODEL", "DENSRC_1", 4);
            // For the gravity run, source is DEN, so this line also sets DENSRC_1. Layer 1 takes
            // its values from the voxel (source 4), while layer 2 (source 1) uses the constant
            // DEN_2.
            CSYS.SetInt("NGA_3MODEL", source + "SRC_1", 4);
            CSYS.SetInt("NGA_3MODEL", source + "SRC_2", 1);
            CSYS.SetString("NGA_VOXEL", source + "VOXEL_1", ".\\v.ixritra_voxel");
            // Replace hits all three rows of the 2.5 level, so the last column of every row holds
            // 3.1. Every value on lines starting with a digit is then multiplied by unit and
            // written in round-trip form; header and dummy lines are kept.
            File.WriteAllText("v.ixritra_voxel", string.Join("\n", Voxel.Replace("2.5 2.5 2.5 2.5", "2.5 2.5 2.5 3.1").Split('\n').Select(line => line.Length == 0 || !char.IsDigit(line[0]) ? line
                : string.Join(" ", line.Split(' ').Select(v => (double.Parse(v, CultureInfo.InvariantCulture) * unit).ToString("R", CultureInfo.InvariantCulture))))));

            Assert.Equal(0, Run(job));

            // Layer 1 is the voxel's four 50 m cells of each column, layer 2 the 200 m slab below.
            double k = 2 * Math.PI * 6.674e-3 * unit;
            double[] calc = ReadGrid(output);
            // Each sum is the slab term 2πGρt over a column: four 50 m voxel cells plus 2.67 over
            // 200 m. Cell 0 holds 2.5 at the third level, while the last cell, 11, holds 3.1.
            Assert.Equal(k * (50 * (2.6 + 2.7 + 2.5 + 2.4) + 2.67 * 200), calc[0], 9);
            Assert.Equal(k * (50 * (2.6 + 2.7 + 3.1 + 2.4) + 2.67 * 200), calc[11], 9);
            // The voxel does not overwrite the layer's constant value or its source settings.
            Assert.Equal(2 * unit, CSYS.rGetReal("NGA_3MODEL", "DEN_1"));
            Assert.Equal(4, CSYS.iGetInt("NGA_3MODEL", source + "SRC_1"));
            Assert.Equal(4, CSYS.iGetInt("NGA_3MODEL", "DENSRC_1"));
        }

        [Fact]
        public void MergeVoxelCrossSectionsBlanksTheVoxelLayersOfTheCrossSection()
        {
            OpenModel();
            File.WriteAllText("v.ixritra_voxel", Voxel);
            CSYS.SetInt("NGA_3MODEL", "DENSRC_1", 4);
            CSYS.SetInt("NGA_3MODEL", "DENSRC_2", 1);
            CSYS.SetString("NGA_VOXEL", "DENVOXEL_1", ".\\v.ixritra_voxel");
            CSYS.SetString("GMS3CXGRID", "GRID", ".\\section.grd");
            // The section grid is 3 x 2 at (0, -300) with 100 m cells.
            WriteGrid("section.grd", 3, 2, 0, -300, 100, 3000, 3000, 3000, 2000, 2000, 1000);

            // The job is run through its full class path in gmsgxnet.dll.
            Assert.Equal(0, CSYS.iRunGX("gmsgxnet.dll(Ixritra.GravityAndMagneticsModeling.CrossSection.VoxelCrossSection;MergeVoxelCrossSections)"));

            // Cells holding 2000 are blanked, while cells holding 3000 or 1000 are kept.
            Assert.Equal(new[] { 3000, 3000, 3000, double.NaN, double.NaN, 1000 }, ReadGrid("section.grd"));
            // The merge leaves the session non-interactive.
            Assert.Equal(0, CSYS.iInteractive());
        }
    }
}
