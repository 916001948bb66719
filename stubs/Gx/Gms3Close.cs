// Plain stand-in for the host's gms3close.gx (save and close the 3D model); not the host's program.
using System.IO;
using GeoEngine.Core.GXNet;

namespace HostGx
{
    /// <summary>
    /// gms3close.gx: with GMS3CLOSE/SAVE = 1 writes the model groups to the model file
    /// (NGA_3MODEL/NAME), keeping the old file as .bak when GMS3CLOSE/OWBAK = 1.
    /// </summary>
    internal static class Gms3Close
    {
        private static readonly string[] ModelGroups = { "NGA_3MODEL", "NGA_E3GRID", "NGA_VOXEL", "NGA_3DISPLAY", "NGA_3DDTAB" };

        public static int Run()
        {
            if (CSYS.iGetInt("GMS3CLOSE", "SAVE") != 1)
            {
                return 0;
            }
            string name = string.Empty;
            CSYS.GtString("NGA_3MODEL", "NAME", ref name);
            if (name.Length == 0)
            {
                CSYS.Abort("gms3close.gx: no model is open.");
            }
            string file = CSYS.LocalPath(name);
            if (CSYS.iGetInt("GMS3CLOSE", "OWBAK") == 1 && File.Exists(file))
            {
                File.Copy(file, Path.ChangeExtension(file, ".bak"), true);
            }
            for (int i = 0; i < ModelGroups.Length; i++)
            {
                CSYS.SaveParm(file, i == 0 ? 0 : 1, ModelGroups[i]);
            }
            return 0;
        }
    }
}
