/*
 * Static helpers keep a gravity and magnetics 3D model in the CSYS parameter store, in the groups
 * NGA_3MODEL, NGA_E3GRID, NGA_VOXEL, NGA_3DISPLAY and NGA_3DDTAB. They move those groups to and
 * from a .g3d file or a REG. Most getters read one key, and the gravity grid names are chosen by
 * the COMPONENT key, so one call serves Gz and every tensor component. Other methods open the
 * named grids and derive results from them, such as error grids computed as obs minus calc or
 * surfaces shifted to their own minimum. Some run GX programs non-interactively and then restore
 * the interactive mode. Methods that read the model expect a workspace, which IsOpen reports by
 * the presence of NGA_3MODEL.NAME.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using Ixritra.Desktop.GXNet;
using GeoEngine.Core.GXNet;


namespace Ixritra.GravityAndMagneticsModeling.Model
{
    /// <summary>
    /// Every member is static and works on the shared parameter store; the only fields hold the
    /// result of the flat gravity target check.
    /// </summary>
    [Translation("core", "GX/GMSYS-3D")]
    public class ModelG3D
    {
        #region Private convenience functions.

        /// <summary>
        /// GTargetIsFlat reads this flag, and while it is false each call to GTargetIsFlat runs
        /// FlatGTargetCheck again.
        /// </summary>
        private static bool FlatGTargetCheckHasBeenDone = false;
        /// <summary>
        /// Z of the gravity target surface, set by FlatGTargetCheck only when the surface is flat
        /// and read through FlatGTargetZ.
        /// </summary>
        private static double flatGTargetZ;
        /// <summary>
        /// Result of the last FlatGTargetCheck: true when the two grid statistics compared there
        /// are equal.
        /// </summary>
        private static bool FlatGTarget;

        /// <summary>
        /// The getter runs the flatness check itself and throws rather than return a Z for a
        /// surface that is not flat. Callers such as SetGzRefToFlatTargetSurface therefore fail
        /// loudly on a non-flat target.
        /// </summary>
        public static double FlatGTargetZ
        {
            get
            {
                if (ModelG3D.GTargetIsFlat())
                {
                    return flatGTargetZ;
                }
                else
                {
                    throw new System.ApplicationException(_("Internal error: Gravity calculation target surface was expected to be flat but was not."));
                }
            }
        }

        /// <summary>
        /// Looks up the translation of a user-facing message for this class.
        /// </summary>
        private static string _(string stringToBeTranslated)
        {
            return LanguageUtil.Translate(stringToBeTranslated, typeof(ModelG3D));
        }

        /// <summary>
        /// Returns its argument unchanged; it wraps parameter keys and format strings that must
        /// pass through untranslated, next to the _ calls that are translated.
        /// </summary>
        private static string _n(string stringToBeTranslated)
        {
            return stringToBeTranslated;
        }

        #endregion Private convenience functions

        #region Working with gms3d files

        /// <summary>
        /// The model is written to its file, NGA_3MODEL/NAME with its path.
        /// </summary>
        public static void Save()
        {
            // Asserting first stops a write when the workspace has no NAME to take the file path
            // from.
            CSYS.Assert(ModelG3D.IsOpen());
            string modelNameWithPath = string.Empty;
            CSYS.GtString(_n("NGA_3MODEL"), _n("NAME"), ref modelNameWithPath);
            // WriteWorkspaceParametersToFile normalises only its own copy of the path, so a NAME
            // of "model" is saved to ".\model.g3d" while the stored NAME stays "model".
            ModelG3D.WriteWorkspaceParametersToFile(modelNameWithPath);
        }

        /// <summary>
        /// Save and backup the current model. The backed up model will have a .bak extension.
        /// </summary>
        /// <returns>CSYS.iRunGX return status: success or an error code. If a failure has occurred
        /// the model will not have been saved. </returns>
        public static int SaveAndBackup()
        {
            // These settings tell gms3close.gx to save, to overwrite the .bak backup, and to keep
            // the workspace loaded. Running non-interactively stops the GX from prompting; the
            // mode is restored after the run.
            CSYS.SetInt("GMS3CLOSE", "SAVE", 1);
            CSYS.SetInt("GMS3CLOSE", "OWBAK", 1);
            CSYS.SetInt("GMS3CLOSE", "CLEAR", 0);
            int interactive = CSYS.iInteractive();
            CSYS.SetInteractive(0);

            string GX = string.Empty;
            CSYS.iFindPathEx("gms3close.gx", 1, 7, ref GX);
            int result = CSYS.iRunGX(GX);
            // The status of iRunGX is returned as is, while the interactive mode is restored and
            // "Model changed" is sent whatever that status was.
            CSYS.SetInteractive(interactive);
            CSYS.SendGeneralMessage("NGA", "Model changed");
            return result;
        }

        /// <summary>
        /// Drops unsaved changes by reloading the five workspace groups from the file named by
        /// NAME, then notifies listeners with "Model changed".
        /// </summary>
        public static void Discard()
        {
            CSYS.Assert(ModelG3D.IsOpen());

            string filename = string.Empty;
            CSYS.GtString(_n("NGA_3MODEL"), _n("NAME"), ref filename);
            // The existence check runs before ClearGMS3DWorkspaceParameters, so no group is
            // cleared when there is no file to reload from.
            CSYS.Assert(CSYS.iFileExist(filename));

            // Clearing before loading means the groups end up holding only what
            // LoadWorkspaceParametersFromFile puts into them.
            ModelG3D.ClearGMS3DWorkspaceParameters();
            ModelG3D.LoadWorkspaceParametersFromFile(filename);
            CSYS.SendGeneralMessage("NGA", "Model changed");
        }

        /// <summary>
        /// Save this model to a different gms3d file. The new file becomes the current model.
        /// If there is an existing file with newFilename it will be overwritten.
        /// </summary>
        /// <param name="newModelName">New gms3d filename.</param>
        public static void SaveAs(string newModelName)
        {
            CSYS.Assert(ModelG3D.IsOpen());

            // NAME must change before Save runs, because Save reads NAME to choose its file; with
            // the calls swapped, the old file would be written instead.
            ModelG3D.ChangeModelName(newModelName);
            ModelG3D.Save();
            CSYS.SendGeneralMessage("NGA", "Model changed");
        }

        /// <summary>
        /// Clear the GMS interface workspace data.
        /// </summary>
        public static void ClearGMS3DWorkspaceParameters()
        {
            // Load, save and clear work on the same five groups, so a group added to one of these
            // methods needs adding to the others.
            CSYS.ClearGroup("NGA_3MODEL");
            CSYS.ClearGroup("NGA_E3GRID");
            CSYS.ClearGroup("NGA_VOXEL");
            CSYS.ClearGroup("NGA_3DISPLAY");
            CSYS.ClearGroup("NGA_3DDTAB");
        }

        /// <summary>
        /// Load the GMS interface workspace settings from the gms3d file.
        /// </summary>
        /// <param name="G3dFilePath">Path to the gms3d file.</param>
        public static void LoadWorkspaceParametersFromFile(string G3dFilePath)
        {
            // Note: won't load NGA_3DALL
            CSYS.LoadParm(G3dFilePath, "NGA_3MODEL");
            CSYS.LoadParm(G3dFilePath, "NGA_E3GRID");
            CSYS.LoadParm(G3dFilePath, "NGA_VOXEL");
            CSYS.LoadParm(G3dFilePath, "NGA_3DISPLAY");
            CSYS.LoadParm(G3dFilePath, "NGA_3DDTAB");

        }

        /// <summary>
        /// Write the GMS interface workspace settings to the g3d file.
        /// </summary>
        /// <param name="G3dFilePath">Path to the g3d file.</param>
        public static void WriteWorkspaceParametersToFile(string G3dFilePath)
        {
            ForceG3DExtension(ref G3dFilePath);

            // NGA_3MODEL is saved with flag 0 and the other four groups with flag 1, in this
            // order.
            CSYS.SaveParm(G3dFilePath, 0, "NGA_3MODEL");
            CSYS.SaveParm(G3dFilePath, 1, "NGA_E3GRID");
            CSYS.SaveParm(G3dFilePath, 1, "NGA_VOXEL");
            CSYS.SaveParm(G3dFilePath, 1, "NGA_3DISPLAY");
            CSYS.SaveParm(G3dFilePath, 1, "NGA_3DDTAB");
        }

        /// <summary>
        /// Copy the GMS interface workspace parameters to a REG.
        /// </summary>
        /// <param name="reg">REG to contain the parameters.</param>
        public static void CopyWorkspaceParametersToREG(ref CREG reg)
        {
            // The first four groups are copied whole; NGA_3DDTAB is rebuilt below key by key.
            CSYS.GetREG(reg, "NGA_3MODEL");
            CSYS.GetREG(reg, "NGA_E3GRID");
            CSYS.GetREG(reg, "NGA_VOXEL:w");
            CSYS.GetREG(reg, "NGA_3DISPLAY");

            // Some special folding and preparation so that it's as if the args came from the command line:
            string groupName = "NGA_3DDTAB";
            string key = string.Empty;
            string netkey = string.Empty;
            double ddof, ddrho;

            int nDens = CSYS.iGetInt(groupName, _n("NUMDENS"));
            // Keys are written as group name, dot, key, such as "NGA_3DDTAB.NUMDENS".
            reg.SetInt(string.Format(_n("{0}.NUMDENS"), groupName), nDens);

            // CSYS.iDUMMY is the integer dummy that the parameter store returns when NUMDENS is
            // unset. Skipping it avoids a huge loop. A count of zero or less copies no DDOFF/DDRHO
            // entries.
            if (nDens > 0 && nDens != CSYS.iDUMMY)
            {
                // For NUMDENS = 2 this writes NGA_3DDTAB.DDOFF[0], NGA_3DDTAB.DDRHO[0],
                // NGA_3DDTAB.DDOFF[1] and NGA_3DDTAB.DDRHO[1], each read from the group with the
                // same index.
                for (int i = 0; i < nDens; i++)
                {
                    key = string.Format(_n("DDOFF[{0}]"), i);
                    ddof = CSYS.rGetReal(groupName, key);
                    netkey = string.Format(_n("NGA_3DDTAB.DDOFF[{0}]"), i);
                    reg.SetReal(netkey, ddof);

                    key = string.Format(_n("DDRHO[{0}]"), i);
                    ddrho = CSYS.rGetReal(groupName, key);
                    netkey = string.Format(_n("NGA_3DDTAB.DDRHO[{0}]"), i);
                    reg.SetReal(netkey, ddrho);
                }
            }
        }

        // returns 0 if regs are the same in their GMS-3D related components
        public static int CompareREG(ref CREG reg1, ref CREG reg2)
        {
            // Differing entry counts decide at once. Otherwise each key of reg1 is looked up in
            // reg2 and the two values are compared as strings, case-sensitive. For example, with
            // three entries each, reg1 holding A=1 and reg2 holding A=2 returns 1 at that entry.
            int n1 = reg1.iEntries();
            int n2 = reg2.iEntries();
            if (n1 != n2)
            {
                return 1;
            }

            int i = 0;
            string key = "";
            string val1 = "";
            string val2 = "";
            for (i = 0; i < n1; ++i)
            {
                reg1.GetOne(i, ref key, ref val1);
                reg2.Get(key, ref val2);
                if (string.Compare(val1, val2) != 0)
                {
                    return 1;
                }
            }

            return 0;

        }

        // Duplicate an element from one reg into another
        public static void DupRegElement(ref CREG fromReg, ref CREG toReg, string key)
        {
            // The value is copied as a string under the same key.
            string val = string.Empty;
            fromReg.Get(key, ref val);
            toReg.Set(key, val);
        }

        public static void ChangeModelName(string newModelName)
        {
            // Normalising before storing means NAME, as set here, always ends in .g3d and is
            // rooted or starts with ".\".
            ForceG3DExtension(ref newModelName);
            CSYS.SetString(_n("NGA_3MODEL"), _n("NAME"), newModelName);
        }

        /// <summary>
        /// ".g3d" is appended unless it already appears after the first character. A path prefix of
        /// ".\" is then added unless the name is rooted or already starts with ".\". For example,
        /// "model" becomes ".\model.g3d".
        /// </summary>
        public static void ForceG3DExtension(ref string newModelName)
        {
            // LastIndexOf gives -1 when ".g3d" is absent and 0 when the name starts with it, and
            // both cases append. So ".g3d" becomes ".g3d.g3d", while "a.g3d.old" is left as is
            // because its match is at index 1.
            if (newModelName.LastIndexOf(_n(".g3d")) <= 0)
            {
                newModelName = String.Format(_n("{0}.g3d"), newModelName);
            }

            // "C:\models\m.g3d" and "\m.g3d" are rooted and stay as they are, while "sub\m.g3d"
            // becomes ".\sub\m.g3d".
            if (!Path.IsPathRooted(newModelName) && !newModelName.StartsWith(_n(".\\")))
            {
                newModelName = String.Format(_n(".\\{0}"), newModelName);
            }
        }

        /// <summary>
        /// Check that the G$ program has a GMS-3D workspace.
        /// </summary>
        /// <returns>true if the workspace exists and sufficient infomation
        /// in it.</returns>
        public static bool bIsOpen() // Do not crank up GX and GMS interface
        {
            return (CSYS.iExistString(_n("NGA_3MODEL"), _n("NAME")) == 1); // false if workspace doesn't yet have a model
        }

        /// <summary>
        /// Returns 1 or 0 so the result can go straight to CSYS.Assert, as Save, Discard and SaveAs
        /// do.
        /// </summary>
        public static int IsOpen() // Boolean-type function for GMS
        {
            return (bIsOpen() ? 1 : 0);
        }

        #endregion

        #region GMS-3D interface parameters
        #region 3model, e3grid, voxel

        /// <summary>
        /// Return just the filename of the 3D model.
        /// </summary>
        /// <returns>The filename of the 3D model; no path.</returns>
        public static string ModelName()
        {
            // For example, ".\models\basin.g3d" gives "basin.g3d".
            string modelNameWithPath = string.Empty;
            CSYS.GtString(_n("NGA_3MODEL"), _n("NAME"), ref modelNameWithPath);
            return Path.GetFileName(modelNameWithPath);
        }

        /// <summary>
        /// Follows the COMPONENT key, so with Gxx selected this reports on GXXOBS; a null, empty or
        /// whitespace name counts as absent.
        /// </summary>
        public static bool bHasGravityComponentObservedGrid()
        {
            string obsGridFileName = ModelG3D.GObsGridFileName();
            return !String.IsNullOrWhiteSpace(obsGridFileName);
        }

        public static bool bHasMObs()
        {
            // Tests only that the MOBS key exists, while the gravity check above tests the content
            // of the name.
            return (CSYS.iExistString(_n("NGA_E3GRID"), _n("MOBS")) == 1);
        }

        public static bool bHasGravityComponentErrorGrid()
        {
            string errGridFileName = ModelG3D.GErrGridFileName();
            return !String.IsNullOrWhiteSpace(errGridFileName);
        }

        public static bool bHasMErr()
        {
            return (CSYS.iExistString(_n("NGA_E3GRID"), _n("MERR")) == 1);
        }

        /// <summary>
        /// Enumeration for Model Source.
        /// </summary>
        public enum DensitySource
        {
            /// <summary>
            /// Stored as integers in NGA_3MODEL.DENSRC_n: SetLayerConstantDensity writes 1
            /// (CONSTANT) and IsVoxLayer tests for 4 (VOX).
            /// </summary>
            None = 0,
            CONSTANT = 1,
            VDD = 2,
            LDD = 3,
            VOX = 4
        };

        /// <summary>
        /// Enumeration for Susceptibility Source.
        /// </summary>
        public enum SUSC
        {
            /// <summary>
            /// VOX has the same value 4 as DensitySource.VOX, which IsVoxLayer compares against
            /// when it reads SUSCSRC_n.
            /// </summary>
            None = 0,
            CONSTANT = 1,
            VSD = 2,
            LSD = 3,
            VOX = 4
        };

        /// <summary>
        /// Enumeration for gravity components.
        /// </summary>
        public enum GravityComponents
        {
            /// <summary>
            /// These integer values are stored in NGA_3MODEL.COMPONENT and also index the prefix
            /// array in GetGravityComponentStringForParameter, so reordering them changes both.
            /// </summary>
            Gz = 0,
            Gxx = 1,
            Gyy = 2,
            Gzz = 3,
            Gxy = 4,
            Gxz = 5,
            Gyz = 6
        };

        /// <summary>
        /// Enumeration for response type.
        /// </summary>
        public enum ResponseType
        {
            /// <summary>
            /// Stored as NGA_3CALCF.IMAG by SetModeForMcalcF and read back by
            /// GetCurrentResponseType.
            /// </summary>
            Gravity = 0,
            Magnetics = 1
        };

        public static string SurfaceFileName(int SurfaceNumber)
        {
            // Surfaces are keyed from zero: SurfaceNumber 0 reads SURF_0, the top surface of layer
            // 1.
            string surfString = String.Format(_n("SURF_{0}"), SurfaceNumber.ToString());
            string surfaceFile = null;
            CSYS.GtString(_n("NGA_E3GRID"), surfString, ref surfaceFile);
            return surfaceFile;
        }

        /// <summary>
        /// Get the name of GDB grid corresponding to the top surface of the specified layer.
        /// </summary>
        /// <param name="iLayer">Index for the layer. E.g. iLayer = 1 for first layer.</param>
        /// <returns>The name of the surface grid for the specified layer.</returns>
        public static string LayerSurfaceFileName(int iLayer)
        {
            ValidateLayerIndex(iLayer);
            // Layers count from 1 and surfaces from 0, so layer 3 reads SURF_2.
            int iSurf = iLayer - 1;
            return SurfaceFileName(iSurf);

        }

        /// <summary>
        /// Get the density voxel name corresponding to a given layer.
        /// </summary>
        /// <param name="iLayer">The layer index.</param>
        /// <returns>The density voxel name corresponding to a given layer.</returns>
        public static string LayerDensityVoxelFileName(int iLayer)
        {
            // The layer index goes into the key as is, without validation: layer 2 reads
            // DENVOXEL_2.
            string key = String.Format(_n("DENVOXEL_{0}"), iLayer.ToString());
            return GetVoxelFileName(key);
        }

        public static string LayerSusceptibilityVoxelFileName(int iLayer)
        {
            string key = String.Format(_n("SUSCVOXEL_{0}"), iLayer.ToString());
            return GetVoxelFileName(key);
        }

        /// <summary>
        /// Shared by the density and susceptibility voxel lookups, which both read NGA_VOXEL.
        /// </summary>
        private static string GetVoxelFileName(string key)
        {
            string fileName = null;
            CSYS.GtString(_n("NGA_VOXEL"), key, ref fileName);
            return fileName;
        }

        public static string IndexGridFileName()
        {
            string indexGridFileName = null;
            CSYS.GtString(_n("NGA_E3GRID"), _n("IDX"), ref indexGridFileName);
            return indexGridFileName;
        }

        public static string GTargetSurfaceFileName()
        {
            string gTargetSurfaceFileName = null;
            CSYS.GtString(_n("NGA_E3GRID"), _n("GTARGETSURF"), ref gTargetSurfaceFileName);
            return gTargetSurfaceFileName;
        }

        public static void ThrowOnNoName(string FileName, string Message)
        {
            // Message names the item, so "Gravity anomaly target surface" gives that text followed
            // by the translated " filename is not specified".
            if (String.IsNullOrWhiteSpace(FileName))
            {
                throw new ApplicationException(Message + _(" filename is not specified"));
            }
        }

        public static void ThrowOnBadFileName(string FileName, string Message)
        {
            // The name check runs first, so a blank name is reported as unspecified rather than as
            // a missing file.
            ThrowOnNoName(FileName, Message);
            if (CSYS.iFileExist(FileName) == 0)
            {
                throw new ApplicationException(Message + String.Format(_(" ({0}) does not exist"), FileName));
            }
        }

        /// <summary>
        /// Get the name of observed grid for selected component.
        /// </summary>
        public static string GObsGridFileName()
        {
            // Gz reads GOBS and each tensor component reads its own key, such as GYZOBS for Gyz. A
            // COMPONENT value outside 0 to 6 is cast without a check, lands in default and throws
            // InvalidDataException.
            ModelG3D.GravityComponents gc = GetGravityComponent();
            string obsGridFileName = null;

            switch (gc)
            {
                case GravityComponents.Gz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GOBS"), ref obsGridFileName);
                    break;
                case GravityComponents.Gxx:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXXOBS"), ref obsGridFileName);
                    break;
                case GravityComponents.Gxy:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXYOBS"), ref obsGridFileName);
                    break;
                case GravityComponents.Gxz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXZOBS"), ref obsGridFileName);
                    break;
                case GravityComponents.Gyy:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GYYOBS"), ref obsGridFileName);
                    break;
                case GravityComponents.Gyz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GYZOBS"), ref obsGridFileName);
                    break;
                case GravityComponents.Gzz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GZZOBS"), ref obsGridFileName);
                    break;
                default:
                    throw new System.IO.InvalidDataException();
            }

            return obsGridFileName;
        }

        /// <summary>
        /// Get the name of observed grid for magnetics.
        /// </summary>
        public static string MObsGridFileName()
        {
            string obsGridFileName = null;
            CSYS.GtString(_n("NGA_E3GRID"), _n("MOBS"), ref obsGridFileName);
            return obsGridFileName;
        }



        /// <summary>
        /// Get the name of calc grid for selected component.
        /// </summary>
        public static string GCalcGridFileName()
        {
            // Same mapping with a CALC suffix: Gz reads GCALC and Gzz reads GZZCALC; out-of-range
            // values throw in the same way.
            ModelG3D.GravityComponents gc = GetGravityComponent();
            string calcGridFileName = null;

            switch (gc)
            {
                case GravityComponents.Gz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GCALC"), ref calcGridFileName);
                    break;
                case GravityComponents.Gxx:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXXCALC"), ref calcGridFileName);
                    break;
                case GravityComponents.Gxy:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXYCALC"), ref calcGridFileName);
                    break;
                case GravityComponents.Gxz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXZCALC"), ref calcGridFileName);
                    break;
                case GravityComponents.Gyy:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GYYCALC"), ref calcGridFileName);
                    break;
                case GravityComponents.Gyz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GYZCALC"), ref calcGridFileName);
                    break;
                case GravityComponents.Gzz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GZZCALC"), ref calcGridFileName);
                    break;
                default:
                    throw new System.IO.InvalidDataException();
            }

            return calcGridFileName;
        }

        /// <summary>
        /// Get the name of calc grid for magnetics.
        /// </summary>
        public static string MCalcGridFileName()
        {
            string calcGridFileName = null;
            CSYS.GtString(_n("NGA_E3GRID"), _n("MCALC"), ref calcGridFileName);
            return calcGridFileName;
        }


        /// <summary>
        /// Get the name of error grid for selected component.
        /// </summary>
        public static string GErrGridFileName()
        {
            // Same mapping with an ERR suffix. bHasGravityComponentErrorGrid, UpdateGErrGrid and
            // UpdateErrDatabase all go through here, so they all follow COMPONENT.
            ModelG3D.GravityComponents gc = GetGravityComponent();
            string errGridFileName = null;

            switch (gc)
            {
                case GravityComponents.Gz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GERR"), ref errGridFileName);
                    break;
                case GravityComponents.Gxx:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXXERR"), ref errGridFileName);
                    break;
                case GravityComponents.Gxy:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXYERR"), ref errGridFileName);
                    break;
                case GravityComponents.Gxz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GXZERR"), ref errGridFileName);
                    break;
                case GravityComponents.Gyy:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GYYERR"), ref errGridFileName);
                    break;
                case GravityComponents.Gyz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GYZERR"), ref errGridFileName);
                    break;
                case GravityComponents.Gzz:
                    CSYS.GtString(_n("NGA_E3GRID"), _n("GZZERR"), ref errGridFileName);
                    break;
                default:
                    throw new System.IO.InvalidDataException();
            }

            return errGridFileName;
        }

        /// <summary>
        /// Get the name of error grid for magnetics.
        /// </summary>
        public static string MErrGridFileName()
        {
            string errGridFileName = null;
            CSYS.GtString(_n("NGA_E3GRID"), _n("MERR"), ref errGridFileName);
            return errGridFileName;
        }

        public static void SetNGA_E3GRID(string varName, string gridName)
        {
            // varName is the raw key within NGA_E3GRID, such as "MCALC" or "GXXOBS".
            CSYS.SetString(_n("NGA_E3GRID"), varName, gridName);
        }

        public static string DisplayPath()
        {
            string gwsDir = null;
            CSYS.GtString(_n("NGA_3DISPLAY"), _n("GWSDIR"), ref gwsDir);
            return gwsDir;
        }

        public static double GzRef()
        {
            return CSYS.rGetReal(_n("NGA_3MODEL"), _n("GZREF"));
        }

        public static void SetGzRef(double dZref)
        {
            // SetGzRefToTopoMinimum and SetGzRefToFlatTargetSurface write this value from grid
            // statistics.
            CSYS.SetReal(_n("NGA_3MODEL"), _n("GZREF"), dZref);
        }

        public static int NLayers()
        {
            return CSYS.iGetInt(_n("NGA_3MODEL"), _n("NLAYERS"));
        }

        public static double LayerDensity(int iLayer)
        {
            ValidateLayerIndex(iLayer);
            return CSYS.rGetReal(_n("NGA_3MODEL"), string.Format(_n("DEN_{0}"), iLayer.ToString()));
        }

        public static double LayerDeltaDensity(int iLayer)
        {
            ValidateLayerIndex(iLayer);
            // The density step at the top of the layer: for layer 3 with DEN_3 = 2.67 and DEN_2 =
            // 2.40 it returns 0.27. For layer 1 the subtracted key is DEN_0, which
            // ValidateLayerIndex does not cover.
            return CSYS.rGetReal(_n("NGA_3MODEL"), string.Format(_n("DEN_{0}"), iLayer.ToString())) -
                CSYS.rGetReal(_n("NGA_3MODEL"), string.Format(_n("DEN_{0}"), (iLayer - 1).ToString()));
        }

        public static double ZBottom()
        {
            return CSYS.rGetReal(_n("NGA_3MODEL"), _n("ZBOTTOM"));
        }

        public static bool GTargetIsTopo()
        {
            // An empty GTARGETSURF counts the same as one naming SURF_0. A null name fails this
            // compare and falls through to the comparison with SURF_0.
            if (String.Compare(ModelG3D.GTargetSurfaceFileName(), "") == 0)
            {
                return true;
            }
            if (String.Compare(ModelG3D.GTargetSurfaceFileName(), ModelG3D.SurfaceFileName(0)) == 0)
            {
                return true;
            }

            return false;
        }

        public static bool GTargetIsFlat()
        {
            if (!FlatGTargetCheckHasBeenDone)
            {
                FlatGTargetCheck();
            }
            return FlatGTarget;
        }

        private static void FlatGTargetCheck()
        {
            CST st = CST.Create();
            try
            {
                // Throws ApplicationException before any grid is read when the target name is
                // blank or its file is missing; st is still disposed in finally.
                ThrowOnBadFileName(GTargetSurfaceFileName(), _("Gravity anomaly target surface"));
                GeoEngine.Core.GXNet.CIMU.GridST(GTargetSurfaceFileName(), st);
                double dMin = st.rGetInfo(3);
                double dMax = st.rGetInfo(4);
                // Flat means the statistics at info indexes 3 and 4 are exactly equal, as for a
                // grid with every node at 150.0. Any spread leaves flatGTargetZ as it was.
                FlatGTarget = (dMin == dMax);
                if (FlatGTarget) { flatGTargetZ = dMin; }
            }
            finally
            {
                if (st != null)
                {
                    st.Dispose();
                }
            }
        }

        public static int GetNx()
        {
            return CSYS.iGetInt(_n("NGA_3MODEL"), _n("NX"));
        }

        public static int GetNy()
        {
            return CSYS.iGetInt(_n("NGA_3MODEL"), _n("NY"));
        }

        public static int GetKX()
        {
            return CSYS.iGetInt(_n("NGA_3MODEL"), _n("KX"));
        }

        public static void ValidateLayerIndex(int iLayer)
        {
            // Valid layers run from 1 to NLayers inclusive, so with NLayers equal to 0 every index
            // throws.
            if (iLayer < 1 || NLayers() < iLayer)
            {
                throw new ApplicationException(String.Format(_("Layer index ({0}) out of range: 0 - {1}"), iLayer, NLayers()));
            }
        }

        public static CST SurfaceST(int SurfaceNumber)
        {
            // The caller owns the returned CST and must dispose it, as GetTopoMin and
            // SetGzRefToTopoMinimum do with using.
            CST st = CST.Create();
            string surfaceFileName = SurfaceFileName(SurfaceNumber);
            GeoEngine.Core.GXNet.CIMU.GridST(surfaceFileName, st);
            return st;
        }

        public static CPG GetLayerSurface(int iLayer)
        {
            ValidateLayerIndex(iLayer);
            string surfaceFile = LayerSurfaceFileName(iLayer);
            return GetPG(surfaceFile);
        }

        public static CPG GetPG(string sFileName)
        {
            // The IMG is opened only to size and fill the PG, with NY rows and NX columns, and is
            // disposed before the return. The caller owns the PG.
            CIMG img = GetIMG(sFileName);

            //Dimension the PG
            CPG pg = CPG.Create(img.iNY(), img.iNX(), 5);
            //Copy the data to the PG *** Non static method of IMG***
            img.GetPG(pg);
            img.Dispose();
            return pg;
        }

        public static CIMG GetIMG(string sFileName)
        {
            //Create IMG for reading the file
            return CIMG.CreateFile(5, sFileName, 0);
        }

        public static bool DrapedGravCalcFlagIsSet()
        {
            // Only a stored value of exactly 1 counts as set; 0 or any other value returns false.
            if (1 == CSYS.iGetInt(_n("NGA_3MODEL"), _n("GDRAPED")))
            {
                return true;
            }

            return false;

        }

        public static void SetModeForMcalcF(ResponseType type)
        {
            // Writes 1 for magnetics and 0 for gravity, matching the ResponseType values.
            int iMag = 0;
            if (type == ResponseType.Magnetics)
            {
                iMag = 1;
            }

            CSYS.SetInt(_n("NGA_3CALCF"), _n("IMAG"), iMag);
        }

        public static void SetPartialCalcGridFileName()
        {
            // Only set the partial file name if this has never been called.
            if (GetPartialCalcGridName() == null)
            {
                // ITempFileName builds the name from "gms3tmp_partial.grd", and it is kept in
                // NGA_E3GRID.PARTIAL so later calls reuse it.
                string partialFileName = string.Empty;
                CSYS.ITempFileName("gms3tmp_partial.grd", ref partialFileName);
                CSYS.SetString(_n("NGA_E3GRID"), _n("PARTIAL"), partialFileName);
            }
        }
        public static void ClearPartialCalcGridFileName()
        {
            // Deletes the grid file but keeps the PARTIAL key, so a later
            // SetPartialCalcGridFileName keeps the same name.
            string partialFileName = GetPartialCalcGridName();
            if (partialFileName != null)
            {
                CSYS.iDeleteGridFile(partialFileName);
            }
        }

        public static double GetTopoMin()
        {
            // Returns statistic 3 of the SURF_0 grid; the using block disposes the CST once the
            // value is read.
            using (CST stats = SurfaceST(0))
            {
                return stats.rGetInfo(3);
            }
        }

        public static void SetGzRefToTopoMinimum()
        {
            // Writes the same SURF_0 statistic that GetTopoMin returns into GZREF.
            using (CST stats = ModelG3D.SurfaceST(0))
            {
                ModelG3D.SetGzRef(stats.rGetInfo(3));
            }
        }

        public static void SetGzRefToFlatTargetSurface()
        {
            // Throws through FlatGTargetZ when the target is not flat, and GZREF is then left
            // unchanged.
            ModelG3D.SetGzRef(FlatGTargetZ);
        }

        public static CPG RetrievePartialCalcPG()
        {
            // With no PARTIAL key the name passed on is null.
            return ModelG3D.GetPG(GetPartialCalcGridName());
        }

        public static string GetPartialCalcGridName()
        {
            string partialFileName = null;
            // The existence check makes null the answer for a name that was never set, which
            // SetPartialCalcGridFileName tests.
            if (CSYS.iExistString(_n("NGA_E3GRID"), _n("PARTIAL")) == 1)
            {
                CSYS.GtString(_n("NGA_E3GRID"), _n("PARTIAL"), ref partialFileName);
            }

            return partialFileName;

        }

        public static CIMG RetrievePartialCalcIMG()
        {
            return ModelG3D.GetIMG(GetPartialCalcGridName());
        }

        public static CPG GetLayerSurfaceRelativeToItsMinimum(int iLayer)
        {
            ValidateLayerIndex(iLayer);
            CPG pg = GetLayerSurface(iLayer);

            // These start values are passed to Range, which fills dMin and dMax from the grid.
            double dMin = 1.0E32;
            double dMax = -9.0E31;
            pg.Range(ref dMin, ref dMax);
            // Shifts the grid so its lowest node becomes 0: a surface from 120 to 340 becomes 0 to
            // 220.
            CPGU.AddScalar(pg, -dMin);

            return pg;
        }

        public static CPG GetLayerSurfaceRelativeToItsMinimum(int iLayer, CST st)
        {
            ValidateLayerIndex(iLayer);
            CPG pg = GetLayerSurface(iLayer);
            // Uses info index 3 of the caller's CST instead of computing the range here, so st
            // must describe this same layer surface or the shift is off by the difference.
            CPGU.AddScalar(pg, (st.rGetInfo(3) * -1));
            return pg;
        }

        public static CPG GetLayerSurfaceRelativeToItsMinimumInMeters(int iLayer, double factor, ref CST st)
        {
            ValidateLayerIndex(iLayer);
            CPG pg = ModelG3D.GetLayerSurface(iLayer);

            // Scaling runs before the statistics, so the shift uses the scaled minimum. With
            // factor 0.3048, a surface from 1000 to 2000 becomes 304.8 to 609.6 and is then
            // shifted to 0 to 304.8. A factor of exactly 1.0 skips the multiply.
            if (factor != 1.0)
            {
                CPGU.MultiplyScalar(pg, factor);
            }

            // st is filled here for the caller and describes the scaled surface before the shift.
            pg.Statistics(st);
            CPGU.AddScalar(pg, (st.rGetInfo(3)) * -1);
            return pg;
        }

        public static void UpdateGErrGrid()
        {
            CIMG obsIMG = null;
            CIMG calcIMG = null;
            CIMG errIMG = null;
            CIEXP exp = CIEXP.Create();

            try
            {
                // The grids are touched only when the observed file exists, the error name is
                // non-empty and the calculated file exists; otherwise the method returns with no
                // grid opened.
                string GObsGridFilename = ModelG3D.GObsGridFileName();

                if (CSYS.iFileExist(GObsGridFilename) != 0)
                {
                    string GErrGridName = ModelG3D.GErrGridFileName();
                    if (GErrGridName.Length > 0)
                    {
                        obsIMG = CIMG.CreateFile(5, GObsGridFilename, 0);

                        string GCalcGridFilename = ModelG3D.GCalcGridFileName();
                        if (CSYS.iFileExist(GCalcGridFilename) != 0)
                        {

                            calcIMG = CIMG.CreateFile(5, GCalcGridFilename, 0);
                            if (CSYS.iFileExist(GErrGridName) == 0)
                            {
                                // A missing error grid is created with the observed grid as its
                                // template, while an existing one is opened in mode 2; in both
                                // cases the formula assigns its values.
                                errIMG = CIMG.CreateOutFile(5, GErrGridName, obsIMG);
                            }
                            else
                            {
                                errIMG = CIMG.CreateFile(5, GErrGridName, 2);
                            }

                            exp.AddGrid(obsIMG, _n("obs"));
                            exp.AddGrid(calcIMG, _n("calc"));
                            exp.AddGrid(errIMG, _n("err"));

                            // For example, obs 12.5 and calc 10.0 at a node give err 2.5.
                            exp.DoFormula(_n("err = obs - calc;"), 1024);
                        }
                    }

                }



            }
            finally
            {
                // All three grids and the expression are disposed whether the formula ran or
                // threw; grids that were never opened are null and skipped.
                if (obsIMG != null)
                {
                    obsIMG.Dispose();
                }
                if (calcIMG != null)
                {
                    calcIMG.Dispose();
                }
                if (errIMG != null)
                {
                    errIMG.Dispose();
                }
                if (exp != null)
                {
                    exp.Dispose();
                }
            }
        }

        public static void UpdateMErrGrid()
        {
            CIMG obsIMG = null;
            CIMG calcIMG = null;
            CIMG errIMG = null;
            CIEXP exp = CIEXP.Create();

            try
            {
                // Same steps on the MOBS, MCALC and MERR grids; this path does not depend on
                // COMPONENT.
                string MObsGridFilename = ModelG3D.MObsGridFileName();

                if (CSYS.iFileExist(MObsGridFilename) != 0)
                {
                    string MErrGridName = ModelG3D.MErrGridFileName();
                    if (MErrGridName.Length > 0)
                    {
                        obsIMG = CIMG.CreateFile(5, MObsGridFilename, 0);

                        string MCalcGridFilename = ModelG3D.MCalcGridFileName();
                        if (CSYS.iFileExist(MCalcGridFilename) != 0)
                        {

                            calcIMG = CIMG.CreateFile(5, MCalcGridFilename, 0);
                            if (CSYS.iFileExist(MErrGridName) == 0)
                            {
                                errIMG = CIMG.CreateOutFile(5, MErrGridName, obsIMG);
                            }
                            else
                            {
                                errIMG = CIMG.CreateFile(5, MErrGridName, 2);
                            }

                            exp.AddGrid(obsIMG, _n("obs"));
                            exp.AddGrid(calcIMG, _n("calc"));
                            exp.AddGrid(errIMG, _n("err"));

                            exp.DoFormula(_n("err = obs - calc;"), 1024);
                        }
                    }

                }

            }
            finally
            {
                if (obsIMG != null)
                {
                    obsIMG.Dispose();
                }
                if (calcIMG != null)
                {
                    calcIMG.Dispose();
                }
                if (errIMG != null)
                {
                    errIMG.Dispose();
                }

                if (exp != null)
                {
                    exp.Dispose();
                }
            }
        }

        public static void UpdateGCalcGridStats()
        {
            int temp = 0;
            double dtemp = 0;
            // Called for its effect on the grid named by the selected component's calc key; every
            // returned count and value goes into two throwaway locals.
            GeoEngine.Core.GXNet.CIMU.GridStatExt(
                ModelG3D.GCalcGridFileName(), 1,
                ref temp, ref temp,
                ref dtemp, ref dtemp,
                ref dtemp, ref dtemp);
        }

        public static void UpdateMCalcGridStats()
        {
            int temp = 0;
            double dtemp = 0;
            // Same call on the MCALC grid, with the outputs discarded.
            GeoEngine.Core.GXNet.CIMU.GridStatExt(ModelG3D.MCalcGridFileName(),
                1, ref temp, ref temp, ref dtemp, ref dtemp, ref dtemp, ref dtemp);
        }

        public static ResponseType GetCurrentResponseType()
        {
            // Gravity is the default: a missing IMAG or any value other than 1 gives Gravity.
            if (CSYS.iExistInt(_n("NGA_3CALCF"), _n("IMAG")) == 1 &&
                CSYS.iGetInt(_n("NGA_3CALCF"), _n("IMAG")) == (int)ResponseType.Magnetics)
            {
                return ResponseType.Magnetics;
            }

            return ResponseType.Gravity;
        }

        public static void UpdateAnomalyMap(string AnomalyGridFileName)
        {
            int nCurrentInteractive = CSYS.iInteractive();
            int nInteractive = 0;
            // The grid name reaches the GX programs through NGA_3REZONE.GRIDNAME.
            CSYS.SetString("NGA_3REZONE", "GRIDNAME", AnomalyGridFileName);
            CSYS.SetInteractive(nInteractive);
            // gms3rezone.gx runs only when gms3regmap.gx returns 0, and the interactive mode is
            // restored in both cases.
            if (CSYS.iRunGX(_n("gms3regmap.gx")) == 0)
            {
                CSYS.iRunGX(_n("gms3rezone.gx"));
            }
            CSYS.SetInteractive(nCurrentInteractive);
        }

        public static void UpdateGravAnomalyMaps()
        {
            // The calc map is always updated; the error map only when the selected component has a
            // non-blank error grid name.
            UpdateAnomalyMap(GCalcGridFileName());
            if (bHasGravityComponentErrorGrid())
            {
                UpdateAnomalyMap(GErrGridFileName());
            }
        }

        public static void UpdateSuscAnomalyMaps()
        {
            UpdateAnomalyMap(MCalcGridFileName());
            // The error map is updated when the MERR key exists, whatever its content.
            if (bHasMErr())
            {
                UpdateAnomalyMap(MErrGridFileName());
            }
        }
        public static void UpdateErrDatabase()
        {
            int nCurrentInteractive = CSYS.iInteractive();
            int nInteractive = 0;

            // Runs only when the selected gravity component has an error grid name. A nonzero
            // return shows a warning instead of throwing, and the interactive mode is restored in
            // both branches.
            if (bHasGravityComponentErrorGrid())
            {
                CSYS.SetInteractive(nInteractive);
                if (CSYS.iRunGX(_n("gms3erredb.gx")) != 0)
                {
                    CSYS.DisplayMessage(_("Warning"), _("Err database update failed"));
                }
            }
            CSYS.SetInteractive(nCurrentInteractive);
        }

        public static void ShareLog(string gxGroup, string logGroup, string logFilename)
        {
            // Sets SHARELOG in the GX's group and points LOGFILE in the log group at the given
            // file; the caller names both groups.
            CSYS.SetInt(gxGroup, "SHARELOG", 1);
            CSYS.SetString(logGroup, "LOGFILE", logFilename);
        }

        public static void LogStats(string GridName, string tag)
        {
            CST stats = null;
            try
            {
                // The tag is written before the statistics lines, and the CST is disposed even if
                // logging throws.
                stats = Ixritra.GravityAndMagneticsModeling.Utility.GridStats.GetStatsForGrid(GridName);
                Trace.WriteLine(tag);
                Ixritra.GravityAndMagneticsModeling.Utility.GridStats.LogStats(stats);
            }
            finally
            {
                if (stats != null)
                {
                    stats.Dispose();
                }
            }
        }

        public static void LogStats(CPG pg, string tag)
        {
            CST stats = null;
            try
            {
                // Same as the grid-name overload, with the statistics taken from a PG already in
                // memory.
                stats = Ixritra.GravityAndMagneticsModeling.Utility.GridStats.GetStatsForPG(pg);
                Trace.WriteLine(tag);
                Ixritra.GravityAndMagneticsModeling.Utility.GridStats.LogStats(stats);
            }
            finally
            {
                if (stats != null)
                {
                    stats.Dispose();
                }
            }
        }

        public static void LogArrayRange(ref double[,] d, string tag)
        {
            // These start values go to daaRange, which fills min and max. The line written is the
            // tag followed by "min/max: " and both values as formatted by PrettyPrint.
            double min = 1.0E32;
            double max = -9.0E31;
            Ixritra.GravityAndMagneticsModeling.Utility.ArrayTools.daaRange(ref d, ref min, ref max);

            Trace.WriteLine(String.Concat(tag, String.Format(_n("min/max: {0},{1}"), Ixritra.GravityAndMagneticsModeling.Utility.GridStats.PrettyPrint(min), Ixritra.GravityAndMagneticsModeling.Utility.GridStats.PrettyPrint(max))));
        }

        public static void LogDouble(double d, string tag)
        {
            Trace.WriteLine(tag + Ixritra.GravityAndMagneticsModeling.Utility.GridStats.PrettyPrint(d));
        }

        public static bool HasVoxLayer()
        {
            // Checks layers 1 to NLayers and stops at the first VOX layer; with no layers it
            // returns false. Which source key is read depends on the current response type.
            int n = NLayers();
            int i;
            for (i = 1; i <= n; ++i)
            {
                if (IsVoxLayer(i))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsVoxLayer(int iLayer)
        {
            ValidateLayerIndex(iLayer);
            string key = null;

            // Gravity reads DENSRC_n and magnetics reads SUSCSRC_n, so layer 2 under magnetics
            // reads SUSCSRC_2.
            if (ModelG3D.GetCurrentResponseType() == ResponseType.Gravity)
            {
                key = string.Format(_n("DENSRC_{0}"), iLayer);
            }
            else
            {
                key = string.Format(_n("SUSCSRC_{0}"), iLayer);
            }

            // Both keys are compared with 4, the VOX value shared by DensitySource and SUSC.
            if (CSYS.iGetInt(_n("NGA_3MODEL"), key) == (int)ModelG3D.DensitySource.VOX)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Clips a voxel with 3D grids and returns the resulting voxel.
        /// </summary>
        /// <param name="inputVoxel">The path to the input voxel.</param>
        /// <param name="outputVoxel">The path to the output voxel.</param>
        /// <param name="topLayerGridPath">The path to the 3D grid to be used at the top layer.</param>
        /// <param name="bottomLayerGridPath">The path to the 3D grid to be used at the bottom layer. This 3D grid will be ignored if the pathname is null or empty.</param>
        /// <param name="fillValue">The constant density (g/cm3) or susceptibility (nT) value to use for the portion of the vox layer that falls above the top and below the bottom surfaces.</param>
        public static void ClipVoxelWithGrids(string inputVoxel, string outputVoxel, string topLayerGridPath, string bottomLayerGridPath, double fillValue)
        {
            // Checks run in order, each throwing ApplicationException: the input voxel file must
            // exist, the top grid must be named, and the two voxel paths must differ as exact
            // strings.
            if (!File.Exists(inputVoxel))
            {
                throw new ApplicationException(_("Input voxel is required."));
            }
            if (string.IsNullOrEmpty(topLayerGridPath))
            {
                throw new ApplicationException(_("Top layer must be specified."));
            }
            if (string.Compare(inputVoxel, outputVoxel) == 0)
            {
                throw new ApplicationException(_("Input voxel and output voxel cannot be the same."));
            }

            double zbottom = CSYS.rGetReal(_n("NGA_3MODEL"), _n("ZBOTTOM"));
            // A ZBOTTOM equal to CSYS.rDUMMY is treated as missing. The check runs before the
            // expression is built, so that the value never ends up as a bound in the clip
            // expression.
            if (zbottom == CSYS.rDUMMY)
            {
                throw new ApplicationException(_("Parameter specifying Z bottom not found or has dummy value."));
            }

            string expression = string.Empty;

            using (CLST grids = CLST.Create(1024))
            {
                // GT and GB are the names the expression uses for the top and bottom grids; VM and
                // VO name the input and output voxels in CVOX.Math.
                grids.AddItem(topLayerGridPath, "GT");
                if (!string.IsNullOrEmpty(bottomLayerGridPath))
                {
                    grids.AddItem(bottomLayerGridPath, "GB");
                    // A cell gets fillValue when Z is below GB or above GT, and each test is
                    // skipped where its grid is dummy; otherwise the cell keeps its VM value. For
                    // fillValue 0.5 the expression ends "? 0.5 : VM;", and InvariantCulture keeps
                    // the decimal point a period in every locale.
                    expression = String.Format(CultureInfo.InvariantCulture, _n("VO = ((GB != DUMMY && Z < GB) || (GT != DUMMY && Z > GT)) ? {0} : VM;"), fillValue);
                }
                else
                {
                    // Without a bottom grid the fixed ZBOTTOM takes the place of GB. With ZBOTTOM
                    // -5000 and fillValue 0, cells with Z below -5000, or above a non-dummy GT,
                    // become 0.
                    expression = String.Format(CultureInfo.InvariantCulture, _n(" VO = ((Z < {0}) || (GT != DUMMY && Z > GT)) ? {1} : VM;"), zbottom, fillValue);
                }

                GeoEngine.Core.GXNet.CVOX result = GeoEngine.Core.GXNet.CVOX.Math(inputVoxel, "VM", outputVoxel, "VO", expression, grids);
                // The returned voxel object is disposed at once, and the grid list is disposed by
                // the using block.
                result.Dispose();
            }
        }

        public static ModelG3D.DensitySource GetLayerDensitySource(int layerIndex)
        {
            ValidateLayerIndex(layerIndex);
            string key = string.Format(_n("DENSRC_{0}"), layerIndex);
            // A missing DENSRC_n gives None, and a stored integer is cast to the enum without a
            // range check.
            if (CSYS.iExistInt(_n("NGA_3MODEL"), key) == 1)
            {
                return (ModelG3D.DensitySource)CSYS.iGetInt(_n("NGA_3MODEL"), key);
            }
            else
            {
                return DensitySource.None;
            }

        }

        public static void SetLayerConstantDensity(int iLayer, double value)
        {
            ValidateLayerIndex(iLayer);

            string key = string.Format(_n("DEN_{0}"), iLayer);
            // Writes the value to DEN_n and marks DENSRC_n with 1, DensitySource.CONSTANT.
            CSYS.SetReal(_n("NGA_3MODEL"), key, value);

            key = string.Format(_n("DENSRC_{0}"), iLayer);
            CSYS.SetInt(_n("NGA_3MODEL"), key, 1);
        }

        public static bool IsInDebuggingMode()
        {
            // Only GMS3DEBUG.FILTER equal to 1 turns this mode on.
            if (CSYS.iGetInt(_n("GMS3DEBUG"), _n("FILTER")) == 1)
            {
                return true;
            }

            return false;
        }

        internal static ModelG3D.GravityComponents GetGravityComponent()
        {
            // Without a COMPONENT key, Gz is assumed; a stored value is cast without a range
            // check.
            if (CSYS.iExistInt(_n("NGA_3MODEL"), _n("COMPONENT")) == 1)
            {
                return (ModelG3D.GravityComponents)CSYS.iGetInt(_n("NGA_3MODEL"), _n("COMPONENT"));
            }
            else
            {
                return ModelG3D.GravityComponents.Gz;
            }
        }

        internal static string GetGravityComponentStringForParameter(ModelG3D.GravityComponents component, string inputParameter)
        {
            // The array order matches the enum values, so Gz with "OBS" gives "GOBS" and Gxy (4)
            // with "CALC" gives "GXYCALC", the same keys the file name switches read. A component
            // outside 0 to 6 throws IndexOutOfRangeException.
            string[] gravityComponentStrings = { _n("G"), _n("GXX"), _n("GYY"), _n("GZZ"), _n("GXY"), _n("GXZ"), _n("GYZ") };

            return string.Format(_n("{0}{1}"), gravityComponentStrings[(int)component], inputParameter);
        }

        internal static string GetGravityInlineFilterFile()
        {
            // Reads the GILFILTER key of NGA_E3GRID, or returns null when it is absent.
            return GetInlineFilterFile(_n("GILFILTER"));
        }

        internal static string GetMagneticInlineFilterFile()
        {
            // Reads the MILFILTER key of NGA_E3GRID, or returns null when it is absent.
            return GetInlineFilterFile(_n("MILFILTER"));
        }

        private static string GetInlineFilterFile(string parameter)
        {
            string sInlineFilter = null;
            // Returns null when the key is absent, so callers can tell an unset filter from a
            // stored name.
            if (CSYS.iExistString(_n("NGA_E3GRID"), parameter) == 1)
            {
                CSYS.GtString(_n("NGA_E3GRID"), parameter, ref sInlineFilter);
            }

            return sInlineFilter;
        }
        #endregion
        #endregion
    }
}
