/*
 * Shows a dialog that collects an input grid, an output grid file, prism bounds X1–Z2, a density
 * and grid geometry, binds each value to INI group IXRITRA_GMS3D_GBOX, and then computes and
 * writes a calculated grid. Run prepares the form and either refreshes the controls from the INI
 * (non-interactive) or shows the dialog. The OK click validates the values and writes them to the
 * INI. Execute then validates again, lets GBoxCoreCalculations load its inputs from the same INI
 * group, computes the grid, saves it and adds it to the workspace. Picking an input grid copies
 * its geometry into the form and locks those fields.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;


using Ixritra.GX.Controls;
using Ixritra.GX.Controls.UniqueControls;
using Ixritra.GX.Controls.Helpers;
using GeoEngine.Core.GXNet;



namespace Ixritra.GravityAndMagneticsModeling.Blakely
{
    /// <summary>
    /// This dialog box represents an INI file having one group with:
    /// - one input grid name
    /// - one output grid name
    /// </summary>
    [Translation("core", "GX/GMSYS-3D")]
    public class GBox: Ixritra.GravityAndMagneticsModeling.Core.GravMagBaseForm
    {
        private System.ComponentModel.IContainer components;
        private PanelControl m_panelButtons;
        private ButtonControl m_btnOK;
        private ButtonControl m_btnCancel;
        private FileEditControl fileEditControlCalculatedGrid;
        private LabelControl labelControlCalculatedGrid;
        private GroupBoxControl groupBoxControl2;
        private EditRealControl editRealControlZ2;
        private EditRealControl editRealControlZ1;
        private LabelControl labelControlZ1;
        private EditRealControl editRealControlY2;
        private LabelControl labelControlY2;
        private EditRealControl editRealControlY1;
        private LabelControl labelControlY1;
        private EditRealControl editRealControlX2;
        private LabelControl labelControlX2;
        private EditRealControl editRealControlX1;
        private LabelControl labelControlX1;
        private GroupBoxControl groupBoxControl1;
        private EditRealControl editRealControldY;
        private LabelControl labelControldY;
        private EditRealControl editRealControldX;
        private LabelControl labelControldX;
        private EditRealControl editRealControlRotation;
        private LabelControl labelControlRotation;
        private EditIntControl editIntControlNY;
        private LabelControl labelControlNY;
        private EditIntControl editIntControlNX;
        private LabelControl labelControlNX;
        private EditRealControl editRealControlElevationZ;
        private LabelControl labelControlElevationZ;
        private EditRealControl editRealControlOriginY;
        private LabelControl labelControlOriginY;
        private EditRealControl editRealControlOriginX;
        private LabelControl labelControlOriginX;
        private LabelControl labelControlInputGridFile;
        private FileEditControl fileEditControlInputGrid;
        /// <summary>
        /// Edit control for the DENSITY parameter; it has no prefix, unlike the other edit
        /// controls.
        /// </summary>
        private EditRealControl Density;
        private LabelControl labelForDensity;
        private GroupBoxControl groupBoxControl3;
        /// <summary>
        /// INI group that Run refreshes controls from and that the OK click writes controls back
        /// to.
        /// </summary>
        private INI paramGroupGBOX;
        /// <summary>
        /// Second INI component with the same group name and the same parameter names, bound to the
        /// same controls as paramGroupGBOX.
        /// </summary>
        private Ixritra.GX.Controls.INI ini;


        public GBox()
            : base()
        {
            InitializeComponent();

        } // end of constructor (no params)


        public GBox(int iGeo)
            :base (iGeo)
        {
            InitializeComponent();

        } // end of constructor (one param)


        /// <summary>
        /// The components container owns both INI components, because InitializeComponent
        /// constructs them with it, so disposing it releases them too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);

        } // end of Dispose((bool bDispose)


        /// <summary>
        /// Translation runs before base initialisation, and both run inside the grow bracket so
        /// that translated text can enlarge the form.
        /// </summary>
        protected override void InitializeForm()
        {
            base.StartGrowFormDuringTranslation();

            base.TranslateControls();

            base.InitializeForm();

            base.EndGrowFormDuringTranslation();

        } // end of InitializeForm (override of base) 


        /// <summary>
        /// Runs the base INI validation first and checks Z only if that passes, so a base error
        /// never gets a Z error appended to it. Z is positive up, so Z2 must lie strictly above Z1:
        /// Z1 = -1000 with Z2 = -500 passes, while Z1 = -500 with Z2 = -1000 (or Z2 = Z1) fails.
        /// </summary>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            bool bValidDialog = true;

            //validate base (and INI) controls
            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
                bValidDialog = false; 

            // custom control validation
            if(bValidDialog)
            {
                // make sure Z2 is not <= Z1
                double dZ1 = this.editRealControlZ1.dGetValue();
                double dZ2 = this.editRealControlZ2.dGetValue();

                if (dZ2 <= dZ1)
                {
                    bValidDialog = false;
                    string error = _("Min/Max reversed.  Z is positive UP");
                    // Execute passes false, so in that case the message only accumulates in
                    // strINIError and no control is flagged.
                    if (bUseErrorProvider)
                        this.ControlErrorProvider.SetError(editRealControlZ2, error);
                    strINIError += this.editRealControlZ2.FormatINIErrorString(error);
                }
            }

            return bValidDialog;
        } // end of bValidateDialog Override


        /// <summary>
        /// In non-interactive mode dr stays OK, so Execute runs on the values the INI already
        /// holds. An ApplicationException with an empty message counts as Cancel and skips
        /// execution. Any other exception goes to CSYS.Abort wrapped by CreateGXFailureMessage.
        /// </summary>
        [GeoEngine.Core.GXNet.CGXAttribute("")]
        public void Run()
        {
            DialogResult dr = DialogResult.OK;

            // Set up the dialog
            try
            {
                InitializeForm();

                if (CSYS.iInteractive() == 0)
                {
                    paramGroupGBOX.RefreshControls();
                }
                else
                {

                    // Show the dialog
                    dr = this.ShowDialog();
                }
            }
            catch (ApplicationException applicationException)
            {
                if (applicationException.Message.Length > 0)
                {
                    CSYS.Abort(applicationException.Message);
                }
                else
                {
                    dr = DialogResult.Cancel;
                }
            }
            catch (Exception e)
            {
                CSYS.Abort(CreateGXFailureMessage(e.Message));
            }

            // Handle result
            if (dr == DialogResult.OK)
            {
                try
                { 
                    Execute();
                }
                catch (Exception e)
                {
                    if (e.Message.Length > 0)
                    {
                        CSYS.Abort(e.Message);
                    }
                }
            } // end of if user wants us to execute

        } // end of Run method


        /// <summary>
        /// Validates again because the non-interactive path never passes through the OK click. The
        /// calculation reads its parameters from the INI group, not from the controls, so the
        /// values must already be on disk by this point.
        /// </summary>
        private void Execute()
        {
            string strINIError = string.Empty;

            // make certain the parameters are valid
            if (!bValidateDialog(ref strINIError, false))
            {
                CSYS.Abort(strINIError);
            }

            GBoxCoreCalculations objGBoxCalc = null;

            try
            {
                objGBoxCalc = new GBoxCoreCalculations();

                objGBoxCalc.LoadAllRequiredProperties("IXRITRA_GMS3D_GBOX");
                objGBoxCalc.InitializeCalculationCore();


                // Only CalculateGridResponse is timed; loading, initialisation and writing the
                // grid are not.
                DateTime dateStart = System.DateTime.Now;

                objGBoxCalc.CalculateGridResponse();

                DateTime dateEnd = System.DateTime.Now;

                // The message puts nY before nX, so a grid with 200 rows and 300 columns reads
                // "200 x 300".
                string msg = string.Format(_("Gbox for {0} x {1} grid took {2}"),
                    objGBoxCalc.InputGridProperties.nY, objGBoxCalc.InputGridProperties.nX,
                    (dateEnd - dateStart).ToString());

                Trace.TraceInformation(msg);

                objGBoxCalc.CreateCalculatedGrid();
                objGBoxCalc.RelaseAllResources();

                AddGridToProjectWorkSpace(fileEditControlCalculatedGrid.CurrentValue());
            }
            finally
            {
                if (objGBoxCalc != null)
                {
                    // Releases resources when an earlier step throws; on success it also runs
                    // after the explicit release above.
                    objGBoxCalc.RelaseAllResources();

                }
            }

        } // end of Execute (private)
        
    
        /// <summary>
        /// The OK button's DialogResult closes the form, so setting None is what keeps it open
        /// after a failed check or an exception. Syncing to disk happens only after validation
        /// succeeds, which gives Execute valid INI values.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {

                // don't refresh errors at the same time as OK button click event parameters 
                // are in aarbitrary order and these click events can fire before the control validation

                if (!bValidateDialog())
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }

                paramGroupGBOX.SyncDiskToMatchCurrentControls();
            }
            catch (Exception exception)
            {
                if (exception.Message.Length > 0)
                {
                    MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Clears the pending error so the dialog can be used again after the message box.
                CSYS.iClearErrAP();

                this.DialogResult = DialogResult.None;
            }
        } // end of m_btnOK_Click (event handler)

        /// <summary>
        /// An empty path re-enables only the elevation field and keeps units at the translated
        /// default "m". A non-empty path reads the grid header with CIMU.GridStat, copies spacing,
        /// origin, size and rotation into the form, locks those fields and elevation, and sets
        /// units from the grid.
        /// </summary>
        private void fileEditControlInputGrid_FileTextChanged(object sender, EventArgs e)
        {
            string strInputGrid = "";
            string strUnits = TranslateForm._n("m");
            fileEditControlInputGrid.GetFilePath(ref strInputGrid );

            if (string.IsNullOrEmpty(strInputGrid))
            {
                editRealControlElevationZ.Enabled = true; 
            }
            else
            {
                double dX = 0;
                double dY = 0;
                double dXOrigin = 0;
                double dYOrigin = 0;
                double dRotation = 0;
                double dBase = 0;
                double dMult = 0;
                int iDataType = 0;
                int iKX = 0;
                int iNX = 0;
                int iNY = 0;

                // Data type, KX, base and multiplier are returned as well, but only the geometry
                // values are copied to controls.
                CIMU.GridStat(strInputGrid, ref iDataType, ref iNX, ref iNY, ref dX, ref dY, ref iKX, ref dXOrigin, ref dYOrigin, ref dRotation, ref dBase, ref dMult);

                editRealControldX.SetValue(dX);
                editRealControldY.SetValue(dY);
                editRealControlOriginX.SetValue(dXOrigin);
                editRealControlOriginY.SetValue(dYOrigin);
                editIntControlNX.SetValue(iNX);
                editIntControlNY.SetValue(iNY);
                editRealControlRotation.SetValue(dRotation);
                EnableControls(false);

                // find out what units the grid is in and update the UI

                strUnits = GetInputGridUnits(strInputGrid);
            }

            UpdateUnits(strUnits);

        } // end of fileEditControlInputGrid_FileTextChanged (event handler)


        private void EnableControls(bool isEnabled)
        {
            editRealControldX.Enabled = isEnabled;
            editRealControldY.Enabled = isEnabled;
            editRealControlOriginX.Enabled = isEnabled;
            editRealControlOriginY.Enabled = isEnabled;
            editIntControlNX.Enabled = isEnabled;
            editIntControlNY.Enabled = isEnabled;
            editRealControlRotation.Enabled = isEnabled;
            editRealControlElevationZ.Enabled = isEnabled; 

        }

        /// <summary>
        /// Only the dX and dY fields receive the unit; the other length fields keep theirs.
        /// </summary>
        private void UpdateUnits(string unitAbbrevation)
        {
            editRealControldX.Units = unitAbbrevation;
            editRealControldY.Units = unitAbbrevation;

        } // end of UpdateUnits (private)

        /// <summary>
        /// When the path is cleared, this unlocks every geometry field, which FileTextChanged does
        /// not do for an empty path (it unlocks only elevation).
        /// </summary>
        private void fileEditControlInputGrid_TextChanged(object sender, EventArgs e)
        {
            string strInputGrid = "";

            fileEditControlInputGrid.GetFilePath(ref strInputGrid);

            if (string.IsNullOrEmpty(strInputGrid))
            {
                EnableControls(true);
            }
        }


        /// <summary>
        /// Each parameter's Name is the INI key and its BuddyControl is the control that shows that
        /// value. Both INI components map the keys NX, NY, PRISM_X1–PRISM_Z2, DENSITY, DX, DY,
        /// ROTATION, ELEVATION_Z, ORIGIN_X_DOUBLE, ORIGIN_Y_DOUBLE, INPUT_GRID_FILENAME and
        /// OUTPUT_GRID_FILENAME to the same controls. The input grid file must exist but is not
        /// required; the output grid file is opened in save mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBox));
            Ixritra.GX.Controls.IntParameter intParameterNY = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter intParameterNX = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.RealParameter realParameterZ2 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterZ1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterY2 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterY1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterX2 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterX1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterDensity = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterDY = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterDX = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterRotation = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterElevationZ = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterOriginY = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterOriginX = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.StringParameter stringParameterOutputGridFile = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameterInputGridFile = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.IntParameter intParameterNX1 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter intParameterNY1 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.RealParameter realParameterPRISM_X1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterPRISM_X2 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterPRISM_Y1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterPRISM_Y2 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterPRISM_Z1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParamPRISM_Z2 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterDENSITY = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterDX1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterDY1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterROTATION = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterELEVATION_Z = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterORIGIN_Y_DOUBLE = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameterORIGIN_X_DOUBLE = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.StringParameter stringParameterOUTPUT_GRID_FILENAME = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameterINPUT_GRID_FILENAME = new Ixritra.GX.Controls.StringParameter();
            this.editIntControlNY = new Ixritra.GX.Controls.EditIntControl();
            this.labelControlNY = new Ixritra.GX.Controls.LabelControl();
            this.editIntControlNX = new Ixritra.GX.Controls.EditIntControl();
            this.labelControlNX = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlZ2 = new Ixritra.GX.Controls.EditRealControl();
            this.editRealControlZ1 = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlZ1 = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlY2 = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlY2 = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlY1 = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlY1 = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlX2 = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlX2 = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlX1 = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlX1 = new Ixritra.GX.Controls.LabelControl();
            this.Density = new Ixritra.GX.Controls.EditRealControl();
            this.labelForDensity = new Ixritra.GX.Controls.LabelControl();
            this.editRealControldY = new Ixritra.GX.Controls.EditRealControl();
            this.labelControldY = new Ixritra.GX.Controls.LabelControl();
            this.editRealControldX = new Ixritra.GX.Controls.EditRealControl();
            this.labelControldX = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlRotation = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlRotation = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlElevationZ = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlElevationZ = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlOriginY = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlOriginY = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlOriginX = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlOriginX = new Ixritra.GX.Controls.LabelControl();
            this.fileEditControlCalculatedGrid = new Ixritra.GX.Controls.FileEditControl();
            this.fileEditControlInputGrid = new Ixritra.GX.Controls.FileEditControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.groupBoxControl3 = new Ixritra.GX.Controls.GroupBoxControl();
            this.labelControlCalculatedGrid = new Ixritra.GX.Controls.LabelControl();
            this.groupBoxControl2 = new Ixritra.GX.Controls.GroupBoxControl();
            this.groupBoxControl1 = new Ixritra.GX.Controls.GroupBoxControl();
            this.labelControlInputGridFile = new Ixritra.GX.Controls.LabelControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.paramGroupGBOX = new Ixritra.GX.Controls.INI(this.components);
            this.ini = new Ixritra.GX.Controls.INI(this.components);
            this.groupBoxControl3.SuspendLayout();
            this.groupBoxControl2.SuspendLayout();
            this.groupBoxControl1.SuspendLayout();
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // editIntControlNY
            // 
            resources.ApplyResources(this.editIntControlNY, "editIntControlNY");
            this.editIntControlNY.DefaultValue = -2147483647;
            this.editIntControlNY.ErrorProviderBuddy = this.labelControlNY;
            this.editIntControlNY.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editIntControlNY.MaximumLength = ((long)(32767));
            this.editIntControlNY.MaximumValue = -2147483647;
            this.editIntControlNY.MinimumValue = -2147483647;
            this.editIntControlNY.Name = "editIntControlNY";
            // 
            // labelControlNY
            // 
            this.labelControlNY.BuddyControl = this.editIntControlNY;
            resources.ApplyResources(this.labelControlNY, "labelControlNY");
            this.labelControlNY.Name = "labelControlNY";
            // 
            // editIntControlNX
            // 
            resources.ApplyResources(this.editIntControlNX, "editIntControlNX");
            this.editIntControlNX.DefaultValue = -2147483647;
            this.editIntControlNX.ErrorProviderBuddy = this.labelControlNX;
            this.editIntControlNX.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editIntControlNX.MaximumLength = ((long)(32767));
            this.editIntControlNX.MaximumValue = -2147483647;
            this.editIntControlNX.MinimumValue = -2147483647;
            this.editIntControlNX.Name = "editIntControlNX";
            // 
            // labelControlNX
            // 
            this.labelControlNX.BuddyControl = this.editIntControlNX;
            resources.ApplyResources(this.labelControlNX, "labelControlNX");
            this.labelControlNX.Name = "labelControlNX";
            // 
            // editRealControlZ2
            // 
            resources.ApplyResources(this.editRealControlZ2, "editRealControlZ2");
            this.editRealControlZ2.DefaultValue = -1E+32;
            this.editRealControlZ2.ErrorProviderBuddy = null;
            this.editRealControlZ2.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlZ2.MaximumLength = ((long)(32767));
            this.editRealControlZ2.MaximumValue = -1E+32;
            this.editRealControlZ2.MinimumValue = -1E+32;
            this.editRealControlZ2.Name = "editRealControlZ2";
            // 
            // editRealControlZ1
            // 
            resources.ApplyResources(this.editRealControlZ1, "editRealControlZ1");
            this.editRealControlZ1.DefaultValue = -1E+32;
            this.editRealControlZ1.ErrorProviderBuddy = this.labelControlZ1;
            this.editRealControlZ1.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlZ1.MaximumLength = ((long)(32767));
            this.editRealControlZ1.MaximumValue = -1E+32;
            this.editRealControlZ1.MinimumValue = -1E+32;
            this.editRealControlZ1.Name = "editRealControlZ1";
            // 
            // labelControlZ1
            // 
            resources.ApplyResources(this.labelControlZ1, "labelControlZ1");
            this.labelControlZ1.MaximumSize = new System.Drawing.Size(150, 30);
            this.labelControlZ1.Name = "labelControlZ1";
            // 
            // editRealControlY2
            // 
            resources.ApplyResources(this.editRealControlY2, "editRealControlY2");
            this.editRealControlY2.DefaultValue = -1E+32;
            this.editRealControlY2.ErrorProviderBuddy = this.labelControlY2;
            this.editRealControlY2.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlY2.MaximumLength = ((long)(32767));
            this.editRealControlY2.MaximumValue = -1E+32;
            this.editRealControlY2.MinimumValue = -1E+32;
            this.editRealControlY2.Name = "editRealControlY2";
            // 
            // labelControlY2
            // 
            resources.ApplyResources(this.labelControlY2, "labelControlY2");
            this.labelControlY2.Name = "labelControlY2";
            // 
            // editRealControlY1
            // 
            resources.ApplyResources(this.editRealControlY1, "editRealControlY1");
            this.editRealControlY1.DefaultValue = -1E+32;
            this.editRealControlY1.ErrorProviderBuddy = this.labelControlY1;
            this.editRealControlY1.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlY1.MaximumLength = ((long)(32767));
            this.editRealControlY1.MaximumValue = -1E+32;
            this.editRealControlY1.MinimumValue = -1E+32;
            this.editRealControlY1.Name = "editRealControlY1";
            // 
            // labelControlY1
            // 
            resources.ApplyResources(this.labelControlY1, "labelControlY1");
            this.labelControlY1.Name = "labelControlY1";
            // 
            // editRealControlX2
            // 
            resources.ApplyResources(this.editRealControlX2, "editRealControlX2");
            this.editRealControlX2.DefaultValue = -1E+32;
            this.editRealControlX2.ErrorProviderBuddy = this.labelControlX2;
            this.editRealControlX2.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlX2.MaximumLength = ((long)(32767));
            this.editRealControlX2.MaximumValue = -1E+32;
            this.editRealControlX2.MinimumValue = -1E+32;
            this.editRealControlX2.Name = "editRealControlX2";
            // 
            // labelControlX2
            // 
            resources.ApplyResources(this.labelControlX2, "labelControlX2");
            this.labelControlX2.Name = "labelControlX2";
            // 
            // editRealControlX1
            // 
            resources.ApplyResources(this.editRealControlX1, "editRealControlX1");
            this.editRealControlX1.DefaultValue = -1E+32;
            this.editRealControlX1.ErrorProviderBuddy = this.labelControlX1;
            this.editRealControlX1.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlX1.MaximumLength = ((long)(32767));
            this.editRealControlX1.MaximumValue = -1E+32;
            this.editRealControlX1.MinimumValue = -1E+32;
            this.editRealControlX1.Name = "editRealControlX1";
            // 
            // labelControlX1
            // 
            resources.ApplyResources(this.labelControlX1, "labelControlX1");
            this.labelControlX1.Name = "labelControlX1";
            // 
            // Density
            // 
            resources.ApplyResources(this.Density, "Density");
            this.Density.DefaultValue = -1E+32;
            this.Density.ErrorProviderBuddy = this.labelForDensity;
            this.Density.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyTopAndBottom;
            this.Density.MaximumLength = ((long)(32767));
            this.Density.MaximumValue = -1E+32;
            this.Density.MinimumValue = -1E+32;
            this.Density.Name = "Density";
            // 
            // labelForDensity
            // 
            resources.ApplyResources(this.labelForDensity, "labelForDensity");
            this.labelForDensity.Name = "labelForDensity";
            // 
            // editRealControldY
            // 
            resources.ApplyResources(this.editRealControldY, "editRealControldY");
            this.editRealControldY.DefaultValue = -1E+32;
            this.editRealControldY.ErrorProviderBuddy = this.labelControldY;
            this.editRealControldY.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyTopAndBottom;
            this.editRealControldY.MaximumLength = ((long)(32767));
            this.editRealControldY.MaximumValue = -1E+32;
            this.editRealControldY.MinimumValue = -1E+32;
            this.editRealControldY.Name = "editRealControldY";
            // 
            // labelControldY
            // 
            this.labelControldY.BuddyControl = this.editRealControldY;
            resources.ApplyResources(this.labelControldY, "labelControldY");
            this.labelControldY.Name = "labelControldY";
            // 
            // editRealControldX
            // 
            resources.ApplyResources(this.editRealControldX, "editRealControldX");
            this.editRealControldX.DefaultValue = -1E+32;
            this.editRealControldX.ErrorProviderBuddy = this.labelControldX;
            this.editRealControldX.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyTopAndBottom;
            this.editRealControldX.MaximumLength = ((long)(32767));
            this.editRealControldX.MaximumValue = -1E+32;
            this.editRealControldX.MinimumValue = -1E+32;
            this.editRealControldX.Name = "editRealControldX";
            // 
            // labelControldX
            // 
            this.labelControldX.BuddyControl = this.editRealControldX;
            resources.ApplyResources(this.labelControldX, "labelControldX");
            this.labelControldX.Name = "labelControldX";
            // 
            // editRealControlRotation
            // 
            resources.ApplyResources(this.editRealControlRotation, "editRealControlRotation");
            this.editRealControlRotation.DefaultValue = -1E+32;
            this.editRealControlRotation.ErrorProviderBuddy = this.labelControlRotation;
            this.editRealControlRotation.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlRotation.MaximumLength = ((long)(32767));
            this.editRealControlRotation.MaximumValue = -1E+32;
            this.editRealControlRotation.MinimumValue = -1E+32;
            this.editRealControlRotation.Name = "editRealControlRotation";
            // 
            // labelControlRotation
            // 
            this.labelControlRotation.BuddyControl = this.editRealControlRotation;
            resources.ApplyResources(this.labelControlRotation, "labelControlRotation");
            this.labelControlRotation.Name = "labelControlRotation";
            // 
            // editRealControlElevationZ
            // 
            resources.ApplyResources(this.editRealControlElevationZ, "editRealControlElevationZ");
            this.editRealControlElevationZ.DefaultValue = -1E+32;
            this.editRealControlElevationZ.ErrorProviderBuddy = this.labelControlElevationZ;
            this.editRealControlElevationZ.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlElevationZ.MaximumLength = ((long)(32767));
            this.editRealControlElevationZ.MaximumValue = -1E+32;
            this.editRealControlElevationZ.MinimumValue = -1E+32;
            this.editRealControlElevationZ.Name = "editRealControlElevationZ";
            // 
            // labelControlElevationZ
            // 
            this.labelControlElevationZ.BuddyControl = this.editRealControlElevationZ;
            resources.ApplyResources(this.labelControlElevationZ, "labelControlElevationZ");
            this.labelControlElevationZ.Name = "labelControlElevationZ";
            // 
            // editRealControlOriginY
            // 
            resources.ApplyResources(this.editRealControlOriginY, "editRealControlOriginY");
            this.editRealControlOriginY.DefaultValue = -1E+32;
            this.editRealControlOriginY.ErrorProviderBuddy = this.labelControlOriginY;
            this.editRealControlOriginY.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlOriginY.MaximumLength = ((long)(32767));
            this.editRealControlOriginY.MaximumValue = -1E+32;
            this.editRealControlOriginY.MinimumValue = -1E+32;
            this.editRealControlOriginY.Name = "editRealControlOriginY";
            // 
            // labelControlOriginY
            // 
            this.labelControlOriginY.BuddyControl = this.editRealControlOriginY;
            resources.ApplyResources(this.labelControlOriginY, "labelControlOriginY");
            this.labelControlOriginY.Name = "labelControlOriginY";
            // 
            // editRealControlOriginX
            // 
            resources.ApplyResources(this.editRealControlOriginX, "editRealControlOriginX");
            this.editRealControlOriginX.DefaultValue = -1E+32;
            this.editRealControlOriginX.ErrorProviderBuddy = this.labelControlOriginX;
            this.editRealControlOriginX.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyRightAndLeft;
            this.editRealControlOriginX.MaximumLength = ((long)(32767));
            this.editRealControlOriginX.MaximumValue = -1E+32;
            this.editRealControlOriginX.MinimumValue = -1E+32;
            this.editRealControlOriginX.Name = "editRealControlOriginX";
            // 
            // labelControlOriginX
            // 
            this.labelControlOriginX.BuddyControl = this.editRealControlOriginX;
            resources.ApplyResources(this.labelControlOriginX, "labelControlOriginX");
            this.labelControlOriginX.Name = "labelControlOriginX";
            // 
            // fileEditControlCalculatedGrid
            // 
            resources.ApplyResources(this.fileEditControlCalculatedGrid, "fileEditControlCalculatedGrid");
            this.fileEditControlCalculatedGrid.ErrorProviderBuddy = null;
            this.fileEditControlCalculatedGrid.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.False;
            this.fileEditControlCalculatedGrid.FileOpenSave = Ixritra.GX.Controls.FileOpenSaveEnum.Save;
            this.fileEditControlCalculatedGrid.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[] {
        ((Ixritra.GX.Controls.Helpers.FileFilters)(((((((((((((((((((Ixritra.GX.Controls.Helpers.FileFilters.GridFiles | Ixritra.GX.Controls.Helpers.FileFilters.AllFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.IxritraBinaryGrids) 
            | Ixritra.GX.Controls.Helpers.FileFilters.AsciiIxritraFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.BinaryArcInfoGridFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.AsciiArcInfoGridFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.DirectX) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Flt) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Jpg) 
            | Ixritra.GX.Controls.Helpers.FileFilters.RawBinaryGridFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.RawIxritraGridASCII) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Tif) 
            | Ixritra.GX.Controls.Helpers.FileFilters.CsvFilename) 
            | Ixritra.GX.Controls.Helpers.FileFilters.XyzPlusHeaderFilename) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Agg) 
            | Ixritra.GX.Controls.Helpers.FileFilters.SgyFilename))))))};
            this.fileEditControlCalculatedGrid.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyTopAndBottom;
            this.fileEditControlCalculatedGrid.Name = "fileEditControlCalculatedGrid";
            // 
            // fileEditControlInputGrid
            // 
            resources.ApplyResources(this.fileEditControlInputGrid, "fileEditControlInputGrid");
            this.fileEditControlInputGrid.ErrorProviderBuddy = null;
            this.fileEditControlInputGrid.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.True;
            this.fileEditControlInputGrid.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[] {
        ((Ixritra.GX.Controls.Helpers.FileFilters)(((((((((((((((((((Ixritra.GX.Controls.Helpers.FileFilters.GridFiles | Ixritra.GX.Controls.Helpers.FileFilters.AllFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.IxritraBinaryGrids) 
            | Ixritra.GX.Controls.Helpers.FileFilters.AsciiIxritraFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.BinaryArcInfoGridFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.AsciiArcInfoGridFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.DirectX) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Flt) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Jpg) 
            | Ixritra.GX.Controls.Helpers.FileFilters.RawBinaryGridFiles) 
            | Ixritra.GX.Controls.Helpers.FileFilters.RawIxritraGridASCII) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Tif) 
            | Ixritra.GX.Controls.Helpers.FileFilters.CsvFilename) 
            | Ixritra.GX.Controls.Helpers.FileFilters.XyzPlusHeaderFilename) 
            | Ixritra.GX.Controls.Helpers.FileFilters.Agg) 
            | Ixritra.GX.Controls.Helpers.FileFilters.SgyFilename))))))};
            this.fileEditControlInputGrid.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.AnchorFamilyTopAndBottom;
            this.fileEditControlInputGrid.Name = "fileEditControlInputGrid";
            this.fileEditControlInputGrid.Required = false;
            this.fileEditControlInputGrid.TextChanged += new System.EventHandler(this.fileEditControlInputGrid_TextChanged);
            this.fileEditControlInputGrid.FileTextChanged += new System.EventHandler(this.fileEditControlInputGrid_FileTextChanged);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxControl3
            // 
            resources.ApplyResources(this.groupBoxControl3, "groupBoxControl3");
            this.groupBoxControl3.Controls.Add(this.Density);
            this.groupBoxControl3.Controls.Add(this.labelForDensity);
            this.groupBoxControl3.Name = "groupBoxControl3";
            this.groupBoxControl3.TabStop = false;
            // 
            // labelControlCalculatedGrid
            // 
            this.labelControlCalculatedGrid.BuddyControl = this.fileEditControlCalculatedGrid;
            resources.ApplyResources(this.labelControlCalculatedGrid, "labelControlCalculatedGrid");
            this.labelControlCalculatedGrid.Name = "labelControlCalculatedGrid";
            // 
            // groupBoxControl2
            // 
            resources.ApplyResources(this.groupBoxControl2, "groupBoxControl2");
            this.groupBoxControl2.Controls.Add(this.editRealControlZ2);
            this.groupBoxControl2.Controls.Add(this.editRealControlZ1);
            this.groupBoxControl2.Controls.Add(this.labelControlZ1);
            this.groupBoxControl2.Controls.Add(this.editRealControlY2);
            this.groupBoxControl2.Controls.Add(this.labelControlY2);
            this.groupBoxControl2.Controls.Add(this.editRealControlY1);
            this.groupBoxControl2.Controls.Add(this.labelControlY1);
            this.groupBoxControl2.Controls.Add(this.editRealControlX2);
            this.groupBoxControl2.Controls.Add(this.labelControlX2);
            this.groupBoxControl2.Controls.Add(this.editRealControlX1);
            this.groupBoxControl2.Controls.Add(this.labelControlX1);
            this.groupBoxControl2.Name = "groupBoxControl2";
            this.groupBoxControl2.TabStop = false;
            // 
            // groupBoxControl1
            // 
            resources.ApplyResources(this.groupBoxControl1, "groupBoxControl1");
            this.groupBoxControl1.Controls.Add(this.editRealControldY);
            this.groupBoxControl1.Controls.Add(this.labelControldY);
            this.groupBoxControl1.Controls.Add(this.editRealControldX);
            this.groupBoxControl1.Controls.Add(this.labelControldX);
            this.groupBoxControl1.Controls.Add(this.editRealControlRotation);
            this.groupBoxControl1.Controls.Add(this.labelControlRotation);
            this.groupBoxControl1.Controls.Add(this.editIntControlNY);
            this.groupBoxControl1.Controls.Add(this.labelControlNY);
            this.groupBoxControl1.Controls.Add(this.editIntControlNX);
            this.groupBoxControl1.Controls.Add(this.labelControlNX);
            this.groupBoxControl1.Controls.Add(this.editRealControlElevationZ);
            this.groupBoxControl1.Controls.Add(this.labelControlElevationZ);
            this.groupBoxControl1.Controls.Add(this.editRealControlOriginY);
            this.groupBoxControl1.Controls.Add(this.labelControlOriginY);
            this.groupBoxControl1.Controls.Add(this.editRealControlOriginX);
            this.groupBoxControl1.Controls.Add(this.labelControlOriginX);
            this.groupBoxControl1.Controls.Add(this.labelControlInputGridFile);
            this.groupBoxControl1.Controls.Add(this.fileEditControlInputGrid);
            this.groupBoxControl1.Name = "groupBoxControl1";
            this.groupBoxControl1.TabStop = false;
            // 
            // labelControlInputGridFile
            // 
            this.labelControlInputGridFile.BuddyControl = this.fileEditControlInputGrid;
            resources.ApplyResources(this.labelControlInputGridFile, "labelControlInputGridFile");
            this.labelControlInputGridFile.Name = "labelControlInputGridFile";
            // 
            // m_panelButtons
            // 
            resources.ApplyResources(this.m_panelButtons, "m_panelButtons");
            this.m_panelButtons.Controls.Add(this.m_btnOK);
            this.m_panelButtons.Controls.Add(this.m_btnCancel);
            this.m_panelButtons.Name = "m_panelButtons";
            // 
            // paramGroupGBOX
            // 
            this.paramGroupGBOX.ContainerControl = this;
            this.paramGroupGBOX.GroupName = "IXRITRA_GMS3D_GBOX";
            this.paramGroupGBOX.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            intParameterNY.BuddyControl = this.editIntControlNY;
            intParameterNY.DefaultValue = -2147483647;
            intParameterNY.HelpDescription = "(none)";
            intParameterNY.Name = "NY";
            intParameterNX.BuddyControl = this.editIntControlNX;
            intParameterNX.DefaultValue = -2147483647;
            intParameterNX.HelpDescription = "(none)";
            intParameterNX.Name = "NX";
            this.paramGroupGBOX.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intParameterNY,
        intParameterNX};
            realParameterZ2.BuddyControl = this.editRealControlZ2;
            realParameterZ2.DefaultValue = -1E+32;
            realParameterZ2.HelpDescription = "(none)";
            realParameterZ2.Name = "PRISM_Z2";
            realParameterZ1.BuddyControl = this.editRealControlZ1;
            realParameterZ1.DefaultValue = -1E+32;
            realParameterZ1.HelpDescription = "(none)";
            realParameterZ1.Name = "PRISM_Z1";
            realParameterY2.BuddyControl = this.editRealControlY2;
            realParameterY2.DefaultValue = -1E+32;
            realParameterY2.HelpDescription = "(none)";
            realParameterY2.Name = "PRISM_Y2";
            realParameterY1.BuddyControl = this.editRealControlY1;
            realParameterY1.DefaultValue = -1E+32;
            realParameterY1.HelpDescription = "(none)";
            realParameterY1.Name = "PRISM_Y1";
            realParameterX2.BuddyControl = this.editRealControlX2;
            realParameterX2.DefaultValue = -1E+32;
            realParameterX2.HelpDescription = "(none)";
            realParameterX2.Name = "PRISM_X2";
            realParameterX1.BuddyControl = this.editRealControlX1;
            realParameterX1.DefaultValue = -1E+32;
            realParameterX1.HelpDescription = "(none)";
            realParameterX1.Name = "PRISM_X1";
            realParameterDensity.BuddyControl = this.Density;
            realParameterDensity.DefaultValue = -1E+32;
            realParameterDensity.HelpDescription = "(none)";
            realParameterDensity.Name = "DENSITY";
            realParameterDY.BuddyControl = this.editRealControldY;
            realParameterDY.DefaultValue = -1E+32;
            realParameterDY.HelpDescription = "(none)";
            realParameterDY.Name = "DY";
            realParameterDX.BuddyControl = this.editRealControldX;
            realParameterDX.DefaultValue = -1E+32;
            realParameterDX.HelpDescription = "(none)";
            realParameterDX.Name = "DX";
            realParameterRotation.BuddyControl = this.editRealControlRotation;
            realParameterRotation.DefaultValue = -1E+32;
            realParameterRotation.HelpDescription = "(none)";
            realParameterRotation.Name = "ROTATION";
            realParameterElevationZ.BuddyControl = this.editRealControlElevationZ;
            realParameterElevationZ.DefaultValue = -1E+32;
            realParameterElevationZ.HelpDescription = "(none)";
            realParameterElevationZ.Name = "ELEVATION_Z";
            realParameterOriginY.BuddyControl = this.editRealControlOriginY;
            realParameterOriginY.DefaultValue = -1E+32;
            realParameterOriginY.HelpDescription = "(none)";
            realParameterOriginY.Name = "ORIGIN_Y_DOUBLE";
            realParameterOriginX.BuddyControl = this.editRealControlOriginX;
            realParameterOriginX.DefaultValue = -1E+32;
            realParameterOriginX.HelpDescription = "(none)";
            realParameterOriginX.Name = "ORIGIN_X_DOUBLE";
            this.paramGroupGBOX.RealParameters = new Ixritra.GX.Controls.RealParameter[] {
        realParameterZ2,
        realParameterZ1,
        realParameterY2,
        realParameterY1,
        realParameterX2,
        realParameterX1,
        realParameterDensity,
        realParameterDY,
        realParameterDX,
        realParameterRotation,
        realParameterElevationZ,
        realParameterOriginY,
        realParameterOriginX};
            stringParameterOutputGridFile.BuddyControl = this.fileEditControlCalculatedGrid;
            stringParameterOutputGridFile.DefaultValue = "";
            stringParameterOutputGridFile.HelpDescription = "(none)";
            stringParameterOutputGridFile.Name = "OUTPUT_GRID_FILENAME";
            stringParameterInputGridFile.BuddyControl = this.fileEditControlInputGrid;
            stringParameterInputGridFile.DefaultValue = "";
            stringParameterInputGridFile.HelpDescription = "(none)";
            stringParameterInputGridFile.Name = "INPUT_GRID_FILENAME";
            this.paramGroupGBOX.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameterOutputGridFile,
        stringParameterInputGridFile};
            // 
            // ini
            // 
            this.ini.ContainerControl = this;
            this.ini.GroupName = "IXRITRA_GMS3D_GBOX";
            this.ini.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            intParameterNX1.BuddyControl = this.editIntControlNX;
            intParameterNX1.DefaultValue = -2147483647;
            intParameterNX1.HelpDescription = "(none)";
            intParameterNX1.Name = "NX";
            intParameterNY1.BuddyControl = this.editIntControlNY;
            intParameterNY1.DefaultValue = -2147483647;
            intParameterNY1.HelpDescription = "(none)";
            intParameterNY1.Name = "NY";
            this.ini.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intParameterNX1,
        intParameterNY1};
            realParameterPRISM_X1.BuddyControl = this.editRealControlX1;
            realParameterPRISM_X1.DefaultValue = -1E+32;
            realParameterPRISM_X1.HelpDescription = "(none)";
            realParameterPRISM_X1.Name = "PRISM_X1";
            realParameterPRISM_X2.BuddyControl = this.editRealControlX2;
            realParameterPRISM_X2.DefaultValue = -1E+32;
            realParameterPRISM_X2.HelpDescription = "(none)";
            realParameterPRISM_X2.Name = "PRISM_X2";
            realParameterPRISM_Y1.BuddyControl = this.editRealControlY1;
            realParameterPRISM_Y1.DefaultValue = -1E+32;
            realParameterPRISM_Y1.HelpDescription = "(none)";
            realParameterPRISM_Y1.Name = "PRISM_Y1";
            realParameterPRISM_Y2.BuddyControl = this.editRealControlY2;
            realParameterPRISM_Y2.DefaultValue = -1E+32;
            realParameterPRISM_Y2.HelpDescription = "(none)";
            realParameterPRISM_Y2.Name = "PRISM_Y2";
            realParameterPRISM_Z1.BuddyControl = this.editRealControlZ1;
            realParameterPRISM_Z1.DefaultValue = -1E+32;
            realParameterPRISM_Z1.HelpDescription = "(none)";
            realParameterPRISM_Z1.Name = "PRISM_Z1";
            realParamPRISM_Z2.BuddyControl = this.editRealControlZ2;
            realParamPRISM_Z2.DefaultValue = -1E+32;
            realParamPRISM_Z2.HelpDescription = "(none)";
            realParamPRISM_Z2.Name = "PRISM_Z2";
            realParameterDENSITY.BuddyControl = this.Density;
            realParameterDENSITY.DefaultValue = -1E+32;
            realParameterDENSITY.HelpDescription = "(none)";
            realParameterDENSITY.Name = "DENSITY";
            realParameterDX1.BuddyControl = this.editRealControldX;
            realParameterDX1.DefaultValue = -1E+32;
            realParameterDX1.HelpDescription = "(none)";
            realParameterDX1.Name = "DX";
            realParameterDY1.BuddyControl = this.editRealControldY;
            realParameterDY1.DefaultValue = -1E+32;
            realParameterDY1.HelpDescription = "(none)";
            realParameterDY1.Name = "DY";
            realParameterROTATION.BuddyControl = this.editRealControlRotation;
            realParameterROTATION.DefaultValue = -1E+32;
            realParameterROTATION.HelpDescription = "(none)";
            realParameterROTATION.Name = "ROTATION";
            realParameterELEVATION_Z.BuddyControl = this.editRealControlElevationZ;
            realParameterELEVATION_Z.DefaultValue = -1E+32;
            realParameterELEVATION_Z.HelpDescription = "(none)";
            realParameterELEVATION_Z.Name = "ELEVATION_Z";
            realParameterORIGIN_X_DOUBLE.BuddyControl = this.editRealControlOriginX;
            realParameterORIGIN_X_DOUBLE.DefaultValue = -1E+32;
            realParameterORIGIN_X_DOUBLE.HelpDescription = "(none)";
            realParameterORIGIN_X_DOUBLE.Name = "ORIGIN_X_DOUBLE";
            realParameterORIGIN_Y_DOUBLE.BuddyControl = this.editRealControlOriginY;
            realParameterORIGIN_Y_DOUBLE.DefaultValue = -1E+32;
            realParameterORIGIN_Y_DOUBLE.HelpDescription = "(none)";
            realParameterORIGIN_Y_DOUBLE.Name = "ORIGIN_Y_DOUBLE";
            this.ini.RealParameters = new Ixritra.GX.Controls.RealParameter[] {
        realParameterPRISM_X1,
        realParameterPRISM_X2,
        realParameterPRISM_Y1,
        realParameterPRISM_Y2,
        realParameterPRISM_Z1,
        realParamPRISM_Z2,
        realParameterDENSITY,
        realParameterDX1,
        realParameterDY1,
        realParameterROTATION,
        realParameterELEVATION_Z,
        realParameterORIGIN_X_DOUBLE,
        realParameterORIGIN_Y_DOUBLE};
            stringParameterOUTPUT_GRID_FILENAME.BuddyControl = this.fileEditControlCalculatedGrid;
            stringParameterOUTPUT_GRID_FILENAME.DefaultValue = "";
            stringParameterOUTPUT_GRID_FILENAME.HelpDescription = "(none)";
            stringParameterOUTPUT_GRID_FILENAME.Name = "OUTPUT_GRID_FILENAME";
            stringParameterINPUT_GRID_FILENAME.BuddyControl = this.fileEditControlInputGrid;
            stringParameterINPUT_GRID_FILENAME.DefaultValue = "";
            stringParameterINPUT_GRID_FILENAME.HelpDescription = "(none)";
            stringParameterINPUT_GRID_FILENAME.Name = "INPUT_GRID_FILENAME";
            this.ini.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameterOUTPUT_GRID_FILENAME,
        stringParameterINPUT_GRID_FILENAME};
            // 
            // GBox
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.groupBoxControl3);
            this.Controls.Add(this.labelControlCalculatedGrid);
            this.Controls.Add(this.fileEditControlCalculatedGrid);
            this.Controls.Add(this.groupBoxControl2);
            this.Controls.Add(this.groupBoxControl1);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.gbox_calculation";
            this.Name = "GBox";
            this.groupBoxControl3.ResumeLayout(false);
            this.groupBoxControl3.PerformLayout();
            this.groupBoxControl2.ResumeLayout(false);
            this.groupBoxControl2.PerformLayout();
            this.groupBoxControl1.ResumeLayout(false);
            this.groupBoxControl1.PerformLayout();
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    
    } // end of class GBox


} // end of namespace Ixritra.GravityAndMagneticsModeling.Blakely
