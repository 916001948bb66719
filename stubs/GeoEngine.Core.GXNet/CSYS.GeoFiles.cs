// Stand-in for the host SDK's CSYS file restore: puts back a grid saved before an edit. The grid
// stand-in has no companion files, so the grid file alone is copied.
using System.IO;

namespace GeoEngine.Core.GXNet
{
    public static partial class CSYS
    {
        /// <summary>
        /// Restores <paramref name="target"/> from the copy <paramref name="backup"/>.
        /// </summary>
        public static void RestoreGeoFile(string backup, string target)
        {
            File.Copy(LocalPath(backup), LocalPath(target), true);
        }
    }
}
