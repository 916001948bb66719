// Stand-ins for the desktop's GX.NET classes: the current map (CEMAP), the project (CPROJ) and
// translation (LanguageUtil). The host stand-in has no desktop: maps and documents are logged.
using System;
using System.Diagnostics;
using GeoEngine.Core.GXNet;

namespace Ixritra.Desktop.GXNet
{
    /// <summary>
    /// A map open in the desktop; Handle 0 is no map.
    /// </summary>
    public class CEMAP : IDisposable
    {
        private string name = string.Empty;
        private int redraw;

        public int Handle { get; private set; }

        /// <summary>The current map, or one with Handle 0: the host stand-in opens no maps.</summary>
        public static CEMAP CurrentIfExists()
        {
            return new CEMAP();
        }

        /// <summary>Opens a map and makes it current (logged).</summary>
        public static CEMAP Load(string map)
        {
            Trace.WriteLine(string.Format("Map {0}: load", map));
            return new CEMAP { name = map, Handle = 1 };
        }

        /// <summary>1 if the map is loaded: none is.</summary>
        public static int iLoaded(string map)
        {
            return 0;
        }

        public CMAP Lock()
        {
            return new CMAP { Name = name };
        }

        public void UnLock()
        {
            if (redraw == 1)
            {
                Redraw();
            }
        }

        public void Redraw()
        {
            Trace.WriteLine(string.Format("Map {0}: redraw", name));
        }

        /// <summary>0 no redraw, 1 redraw on UnLock.</summary>
        public void SetRedrawFlag(int flag)
        {
            redraw = flag;
        }

        public void IGetName(ref string mapName)
        {
            mapName = name;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The desktop project.
    /// </summary>
    public static class CPROJ
    {
        /// <summary>Adds a document to the project and displays it (logged); 0.</summary>
        public static int iAddDocument(string path, string documentType, int flags)
        {
            Trace.WriteLine(string.Format("Project: add {0} document {1}", documentType, path));
            return 0;
        }

        /// <summary>Lists the project's documents of a type: the stand-in's project has none.</summary>
        public static int iListDocuments(CVV list, string documentType)
        {
            list.SetLen(0);
            return 0;
        }
    }

    /// <summary>
    /// Translation: the stand-in returns text unchanged.
    /// </summary>
    public static class LanguageUtil
    {
        public static string Translate(string text, Type owner)
        {
            return text;
        }
    }
}
