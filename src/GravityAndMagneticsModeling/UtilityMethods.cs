using System;
using System.Linq;
using Ixritra.GravityAndMagneticsModeling.Model;
using GeoEngine.Core.GXNet;
using System.Diagnostics;
using System.IO;

namespace Ixritra.GravityAndMagneticsModeling
{
    internal class UtilityMethods
    {
        private const int SYS_DIR_GEOTEMP = 3;

        /// <summary>
        /// Generates a safe temporary filename by re-using the GX's generator (based on process-id/thread-id)
        /// </summary>
        /// <param name="inputFileName"></param>
        /// <returns></returns>
        public static String GenerateTempFileName(String inputFileName)
        {
            String tempFileName = String.Empty;
            // In debugging mode, names come from a plain path in the temp directory, so the file
            // is easy to find.
            if (!ModelG3D.IsInDebuggingMode())
            {
                CSYS.ITempFileName(inputFileName, ref tempFileName);
            }
            else
            {
                tempFileName = MakeTempFileNamed(inputFileName);
            }

            return tempFileName;
        }

        /// <summary>
        /// Using GeoEngine to delete to the grid file
        /// iDeleteGridFile is actually deletes the xml as well as grd files for a grid
        /// </summary>
        public static bool DeleteFile(String inputFilePath)
        {
            // when scripting, only the part of the path below the temp folder is logged
            if (CSYS.iScript() == 1 && inputFilePath.Contains(_n("geotmp")))
            {
                int index = inputFilePath.IndexOf(_n("geotmp"));
                string tempPath = String.Format(_n("<TempFile>{0}"), inputFilePath.Substring(index + 6));

                Trace.TraceInformation(_n("Deleting file {0}"), tempPath);
            }
            else
                Trace.TraceInformation(_n("Deleting file {0}"), inputFilePath);

            bool delStatus = true;

            // In debugging mode nothing is deleted, and the result is always true.
            if (!ModelG3D.IsInDebuggingMode())
            {
                String fileExtension = Path.GetExtension(inputFilePath);
                try
                {
                    // Deleted the file whether grd file exists or not
                    switch (fileExtension)
                    {
                        case ".grd":
                            // Only the .grd branch reports failure through its return code; other
                            // files fail only by throwing.
                            delStatus = (CSYS.iDeleteGridFile(inputFilePath) == 0);
                            break;
                        default:
                            DeleteFileIfExists(inputFilePath);
                            break;
                    }

                    // Delete .grd.xml as well
                    String xmlFileName = String.Format(_n("{0}.xml"), inputFilePath);
                    DeleteFileIfExists(xmlFileName);
                }
                catch
                {
                    delStatus = false;
                }
            }

            return delStatus;
        }

        private static void DeleteFileIfExists(String inputFilePath)
        {
            if (!String.IsNullOrWhiteSpace(inputFilePath) && File.Exists(inputFilePath))
            {
                File.Delete(inputFilePath);
            }
        }

        /// <summary>
        /// This function creates a file with the input filename in the GEOTMP folder
        /// </summary>
        /// <param name="nameForFile">the input filename can be a path in itself</param>
        /// <returns>the full path to the file</returns>
        public static String MakeTempFileNamed(String nameForFile)
        {
            String tempDirectory = null;
            CSYS.IGetDirectory(SYS_DIR_GEOTEMP, ref tempDirectory);
            // A rooted nameForFile makes Path.Combine return it unchanged, ignoring the temp
            // directory.
            return Path.Combine(tempDirectory, nameForFile);
        }

        private static string _n(string input)
        {
            return input;
        }
    }
}
