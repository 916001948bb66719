/*
 * Tests the expand-and-fill parameters dialog and the Taylor level-to-draped continuation.
 * RunInteractive plays steps, each tied to a form Name, so a step waits until its dialog is the
 * visible top form. This lets a button on one dialog open another. Batch tests write grids and
 * TAYLORL2D parameters, then compare out.grd with the input or check that the run aborts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// The expand-and-fill parameters dialog; Taylor level-to-draped continuation and its
    /// ExpFill button.
    /// </summary>
    public class TaylorLevel2DrapedTests : GxTest
    {
        /// <summary>
        /// Runs a job interactively; each step acts on the dialog of its name once that dialog is
        /// the one showing (steps may open further dialogs).
        /// </summary>
        private static int RunInteractive(string job, params Tuple<string, Action<Form>>[] steps)
        {
            int next = 0;
            // The WinForms timer ticks through the message loop that each modal dialog pumps while
            // Run blocks.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form shown = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    // Ticks are skipped until the named form is on top, so a step after a button
                    // that opens a dialog waits for that dialog.
                    if (next < steps.Length && shown != null && shown.Name == steps[next].Item1)
                    {
                        // Posted, so that the timer can tick again while the step opens a dialog.
                        Action<Form> step = steps[next++].Item2;
                        shown.BeginInvoke((Action)(() => step(shown)));
                    }
                };
                timer.Start();
                // GxTest starts in batch mode, and the dialogs only show when interactive.
                CSYS.SetInteractive(1);
                return Run(job);
            }
        }

        private static Tuple<string, Action<Form>> On(string form, Action<Form> act)
        {
            return Tuple.Create(form, act);
        }

        private static void Type(Form form, string control, string text)
        {
            // The named control holds its TextBox inside. Indexing with [0] throws if the name is
            // missing.
            form.Controls.Find(control, true)[0].Controls.OfType<TextBox>().First().Text = text;
        }

        private static void Press(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void ExpFillOkStoresTheDialogValues()
        {
            Assert.Equal(0, RunInteractive("GmsExpFill;Run", On("GmsExpFill", f => { Type(f, "ExpansionPercentage", "25"); Press(f, "m_btnOK"); })));

            Assert.Equal(25.0, CSYS.rGetReal("GMSEXPFILL", "EXPANSION_PCT"));
            // ROLLOFFMETHOD 2 and NPASS 1 were not typed, so they are the values the dialog stores
            // by default on OK.
            Assert.Equal(2, CSYS.iGetInt("GMSEXPFILL", "ROLLOFFMETHOD"));
            Assert.Equal(1, CSYS.iGetInt("GMSEXPFILL", "NPASS"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExpFillInBatchOrCancelledStoresNothing(bool interactive)
        {
            // Batch mode shows no dialog, and the interactive case cancels it. Both return 0.
            int result = interactive ? RunInteractive("GmsExpFill;Run", On("GmsExpFill", f => Press(f, "m_btnCancel"))) : Run("GmsExpFill;Run");

            Assert.Equal(0, result);
            // Neither case creates the group at all.
            Assert.DoesNotContain("GMSEXPFILL", CSYS.GroupNames());
        }

        [Theory]
        [InlineData(0.0, 0.0, false)]
        [InlineData(100.0, 100.0, false)]
        [InlineData(100.0, 105.0, true)]
        public void ContinuesTheInputFromTheStartingElevationToTheTarget(double start, double target, bool upward)
        {
            // A 16 × 16 anomaly of the form 1e6 / (ρ² + 100²)^1.5 around the grid centre. Its peak
            // is near 0.99, at the four nodes 5 m from the centre on each axis.
            double[] input = Enumerable.Range(0, 256).Select(i => 1e6 / Math.Pow(Math.Pow((i % 16 - 7.5) * 10, 2) + Math.Pow((i / 16 - 7.5) * 10, 2) + 1e4, 1.5)).ToArray();
            WriteGrid("in.grd", 16, 16, 0, 0, 10, input);
            WriteFlatGrid("target.grd", 16, 16, 10, target);
            CSYS.SetString("TAYLORL2D", "INPUT_STRING", ".\\in.grd");
            CSYS.SetString("TAYLORL2D", "TARGET_STRING", ".\\target.grd");
            CSYS.SetString("TAYLORL2D", "OUTPUT_STRING", ".\\out.grd");
            CSYS.SetReal("TAYLORL2D", "ELEVATION_REAL", start);
            CSYS.SetInt("TAYLORL2D", "TERMS_INT", 3);

            Assert.Equal(0, Run("TaylorLevel2Draped;Run"));

            double[] output = ReadGrid("out.grd");
            Assert.Equal(input.Length, output.Length);
            // When start equals target (0/0 or 100/100), the output must equal the input to 9
            // decimals. Going from 100 to 105 continues upward by 5 m, so the peak must fall to
            // between 50 % and 99 % of the input's.
            if (!upward)
            {
                Assert.All(Enumerable.Range(0, input.Length), i => Assert.Equal(input[i], output[i], 9));
            }
            else
            {
                Assert.InRange(output.Max(), 0.5 * input.Max(), 0.99 * input.Max());
            }
        }

        [Fact]
        public void AFailedContinuationAbortsAndWritesNoOutput()
        {
            WriteFlatGrid("in.grd", 16, 16, 10, 1);
            // The target grid is 64 × 64 against the input's 16 × 16, and the run is expected to
            // abort.
            WriteFlatGrid("target.grd", 64, 64, 10, 5);
            CSYS.SetString("TAYLORL2D", "INPUT_STRING", ".\\in.grd");
            CSYS.SetString("TAYLORL2D", "TARGET_STRING", ".\\target.grd");
            CSYS.SetString("TAYLORL2D", "OUTPUT_STRING", ".\\out.grd");
            CSYS.SetReal("TAYLORL2D", "ELEVATION_REAL", 0);
            CSYS.SetInt("TAYLORL2D", "TERMS_INT", 3);

            Assert.Equal(1, Run("TaylorLevel2Draped;Run"));

            Assert.Equal("Failed in TestTaylorL2D(): The Taylor continuation failed, see TaylorLevel2Draped.log.", CSYS.LastAbortMessage);
            Assert.False(System.IO.File.Exists("out.grd"));
        }

        [Fact]
        public void ExpFillButtonCopiesTheDialogValuesToTheTaylorGroup()
        {
            // The steps are: press ExpFill on the main dialog, type 30 and press OK on the
            // expand-and-fill dialog it opens, then cancel the main dialog.
            Assert.Equal(0, RunInteractive("TaylorLevel2Draped;Run",
                On("TaylorLevel2Draped", f => Press(f, "ExpFill")),
                On("GmsExpFill", f => { Type(f, "ExpansionPercentage", "30"); Press(f, "m_btnOK"); }),
                On("TaylorLevel2Draped", f => Press(f, "m_btnCancel"))));

            // The value lands in TaylorL2D_EXPFILL, not in GMSEXPFILL.
            Assert.Equal(30.0, CSYS.rGetReal("TaylorL2D_EXPFILL", "EXPANSION_PCT"));
            // ACCURACY was not typed, so 0.005 is the value stored without input.
            Assert.Equal(0.005, CSYS.rGetReal("TaylorL2D_EXPFILL", "ACCURACY"));
            // No log after Cancel means the continuation never ran.
            Assert.False(System.IO.File.Exists("TaylorLevel2Draped.log"));
        }
    }
}
