// Plain stand-ins for the host's gms3regmap.gx, gms3rezone.gx (anomaly maps) and gms3erredb.gx
// (error database); not the host's programs.
using System.Diagnostics;

namespace HostGx
{
    /// <summary>
    /// gms3regmap.gx, gms3rezone.gx, gms3erredb.gx: there are no maps or databases here; each
    /// logs its run and returns 0.
    /// </summary>
    internal static class Maps
    {
        public static int RegisterMap()
        {
            Trace.WriteLine("gms3regmap.gx: no map to update");
            return 0;
        }

        public static int Rezone()
        {
            Trace.WriteLine("gms3rezone.gx: no map to re-zone");
            return 0;
        }

        public static int ErrorDatabase()
        {
            Trace.WriteLine("gms3erredb.gx: no error database to update");
            return 0;
        }
    }
}
