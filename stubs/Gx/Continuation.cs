// Plain stand-ins for the host's gms3vupd.gx (level to draped continuation), gms3vup.gx (draped to
// level or draped continuation) and magmap1.gx (inline filter); not the host's programs.
using GeoEngine.Core.GXNet;

namespace HostGx
{
    /// <summary>
    /// gms3vupd.gx, gms3vup.gx and magmap1.gx: each copies its input grid INGRD to its output grid
    /// OUTGRD (groups GMS3VUPD, GMS3VUP1, MAGMAP1).
    /// </summary>
    internal static class Continuation
    {
        public static int LevelToDraped()
        {
            return Copy("GMS3VUPD", "gms3vupd.gx", "GMS3VUPD", "NGA_3CALCF");
        }

        public static int DrapedToDraped()
        {
            return Copy("GMS3VUP1", "gms3vup.gx", "GMS3VUP", "NGA_3CALCF");
        }

        public static int InlineFilter()
        {
            return Copy("MAGMAP1", "magmap1.gx", "MAGMAP1", "MAGMAP1");
        }

        private static int Copy(string group, string gx, string gxGroup, string logGroup)
        {
            string input = string.Empty;
            string output = string.Empty;
            CSYS.GtString(group, "INGRD", ref input);
            CSYS.GtString(group, "OUTGRD", ref output);
            GridFile.Read(input).Write(output);
            GxLog.Append(gxGroup, logGroup, gx + ": " + input + " copied to " + output);
            return 0;
        }
    }
}
