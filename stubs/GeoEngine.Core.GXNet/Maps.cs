// Stand-ins for the SDK's map classes CMAP and CAGG. The host stand-in has no maps: nothing is
// ever listed, and calls are logged.
using System;
using System.Diagnostics;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// A map locked for editing.
    /// </summary>
    public class CMAP : IDisposable
    {
        internal string Name = string.Empty;

        /// <summary>Lists the map's aggregates: the stand-in's maps hold none.</summary>
        public void AGGList(CLST list, int mode)
        {
        }

        /// <summary>Lists the map's aggregates: the stand-in's maps hold none.</summary>
        public void AGGListEx(CLST list, int group, int filter)
        {
        }

        public void Refresh()
        {
            Trace.WriteLine(string.Format("Map {0}: refresh", Name));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// An aggregate (grid image) of a map.
    /// </summary>
    public class CAGG : IDisposable
    {
        public static CAGG CreateMap(CMAP map, string agg)
        {
            return new CAGG();
        }

        /// <summary>Grid images of the aggregate: none here.</summary>
        public int iListImg(CVV list)
        {
            return list.iLength();
        }

        public void Dispose()
        {
        }
    }
}
