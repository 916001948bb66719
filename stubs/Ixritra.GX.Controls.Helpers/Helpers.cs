// Stand-ins for the forms framework's helpers: enums, translation bases (text is returned
// unchanged), file-name utilities and the file-open dialog.
using System;
using System.IO;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;

namespace Ixritra.GX.Controls.Helpers
{
    /// <summary>
    /// How a control grows with its parent while translated text is laid out.
    /// </summary>
    public enum GrowParentAnchorFamilyBehaviour
    {
        None,
        All,
        Always,
        Anchored,
        AnchorFamilyRightAndLeft,
        AnchorFamilyTopAndBottom,
        ChildBackup,
        East,
        GroupGrow,
        Left,
        Right
    }

    /// <summary>
    /// Browse filters of a file box.
    /// </summary>
    [Flags]
    public enum FileFilters : long
    {
        AllFiles = 1L << 0,
        AllSystemFiles = 1L << 1,
        Agg = 1L << 2,
        AsciiArcInfoGridFiles = 1L << 3,
        AsciiIxritraFiles = 1L << 4,
        BinaryArcInfoGridFiles = 1L << 5,
        BinaryData = 1L << 6,
        CsvFilename = 1L << 7,
        DirectX = 1L << 8,
        FileTypeSupportsProjection = 1L << 9,
        Flt = 1L << 10,
        GMSys2DModelFiles = 1L << 11,
        GeostringsCtiGst = 1L << 12,
        Grid = 1L << 13,
        GridFiles = 1L << 14,
        Gsf = 1L << 15,
        IxritraBinaryGrids = 1L << 16,
        Jpg = 1L << 17,
        MapGrid = 1L << 18,
        RawBinaryGridFiles = 1L << 19,
        RawIxritraGridASCII = 1L << 20,
        SgyFilename = 1L << 21,
        Tif = 1L << 22,
        Voxel = 1L << 23,
        Xyz = 1L << 24,
        XyzPlusHeaderFilename = 1L << 25,
        gState_MSys2dCTI01_2009 = 1L << 26
    }

    /// <summary>
    /// A form whose text is translated.
    /// </summary>
    public class TranslateForm : Form
    {
        /// <summary>Marks a key or format string: returned unchanged.</summary>
        public static string _n(string s)
        {
            return s;
        }
    }

    /// <summary>
    /// A class whose user text is translated.
    /// </summary>
    public class TranslateClass
    {
        /// <summary>Translates user text: returned unchanged.</summary>
        protected string _(string s)
        {
            return Ixritra.Desktop.GXNet.LanguageUtil.Translate(s, GetType());
        }

        /// <summary>Marks a key or format string: returned unchanged.</summary>
        public static string _n(string s)
        {
            return s;
        }
    }

    /// <summary>
    /// A class whose text is not translated.
    /// </summary>
    public class NoTranslateClass
    {
        /// <summary>Marks a key or format string: returned unchanged.</summary>
        protected string _n(string s)
        {
            return s;
        }
    }

    /// <summary>
    /// A GX class with its GX context, whose text is translated.
    /// </summary>
    public class TranslateCGXNETCore : CGXNETCore
    {
        public TranslateCGXNETCore(IntPtr pGeo) : base(pGeo)
        {
        }

        /// <summary>Marks a key or format string: returned unchanged.</summary>
        public static string _n(string s)
        {
            return s;
        }
    }

    /// <summary>
    /// File-name utilities.
    /// </summary>
    public static class FileUtil
    {
        public static string GetFullPath(string path)
        {
            return Path.GetFullPath(CSYS.LocalPath(path));
        }

        /// <summary>Removes qualifiers such as "(GRD)" or "|gcz" in place.</summary>
        public static void strStripQualifiers(ref string path)
        {
            path = CSYS.StripQualifiers(path);
        }

        /// <summary>The path relative to the current project (the current directory) where it lies below it.</summary>
        public static string GetRelativePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            string full = GetFullPath(path);
            string project = Directory.GetCurrentDirectory().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.StartsWith(project) ? full.Substring(project.Length) : full;
        }
    }

    /// <summary>
    /// File dialogs.
    /// </summary>
    public static class PathUI
    {
        /// <summary>A file-open dialog in the current (project) directory: true and the chosen path on OK.</summary>
        public static bool bFileOpen(object owner, string title, FileFilters filter, string initialPath, ref string selected)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = Filters.DialogFilter(new[] { filter });
                dialog.FileName = initialPath ?? string.Empty;
                dialog.InitialDirectory = Directory.GetCurrentDirectory();
                if (dialog.ShowDialog(owner as IWin32Window) != DialogResult.OK)
                {
                    return false;
                }
                selected = dialog.FileName;
                return true;
            }
        }
    }

    /// <summary>
    /// File dialog filter text for browse filters.
    /// </summary>
    internal static class Filters
    {
        public static string DialogFilter(FileFilters[] filters)
        {
            string text = string.Empty;
            foreach (FileFilters filter in filters ?? new FileFilters[0])
            {
                string pattern = Pattern(filter);
                if (pattern != null)
                {
                    text += string.Format("{0} ({1})|{1}|", filter, pattern);
                }
            }
            return text + "All files (*.*)|*.*";
        }

        private static string Pattern(FileFilters filter)
        {
            if ((filter & (FileFilters.Grid | FileFilters.GridFiles | FileFilters.MapGrid | FileFilters.IxritraBinaryGrids)) != 0)
            {
                return "*.grd";
            }
            if ((filter & FileFilters.Voxel) != 0)
            {
                return "*.ixritra_voxel";
            }
            if ((filter & (FileFilters.GMSys2DModelFiles | FileFilters.gState_MSys2dCTI01_2009)) != 0)
            {
                return "*.gms";
            }
            if ((filter & FileFilters.Xyz) != 0)
            {
                return "*.xyz";
            }
            if ((filter & FileFilters.GeostringsCtiGst) != 0)
            {
                return "*.geostring";
            }
            return null;
        }
    }
}
