/*
 * Runs a dialog that lets the user pick GMS 2D model files, choose block or horizon names found in
 * those models, and pick a clipping grid, then writes the chosen items to a geostring file.
 * Callers enter through ExtractBlocksFromModels or ExtractHorizonsFromModels, which set
 * extractMode, fill the available-names list and call Run. Run then either shows the dialog or,
 * when not interactive, loads stored settings, and on OK calls Execute, which validates again and
 * hands the models, names, area and coordinate system to a generator. The clip-grid text handler
 * is the only code that assigns area and coordinateSystem. The form owns that coordinate system
 * clone and disposes it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ixritra.Core;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.GMS2D
{
    /// <summary>
    /// Form/GX used to extract block models from gms files into geostring files based on user selection.
    /// </summary>
    public partial class ExtractBlocksToGeostring : BaseForm
    {
        #region Private fields

        /// <summary>
        /// Whether blocks or horizons are being extracted.
        /// </summary>
        private ExtractMode extractMode;

        /// <summary>
        /// Coordinate system of the clipping grid.
        /// </summary>
        private ICoordinateSystem coordinateSystem;

        /// <summary>
        /// Extents of the clipping grid.
        /// </summary>
        private Area area;

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ExtractBlocksToGeostring()
        {
            // InitializeComponent must run first: it creates the controls and gives each file
            // control a one-element Filters array, which the next lines replace.
            InitializeComponent();

            // While the mode is Unknown, fileEditControlModels_TextChanged returns early, so text
            // set during construction does not fill the list.
            extractMode = ExtractMode.Unknown;

            this.fileEditControlModels.Filters = new FileFilters[] { FileFilters.gState_MSys2dCTI01_2009 };
            this.fileEditControlGeostring.Filters = new FileFilters[] { FileFilters.GeostringsCtiGst };
            this.fileEditControlClipGrid.Filters = new FileFilters[] { FileFilters.Gsf };
        }

        /// <summary>
        /// Constructor taking a GX handle
        /// </summary>
        /// <param name="iGeo">GX handle</param>
        public ExtractBlocksToGeostring(int iGeo)
            : base(iGeo)
        {
            // Same body as the default constructor; the handle only goes to the base form.
            InitializeComponent();

            extractMode = ExtractMode.Unknown;

            this.fileEditControlModels.Filters = new FileFilters[] { FileFilters.gState_MSys2dCTI01_2009 };
            this.fileEditControlGeostring.Filters = new FileFilters[] { FileFilters.GeostringsCtiGst };
            this.fileEditControlClipGrid.Filters = new FileFilters[] { FileFilters.Gsf };
        }
        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Initialize the form before displaying it.
        /// </summary>
        protected override void InitializeForm()
        {
            base.InitializeForm();

            // Only horizon mode changes the captions; Blocks and Unknown keep the designer texts.
            if (this.extractMode == ExtractMode.Horizons)
            {
                this.Text = this._("Extract Horizons to Geostring File");
                this.labelControlClipGrid.Text = this._("Clip horizons to grid extents:");
                this.labelControlBlocks.Text = this._("Horizons");
            }

            //Reset values
            ClearClippingInfo();
        }


        /// <summary>
        /// Called to validate data
        /// </summary>
        /// <param name="strINIError">Returns The INI error</param>
        /// <param name="bUseErrorProvider">Flag if we want to error be error-provided</param>
        /// <returns>True if valid</returns>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            bool retVal = true;

            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
            {
                retVal = false;
            }

            // The empty-selection check is skipped once the base validation has failed, so only
            // one of these two messages is set.
            if (retVal && dragDropListBoxSelectedBlocks.Items.Count == 0)
            {
                // Any mode other than Blocks, Unknown included, is reported as "horizon".
                strINIError = String.Format(this._("At least one {0} is required."), extractMode == ExtractMode.Blocks ? this._("block") : this._("horizon"));
                ControlErrorProvider.SetError(labelControlSelected, strINIError);
                retVal = false;
            }

            string reasonWhy;
            // The grid check runs even after earlier failures, and a later failure overwrites
            // strINIError, so the grid message is the one returned.
            using (IGrid gsf = Grid.OpenReadOnly(fileEditControlClipGrid.CurrentValue()))
            {
                using (ICoordinateSystem cs = gsf.GetCoordinateSystem())
                {
                    // A rotated grid reports only the rotation error; its coordinate system is not
                    // checked.
                    if (gsf.Rotation != 0.0)
                    {
                        strINIError = this._("Rotated grids are not supported.");
                        ControlErrorProvider.SetError(fileEditControlClipGrid, strINIError);
                        retVal = false;
                    }
                    else if (!IsValidCoordinateSystem(cs, out reasonWhy))
                    {
                        strINIError = reasonWhy;
                        ControlErrorProvider.SetError(fileEditControlClipGrid, strINIError);
                        retVal = false;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Extract blocks from the models specified by user.
        /// </summary>
        [GeoEngine.Core.GXNet.CGXAttribute("")]
        public void ExtractBlocksFromModels()
        {
            // The mode must be set before the handler call below, or the handler returns without
            // filling the list.
            extractMode = ExtractMode.Blocks;
            // Calls the handler directly so the list reflects any model path already in the
            // control.
            fileEditControlModels_TextChanged(this, new EventArgs());
            this.HelpTopicID = TranslateForm._n("gmsgxnet.extract_2d_blocks_to_geostrings");
            Run();
        }

        /// <summary>
        /// Extract horizons from the models specified by user.
        /// </summary>
        [GeoEngine.Core.GXNet.CGXAttribute("")]
        public void ExtractHorizonsFromModels()
        {
            extractMode = ExtractMode.Horizons;
            fileEditControlModels_TextChanged(this, new EventArgs());
            this.HelpTopicID = TranslateForm._n("gmsgxnet.extract_2d_horizons_to_geostrings");
            Run();
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Runs a GX form
        /// </summary>
        private void Run()
        {
            // Starts as OK so the non-interactive path, which shows no dialog, still goes on to
            // Execute.
            DialogResult rslt = DialogResult.OK;

            try
            {
                InitializeForm();

                // Zero means a non-interactive run: no dialog is shown and the selection comes
                // from stored settings.
                if (GeoEngine.Core.GXNet.CSYS.iInteractive() == 0)
                {
                    ini.RefreshControls();
                    PopulateListBoxWithTestData();
                }
                else
                {
                    rslt = ShowDialog();
                }
            }
            catch (ApplicationException appException)
            {
                // An ApplicationException with an empty message is treated as a quiet cancel; one
                // with text aborts with that text.
                if (appException.Message.Length > 0)
                {
                    GeoEngine.Core.GXNet.CSYS.Abort(appException.Message);
                }
                else
                {
                    rslt = DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including the ArgumentException from
                // PopulateListBoxWithTestData, aborts with a message naming this form.
                GeoEngine.Core.GXNet.CSYS.Abort(String.Format(TranslateForm._n("Failure in the \"{0}\" GX.NET form ({1})"), this.Name, ex.Message));
            }

            //If they pressed OK and life was otherwise good, try executing.

            if (DialogResult.OK == rslt)
            {
                try
                {
                    Execute();
                }
                catch (Exception ex)
                {
                    // Exceptions with an empty message are swallowed without an abort.
                    if (ex.Message.Length > 0)
                    {
                        GeoEngine.Core.GXNet.CSYS.Abort(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Do the work
        /// </summary>
        private void Execute()
        {
            string strINIError = String.Empty;

            // Validates again with the error provider off, because on the non-interactive path the
            // OK handler never ran.
            if (!bValidateDialog(ref strINIError, false))
            {
                GeoEngine.Core.GXNet.CSYS.Abort(strINIError);
            }

            List<string> tokenList = GetTokenList();
            IGms2dBlocksAndHorizonsGenerator generator = GetStringGenerator(GetListOfModels(), tokenList);
            // The output path is taken from the control as it stands; GetListOfModels may return
            // null here if no models were given.
            generator.Generate(fileEditControlGeostring.CurrentValue());
        }

        /// <summary>
        /// m_btnOK carries DialogResult.OK, so the dialog closes unless this handler sets
        /// DialogResult to None.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!bValidateDialog())
                {
                    DialogResult = DialogResult.None;
                    return;
                }

                // Settings are written to disk only after validation passes, so a failed OK leaves
                // the stored values unchanged.
                ini.SyncDiskToMatchCurrentControls();
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // After showing the message, the pending error is cleared and the dialog stays
                // open for correction.
                GeoEngine.Core.GXNet.CSYS.iClearErrAP();

                this.DialogResult = DialogResult.None;
            }
        }

        private void fileEditControlModels_TextChanged(object sender, EventArgs e)
        {
            if (this.extractMode == ExtractMode.Unknown)
            { return; }

            // Only the available list is rebuilt; the Selected list keeps its entries, even names
            // that the new models lack.
            this.dragDropListBoxBlocks.Items.Clear();


            List<string> modelList = this.GetListOfModels();
            if (modelList != null)
            {
                if (extractMode == ExtractMode.Blocks)
                {
                    foreach (string blockName in Gms2dUtilities.GetDistinctBlockNamesFromModels(modelList))
                    {
                        this.dragDropListBoxBlocks.Items.Add(blockName);
                    }
                }
                else
                {
                    foreach (string surfaceName in Gms2dUtilities.GetDistinctHorizonNamesFromModels(modelList))
                    {
                        this.dragDropListBoxBlocks.Items.Add(surfaceName);
                    }
                }
            }
        }

        private List<string> GetListOfModels()
        {
            // The control returns paths joined by '|'; empty pieces are dropped.
            string[] modelList = this.fileEditControlModels.strFilePath().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (modelList.Length > 0 && modelList[0] != String.Empty)
            {
                string path = Path.GetDirectoryName(modelList[0]);
                // Every file is rebased onto the first file's folder, for example
                // "C:\m\a.gms|b.gms" gives "C:\m\a.gms" and "C:\m\b.gms".
                return modelList.Select(c => Path.Combine(path, Path.GetFileName(c))).ToList();
            }

            // Null rather than an empty list when no models are given; callers must test for null.
            return null;
        }

        private void fileEditControlClipGrid_TextChanged(object sender, EventArgs e)
        {
            // Clears any earlier error first so a message about the previous grid does not linger.
            ControlErrorProvider.SetError(fileEditControlClipGrid, String.Empty);

            string filePath = this.fileEditControlClipGrid.CurrentValue();
            // Qualifiers are stripped only for the existence test; the grid is opened with the
            // unstripped value.
            FileUtil.strStripQualifiers(ref filePath);

            // When the file does not exist, the earlier coordinate system, area and labels are
            // left as they were.
            if (!File.Exists(filePath))
            { return; }

            using (IGrid gsf = Grid.OpenReadOnly(fileEditControlClipGrid.CurrentValue()))
            {
                using (ICoordinateSystem cs = gsf.GetCoordinateSystem())
                {
                    if (this.coordinateSystem != null)
                    {
                        // The old clone is disposed before it is replaced, since the form owns it.
                        this.coordinateSystem.Dispose();
                    }
                    // A clone is kept because the using block disposes cs when it ends.
                    this.coordinateSystem = cs.Clone();

                    string reasonWhy;
                    // An invalid coordinate system is still stored and the area still set; the
                    // problem is only flagged on the control.
                    if (!IsValidCoordinateSystem(this.coordinateSystem, out reasonWhy))
                    {
                        ControlErrorProvider.SetError(fileEditControlClipGrid, reasonWhy);
                    }

                    // Area takes minimum X, minimum Y, maximum X, maximum Y in that order.
                    this.area = new Area(gsf.Extents.MinX, gsf.Extents.MinY, gsf.Extents.MaxX, gsf.Extents.MaxY);

                    labelControlCSvalue.Text = cs.ProjectionName;
                    labelControlMinXvalue.Text = gsf.Extents.MinX.ToString();
                    labelControlMinYvalue.Text = gsf.Extents.MinY.ToString();
                    labelControlMaxXvalue.Text = gsf.Extents.MaxX.ToString();
                    labelControlMaxYvalue.Text = gsf.Extents.MaxY.ToString();
                }
            }
        }

        /// <summary>
        /// Handles non-interactive runs - populates the selected list box from the stored settings.
        /// </summary>
        private void PopulateListBoxWithTestData()
        {
            string storedNames = "";

            if (extractMode == ExtractMode.Blocks)
            {
                // Reads a '|'-separated list of names from the GMS2D_GEOSTRING group, under
                // BLOCKS_TEST or HORIZONS_TEST depending on the mode.
                GeoEngine.Core.GXNet.CSYS.GtString(TranslateForm._n("GMS2D_GEOSTRING"), TranslateForm._n("BLOCKS_TEST"), ref storedNames);
            }
            else
            {
                GeoEngine.Core.GXNet.CSYS.GtString(TranslateForm._n("GMS2D_GEOSTRING"), TranslateForm._n("HORIZONS_TEST"), ref storedNames);
            }

            // Empty pieces are dropped, so "A|B||C" gives three names: A, B and C.
            string[] tokens = storedNames.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            if (tokens.Length < 1)
            {
                // ArgumentException is not an ApplicationException, so Run catches it in its
                // general handler and aborts.
                throw new ArgumentException(TranslateForm._n("Unable to extract data from test string."));
            }

            foreach (string token in tokens)
            {
                this.dragDropListBoxSelectedBlocks.Items.Add(token);
            }
        }

        /// <summary>
        /// Get the token strings as a list object.
        /// </summary>
        /// <returns></returns>
        private List<string> GetTokenList()
        {
            List<string> tokenList = new List<string>();

            // Keeps the Selected list's display order, which is the order the generator receives.
            foreach (object token in dragDropListBoxSelectedBlocks.Items)
            {
                tokenList.Add(token.ToString());
            }

            return tokenList;
        }

        /// <summary>
        /// Creates a geostring generator
        /// </summary>
        /// <param name="modelList"></param>
        /// <param name="tokenList"></param>
        /// <returns></returns>
        private IGms2dBlocksAndHorizonsGenerator GetStringGenerator(List<string> modelList, List<string> tokenList)
        {
            IGms2dBlocksAndHorizonsGenerator generator = null;

            // The names fill exactly one of the generator's two name lists; the other is passed as
            // null.
            if (extractMode == ExtractMode.Blocks)
            {
                generator = Gms2dBlocksAndHorizonsGenerator.Create(modelList, tokenList, null, area, coordinateSystem);
            }
            else
            {
                generator = Gms2dBlocksAndHorizonsGenerator.Create(modelList, null, tokenList, area, coordinateSystem);
            }
            
            return generator;
        }

        /// <summary>
        /// Clears out all the display controls related to clipping a grid
        /// </summary>
        private void ClearClippingInfo()
        {
            // Clears only the displayed values; area and coordinateSystem are kept.
            labelControlCSvalue.Text = String.Empty;
            labelControlMinXvalue.Text= String.Empty;
            labelControlMinYvalue.Text= String.Empty;
            labelControlMaxXvalue.Text= String.Empty;
            labelControlMaxYvalue.Text = String.Empty;
        }

        private bool IsValidCoordinateSystem(ICoordinateSystem cs, out string reasonWhy)
        {
            bool retVal = true;
            
            // A missing coordinate system is tested before a missing projection, so a grid with
            // neither reports only the first reason.
            if (!cs.HasCoordinateSystem)
            {
                reasonWhy = this._("Grid does not have a coordinate system.");
                retVal = false;
            }
            else if (!cs.HasProjectedCoordinateSystem)
            {
                reasonWhy = this._("Grid does not have a projected coordinate system.");
                retVal = false;
            }
            else
            {
                // On success reasonWhy is empty, since an out parameter must be assigned on every
                // path.
                reasonWhy = String.Empty;
            }
            return retVal;
        }
        #endregion Private methods

        /// <summary>
        /// What kind of objects are being extracted.
        /// </summary>
        private enum ExtractMode
        {
            /// <summary>
            /// Zero, so it is also the field's default before any assignment.
            /// </summary>
            Unknown = 0,
            Blocks = 1,
            Horizons = 2,
        }
    }
}
