using System;
using System.Linq;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// J6: the expand-and-fill parameters dialog; J5: Taylor level-to-draped continuation and its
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
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form shown = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (next < steps.Length && shown != null && shown.Name == steps[next].Item1)
                    {
                        steps[next++].Item2(shown);
                    }
                };
                timer.Start();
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
            Assert.Equal(2, CSYS.iGetInt("GMSEXPFILL", "ROLLOFFMETHOD"));
            Assert.Equal(1, CSYS.iGetInt("GMSEXPFILL", "NPASS"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExpFillInBatchOrCancelledStoresNothing(bool interactive)
        {
            int result = interactive ? RunInteractive("GmsExpFill;Run", On("GmsExpFill", f => Press(f, "m_btnCancel"))) : Run("GmsExpFill;Run");

            Assert.Equal(0, result);
            Assert.DoesNotContain("GMSEXPFILL", CSYS.GroupNames());
        }
    }
}
