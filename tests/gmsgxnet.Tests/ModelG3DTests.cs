/*
 * Tests the model save jobs: save-as, with the name taken from G3DSAVE NAME; save; save with
 * backup; and discard. OpenModel fills the parameter groups an open model has. The saved .g3d is
 * read back as text with "[GROUP]" headers and "KEY=value" lines, and the NAME parameter shows
 * where the model now lives.
 */
using System.IO;
using GeoEngine.Core.GXNet;
using Xunit;

namespace Gmsgxnet.Tests
{
    /// <summary>
    /// Save the model (Save As, Save, Save and backup) and discard its changes.
    /// </summary>
    public class ModelG3DTests : GxTest
    {
        /// <summary>
        /// These are the groups whose section headers must each appear in a saved model.
        /// </summary>
        private const string Groups = "NGA_3MODEL NGA_E3GRID NGA_VOXEL NGA_3DISPLAY NGA_3DDTAB";

        /// <summary>
        /// NAME carries the ".\\" prefix used throughout. Without these entries, Run, Save and
        /// Discard abort, as WithNoModelOpenTheRunAborts shows.
        /// </summary>
        private static void OpenModel(string name)
        {
            CSYS.SetString("NGA_3MODEL", "NAME", name);
            CSYS.SetInt("NGA_3MODEL", "NLAYERS", 2);
            CSYS.SetString("NGA_E3GRID", "IDX", ".\\idx.grd");
            CSYS.SetString("NGA_VOXEL", "DENVOXEL_2", ".\\rho.ixritra_voxel");
            CSYS.SetString("NGA_3DISPLAY", "GWSDIR", ".");
            CSYS.SetInt("NGA_3DDTAB", "NUMDENS", 0);
        }

        [Fact]
        public void SaveAsWritesTheModelGroupsAndRenamesTheModel()
        {
            OpenModel(".\\old.g3d");
            // The name is given without an extension. The job appends ".g3d" and prefixes ".\\",
            // as asserted next.
            CSYS.SetString("G3DSAVE", "NAME", "new");

            Assert.Equal(0, Run("ModelG3D_UI;Run"));

            Assert.Equal(".\\new.g3d", Get("NGA_3MODEL", "NAME"));
            string saved = File.ReadAllText("new.g3d");
            foreach (string group in Groups.Split(' '))
            {
                Assert.Contains("[" + group + "]", saved);
            }
            Assert.Contains("DENVOXEL_2=.\\rho.ixritra_voxel", saved);
            Assert.DoesNotContain("G3DSAVE", saved);
        }

        [Fact]
        public void SaveAsToAFullPathWritesTheModelInThatFolder()
        {
            OpenModel(".\\old.g3d");
            // For an absolute path, the name is kept as given plus ".g3d", and no ".\\" prefix is
            // added.
            string name = Path.Combine(Directory.CreateDirectory("models").FullName, "new");
            CSYS.SetString("G3DSAVE", "NAME", name);

            Assert.Equal(0, Run("ModelG3D_UI;Run"));

            Assert.Equal(name + ".g3d", Get("NGA_3MODEL", "NAME"));
            Assert.Contains("NLAYERS=2", File.ReadAllText(name + ".g3d"));
            Assert.False(File.Exists("new.g3d"));
        }

        [Fact]
        public void SaveWritesTheOpenModel()
        {
            OpenModel(".\\m.g3d");

            Assert.Equal(0, Run("ModelG3D_UI;Save"));

            Assert.Contains("NLAYERS=2", File.ReadAllText("m.g3d"));
        }

        [Fact]
        public void SaveAndBackupKeepsTheOldFile()
        {
            OpenModel(".\\m.g3d");
            Assert.Equal(0, Run("ModelG3D_UI;Save"));
            CSYS.SetInt("NGA_3MODEL", "NLAYERS", 3);
            // The job is run interactively here, and the assertion below checks it leaves the mode
            // as it found it.
            CSYS.SetInteractive(1);

            Assert.Equal(0, Run("ModelG3D_UI;SaveAndBackup"));

            Assert.Equal(1, CSYS.iInteractive());
            // m.bak keeps the previous NLAYERS=2 file, while m.g3d gets the new value.
            Assert.Contains("NLAYERS=2", File.ReadAllText("m.bak"));
            Assert.Contains("NLAYERS=3", File.ReadAllText("m.g3d"));
        }

        [Fact]
        public void DiscardReloadsTheSavedModel()
        {
            OpenModel(".\\m.g3d");
            Assert.Equal(0, Run("ModelG3D_UI;Save"));
            // These changes are never saved. Discard reloads m.g3d, so NLAYERS returns to 2 and
            // SURF_9 disappears.
            CSYS.SetInt("NGA_3MODEL", "NLAYERS", 7);
            CSYS.SetString("NGA_E3GRID", "SURF_9", ".\\unsaved.grd");

            Assert.Equal(0, Run("ModelG3D_UI;Discard"));

            Assert.Equal(2, CSYS.iGetInt("NGA_3MODEL", "NLAYERS"));
            Assert.Equal(0, CSYS.iExistString("NGA_E3GRID", "SURF_9"));
        }

        [Theory]
        [InlineData("ModelG3D_UI;Run")]
        [InlineData("ModelG3D_UI;Save")]
        [InlineData("ModelG3D_UI;Discard")]
        public void WithNoModelOpenTheRunAborts(string job)
        {
            // A save-as name is set so the abort comes from there being no model open, not from a
            // missing name.
            CSYS.SetString("G3DSAVE", "NAME", "new");

            Assert.Equal(1, Run(job));

            Assert.NotNull(CSYS.LastAbortMessage);
            // The working directory stays empty: nothing is written.
            Assert.Empty(Directory.GetFiles("."));
        }

        [Fact]
        public void SaveAsWithoutANameAbortsWithTheValidationText()
        {
            OpenModel(".\\old.g3d");

            // With no G3DSAVE NAME, the job aborts, and the open model keeps its old name.
            Assert.Equal(1, Run("ModelG3D_UI;Run"));

            Assert.Contains("name", CSYS.LastAbortMessage);
            Assert.Equal(".\\old.g3d", Get("NGA_3MODEL", "NAME"));
        }
    }
}
