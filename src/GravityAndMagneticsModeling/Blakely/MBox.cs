/*
 * Collects a box-shaped body's corner coordinates, magnetic properties, output-grid geometry and
 * file names, and stores them under the "IXRITRA_GMS3D_MBOX" parameter group before running an
 * MBoxCoreCalculations sequence. Run prepares the form, then takes one of two paths: in batch mode
 * it refreshes the controls from stored values, and in interactive mode it shows the dialog. In
 * the interactive path the OK handler validates the controls and writes them to disk. Execute then
 * validates again and has the core load that same group by name. The core initializes, calculates,
 * writes the grid and releases its resources, and the resulting grid is added to the project.
 * Choosing an input grid copies its geometry into the grid controls and locks them, and clearing
 * the path unlocks them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using GeoEngine.Core.GXNet;
using Ixritra.GX;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GravityAndMagneticsModeling.Core;
using Ixritra.GravityAndMagneticsModeling.Blakely;

namespace Ixritra.GravityAndMagneticsModeling.Blakely
{
    [Translation("core", "GX/GMSYS-3D")]
    public class MBox : GravMagBaseForm
    {
        /// <summary>
        /// Container for the non-visual components built in InitializeComponent; both INI parameter
        /// groups are constructed with it, so Dispose releases them with it.
        /// </summary>
        private IContainer components = null;

        public MBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes iGeo unchanged to the base form before the controls are built.
        /// </summary>
        public MBox(int iGeo)
            : base(iGeo)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Run calls this before both the batch and the interactive path, so translated text and
        /// the base setup are in place whichever path follows.
        /// </summary>
        protected override void InitializeForm()
        {
            StartGrowFormDuringTranslation();

            TranslateControls();

            base.InitializeForm();

            EndGrowFormDuringTranslation();
        }

        /// <summary>
        /// Runs the base checks first and adds the Z-order check only when they pass, so
        /// strINIError gains at most one Z message on top of whatever the base appended.
        /// </summary>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {

            bool bIsValid = true;


            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
            {
                bIsValid = false;
            }

            //verify coordinate order
            if (bIsValid)
            {
                // Z is positive up, so the top must exceed the bottom: Z1 = -100 and Z2 = -50
                // passes, Z1 = -50 and Z2 = -100 fails, and equal values also fail because the
                // test is <=.
                double dZ_Min = editRealControlZ1.dGetValue();
                double dZ_Max = editRealControlZ2.dGetValue();

                //verify the min/max values are correct
                if (dZ_Max <= dZ_Min)
                {
                    bIsValid = false;

                    //Min/Max reversed.  Z is positive UP
                    string strErrorTxt = _("Min/Max reversed.  Z is positive UP");

                    // Execute passes false here, so in batch mode the failure is reported only
                    // through the accumulated INI error string.
                    if (bUseErrorProvider)
                    {
                        ControlErrorProvider.SetError(editRealControlZ2, strErrorTxt);
                    }
                    strINIError = strINIError + editRealControlZ2.FormatINIErrorString(strErrorTxt);
                }
            }

            return bIsValid;
        }

        ///<summary>
        /// Called when the user selects the menu option associated with
        ///  this dialog box.
        /// Performs the magnetic effect calculations due to a box shaped body.
        /// If cancel is clicked, returns silently.
        /// If OK is clicked, the dialog box is closed and the calculated grid
        /// is created and added to the project.
        ///</summary>
        [CGXAttribute("")]
        public void Run()
        {
            // Starts as OK so that the batch path, which never shows the dialog, still falls
            // through to Execute.
            DialogResult dlgResult = DialogResult.OK;

            try
            {
                InitializeForm();

                // perform the check to see if in batch mode. If so, the run the calculations.
                if (CSYS.iInteractive() == 0)
                {
                    //need to resync control to ini values
                    paramGroupMBOX.RefreshControls();
                }
                else
                {
                    // Returns OK only when the OK handler left DialogResult at the button's OK
                    // value; a failed validation sets None and keeps the dialog open.
                    dlgResult = ShowDialog();

                }
            }

            catch (ApplicationException exc) // user error
            {
                // An ApplicationException with an empty message is treated as a silent cancel, and
                // any other message aborts with that text.
                if (exc.Message.Length > 0)
                    CSYS.Abort(exc.Message);
                else
                    dlgResult = DialogResult.Cancel;
            }
            catch (Exception exc)
            {
                CSYS.Abort(CreateGXFailureMessage(exc.Message));
            }

            if (dlgResult == DialogResult.OK)
            {
                try
                {
                    Execute();
                }
                catch (Exception ex)
                {
                    // Exceptions from the calculation that carry no message are dropped without a
                    // report.
                    if (ex.Message.Length > 0)
                    {
                        CSYS.Abort(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the calculation from the values stored under the "IXRITRA_GMS3D_MBOX" group, so
        /// those values must already be on disk. The OK handler saves them first, and batch mode
        /// reads them as they are.
        /// </summary>
        private void Execute()
        {
            // Validates again because batch mode never passes through the OK handler; the error
            // provider is off since no dialog is showing.
            string strINIErrors = string.Empty;
            if (!bValidateDialog(ref strINIErrors, false))
            {
                CSYS.Abort(strINIErrors);
            }

            MBoxCoreCalculations mboxCore = null;

            try
            {
                mboxCore = new MBoxCoreCalculations();

                // The group name must match paramGroupMBOX.GroupName, because the core reads the
                // values the OK handler saved or batch mode supplied under it.
                mboxCore.LoadAllRequiredProperties("IXRITRA_GMS3D_MBOX");

                mboxCore.InitializeCalculationCore();

                mboxCore.CalculateGridResponse();

                // The steps must stay in this order: the grid can only be written after the core
                // is initialized and the response is calculated.
                mboxCore.CreateCalculatedGrid();

                mboxCore.RelaseAllResources();

                // The output path comes from the control, which in batch mode was refreshed from
                // the stored OUTPUT_GRID_FILENAME value.
                AddGridToProjectWorkSpace(fileEditControlCalculatedGrid.CurrentValue());
            }
            finally
            {
                // Releases the core even when one of the steps above throws.
                if (mboxCore != null)
                {
                    mboxCore.RelaseAllResources();
                }
            }
        }



        /// <summary>
        /// The button's DialogResult is OK, so the form closes with OK unless this handler sets
        /// None.
        /// </summary>
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (!bValidateDialog())
                {
                    //no error display to the user as an error was created during validation. eg they cancled out of a panel
                    this.DialogResult = DialogResult.None;

                    return;
                }

                // Writes the current control values to disk so that Execute's core reads exactly
                // what the user confirmed.
                paramGroupMBOX.SyncDiskToMatchCurrentControls();
            }
            catch (Exception exc) //miscalleanous exceptions 
            {
                if (exc.Message.Length > 0)
                {
                    MessageBox.Show(exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                // Clears the pending error state so the dialog can stay open and be retried after
                // the message box.
                CSYS.iClearErrAP();

                //this will not close the dialog
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Reads the chosen grid's geometry through CIMU.GridStat and copies cell sizes, origin,
        /// counts and rotation into the controls. It then locks those controls so the output grid
        /// follows the input grid, and takes the distance units from that grid.
        /// </summary>
        private void fileEditControlInputGrid_FileTextChanged(object sender, EventArgs e)
        {
            string inputGridFile = "";
            // The translated metre abbreviation is the unit used when no input grid is chosen.
            string strUnitAbbrevation = TranslateForm._n("m");

            fileEditControlInputGrid.GetFilePath(ref inputGridFile);

            if (String.IsNullOrEmpty(inputGridFile))
            {
                // Only elevation is unlocked here; the TextChanged handler unlocks the whole
                // geometry set when the path is cleared.
                editRealControlElevationZ.Enabled = true;
            }
            else
            {
                double dDX = 0;
                double dDY = 0;
                double dXMin = 0;
                double dYMin = 0;
                double dRot = 0;
                double dBase = 0;
                double dMult = 0;
                int iType = 0;
                int iKX = 0;
                int iNX = 0, iNY = 0;

                CIMU.GridStat(inputGridFile, ref iType, ref iNX, ref iNY,
                    ref dDX, ref dDY, ref iKX, ref dXMin,
                    ref dYMin, ref dRot, ref dBase, ref dMult);

                editRealControldX.SetValue(dDX);
                editRealControldY.SetValue(dDY);
                editRealControlOriginX.SetValue(dXMin);
                editRealControlOriginY.SetValue(dYMin);
                editIntControlNX.SetValue(iNX);
                editIntControlNY.SetValue(iNY);
                editRealControlRotation.SetValue(dRot);
                // Elevation is disabled as well, together with the seven values just copied.
                EnableControls(false);
                strUnitAbbrevation = GetInputGridUnits(inputGridFile);
            }

            // Only the cell-size controls show the unit; origin and other fields keep theirs
            // unchanged.
            UpdateUnits(strUnitAbbrevation);

        }

        /// <summary>
        /// Toggles the eight output-geometry controls as one set, including elevation.
        /// </summary>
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

        private void UpdateUnits(string unitAbbrevation)
        {
            editRealControldX.Units = unitAbbrevation;
            editRealControldY.Units = unitAbbrevation;
        }

        /// <summary>
        /// Handles only the cleared case, unlocking all geometry; a non-empty path is handled by
        /// the FileTextChanged handler.
        /// </summary>
        private void fileEditControlInputGrid_TextChanged(object sender, EventArgs e)
        {
            string inputGridFile = "";

            fileEditControlInputGrid.GetFilePath(ref inputGridFile);

            if (String.IsNullOrEmpty(inputGridFile))
            {
                EnableControls(true);
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Each parameter Name below is a key in the "IXRITRA_GMS3D_MBOX" group, and the core loads
        /// values by these keys. Two INI objects, paramGroupMBOX and ini, bind the same controls to
        /// the same keys in a different order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MBox));
            Ixritra.GX.Controls.IntParameter intParameter1 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter intParameter2 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.RealParameter realParameter1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter2 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter3 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter4 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter5 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter6 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter7 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter8 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter9 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter10 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter11 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter12 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter13 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter14 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter15 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter16 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.StringParameter stringParameter1 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter2 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.IntParameter intParameter3 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter intParameter4 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.RealParameter realParameter17 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter18 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter19 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter20 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter21 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter22 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter23 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter24 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter25 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter26 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter27 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter28 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter29 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter30 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter31 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter realParameter32 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.StringParameter stringParameter3 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter4 = new Ixritra.GX.Controls.StringParameter();
            this.editIntControlNY = new Ixritra.GX.Controls.EditIntControl();
            this.labelControlNY = new Ixritra.GX.Controls.LabelControl();
            this.editIntControlNX = new Ixritra.GX.Controls.EditIntControl();
            this.labelControlNX = new Ixritra.GX.Controls.LabelControl();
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
            this.editRealControl18 = new Ixritra.GX.Controls.EditRealControl();
            this.editRealControl15 = new Ixritra.GX.Controls.EditRealControl();
            this.editRealControl16 = new Ixritra.GX.Controls.EditRealControl();
            this.editRealControl17 = new Ixritra.GX.Controls.EditRealControl();
            this.fileEditControlInputGrid = new Ixritra.GX.Controls.FileEditControl();
            this.fileEditControlCalculatedGrid = new Ixritra.GX.Controls.FileEditControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.groupBoxControl3 = new Ixritra.GX.Controls.GroupBoxControl();
            this.labelControlSusc = new Ixritra.GX.Controls.LabelControl();
            this.labelControl14 = new Ixritra.GX.Controls.LabelControl();
            this.labelControl15 = new Ixritra.GX.Controls.LabelControl();
            this.labelControl16 = new Ixritra.GX.Controls.LabelControl();
            this.labelControlCalculatedGrid = new Ixritra.GX.Controls.LabelControl();
            this.groupBoxControl2 = new Ixritra.GX.Controls.GroupBoxControl();
            this.groupBoxControl1 = new Ixritra.GX.Controls.GroupBoxControl();
            this.labelControlInputGridFile = new Ixritra.GX.Controls.LabelControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.paramGroupMBOX = new Ixritra.GX.Controls.INI(this.components);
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
            this.editIntControlNY.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editIntControlNY.MaximumLength = ((ushort)(32767));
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
            this.editIntControlNX.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editIntControlNX.MaximumLength = ((ushort)(32767));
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
            // editRealControldY
            // 
            resources.ApplyResources(this.editRealControldY, "editRealControldY");
            this.editRealControldY.DefaultValue = -1E+32;
            this.editRealControldY.ErrorProviderBuddy = this.labelControldY;
            this.editRealControldY.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.None;
            this.editRealControldY.MaximumLength = ((ushort)(32767));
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
            this.editRealControldX.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.None;
            this.editRealControldX.MaximumLength = ((ushort)(32767));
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
            this.editRealControlRotation.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControlRotation.MaximumLength = ((ushort)(32767));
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
            this.editRealControlElevationZ.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControlElevationZ.MaximumLength = ((ushort)(32767));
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
            this.editRealControlOriginY.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControlOriginY.MaximumLength = ((ushort)(32767));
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
            this.editRealControlOriginX.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControlOriginX.MaximumLength = ((ushort)(32767));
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
            // editRealControlZ2
            // 
            resources.ApplyResources(this.editRealControlZ2, "editRealControlZ2");
            this.editRealControlZ2.DefaultValue = -1E+32;
            this.editRealControlZ2.ErrorProviderBuddy = null;
            this.editRealControlZ2.MaximumLength = ((ushort)(32767));
            this.editRealControlZ2.MaximumValue = -1E+32;
            this.editRealControlZ2.MinimumValue = -1E+32;
            this.editRealControlZ2.Name = "editRealControlZ2";
            // 
            // editRealControlZ1
            // 
            resources.ApplyResources(this.editRealControlZ1, "editRealControlZ1");
            this.editRealControlZ1.DefaultValue = -1E+32;
            this.editRealControlZ1.ErrorProviderBuddy = this.labelControlZ1;
            this.editRealControlZ1.MaximumLength = ((ushort)(32767));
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
            this.editRealControlY2.MaximumLength = ((ushort)(32767));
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
            this.editRealControlY1.MaximumLength = ((ushort)(32767));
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
            this.editRealControlX2.MaximumLength = ((ushort)(32767));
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
            this.editRealControlX1.MaximumLength = ((ushort)(32767));
            this.editRealControlX1.MaximumValue = -1E+32;
            this.editRealControlX1.MinimumValue = -1E+32;
            this.editRealControlX1.Name = "editRealControlX1";
            // 
            // labelControlX1
            // 
            resources.ApplyResources(this.labelControlX1, "labelControlX1");
            this.labelControlX1.Name = "labelControlX1";
            // 
            // editRealControl18
            // 
            resources.ApplyResources(this.editRealControl18, "editRealControl18");
            this.editRealControl18.DefaultValue = -1E+32;
            this.editRealControl18.ErrorProviderBuddy = null;
            this.editRealControl18.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControl18.MaximumLength = ((ushort)(32767));
            this.editRealControl18.MaximumValue = -1E+32;
            this.editRealControl18.MinimumValue = -1E+32;
            this.editRealControl18.Name = "editRealControl18";
            // 
            // editRealControl15
            // 
            resources.ApplyResources(this.editRealControl15, "editRealControl15");
            this.editRealControl15.DefaultValue = -1E+32;
            this.editRealControl15.ErrorProviderBuddy = null;
            this.editRealControl15.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControl15.MaximumLength = ((ushort)(32767));
            this.editRealControl15.MaximumValue = -1E+32;
            this.editRealControl15.MinimumValue = -1E+32;
            this.editRealControl15.Name = "editRealControl15";
            // 
            // editRealControl16
            // 
            resources.ApplyResources(this.editRealControl16, "editRealControl16");
            this.editRealControl16.DefaultValue = -1E+32;
            this.editRealControl16.ErrorProviderBuddy = null;
            this.editRealControl16.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControl16.MaximumLength = ((ushort)(32767));
            this.editRealControl16.MaximumValue = -1E+32;
            this.editRealControl16.MinimumValue = -1E+32;
            this.editRealControl16.Name = "editRealControl16";
            // 
            // editRealControl17
            // 
            resources.ApplyResources(this.editRealControl17, "editRealControl17");
            this.editRealControl17.DefaultValue = -1E+32;
            this.editRealControl17.ErrorProviderBuddy = null;
            this.editRealControl17.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Right;
            this.editRealControl17.MaximumLength = ((ushort)(32767));
            this.editRealControl17.MaximumValue = -1E+32;
            this.editRealControl17.MinimumValue = -1E+32;
            this.editRealControl17.Name = "editRealControl17";
            // 
            // fileEditControlInputGrid
            // 
            resources.ApplyResources(this.fileEditControlInputGrid, "fileEditControlInputGrid");
            this.fileEditControlInputGrid.ErrorProviderBuddy = null;
            this.fileEditControlInputGrid.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[] {
        ((Ixritra.GX.Controls.Helpers.FileFilters)(((Ixritra.GX.Controls.Helpers.FileFilters.AllSystemFiles | Ixritra.GX.Controls.Helpers.FileFilters.FileTypeSupportsProjection) 
            | Ixritra.GX.Controls.Helpers.FileFilters.MapGrid)))};
            this.fileEditControlInputGrid.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.None;
            this.fileEditControlInputGrid.Name = "fileEditControlInputGrid";
            this.fileEditControlInputGrid.Required = false;
            this.fileEditControlInputGrid.TextChanged += new System.EventHandler(this.fileEditControlInputGrid_TextChanged);
            this.fileEditControlInputGrid.FileTextChanged += new System.EventHandler(this.fileEditControlInputGrid_FileTextChanged);
            // 
            // fileEditControlCalculatedGrid
            // 
            resources.ApplyResources(this.fileEditControlCalculatedGrid, "fileEditControlCalculatedGrid");
            this.fileEditControlCalculatedGrid.ErrorProviderBuddy = null;
            this.fileEditControlCalculatedGrid.FileMustBeWriteable = Ixritra.GX.Controls.FileMustBeWriteableEnum.ChoseToOverwrite;
            this.fileEditControlCalculatedGrid.FileOpenSave = Ixritra.GX.Controls.FileOpenSaveEnum.Save;
            this.fileEditControlCalculatedGrid.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[] {
        ((Ixritra.GX.Controls.Helpers.FileFilters)(((Ixritra.GX.Controls.Helpers.FileFilters.AllSystemFiles | Ixritra.GX.Controls.Helpers.FileFilters.FileTypeSupportsProjection) 
            | Ixritra.GX.Controls.Helpers.FileFilters.MapGrid)))};
            this.fileEditControlCalculatedGrid.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.None;
            this.fileEditControlCalculatedGrid.Name = "fileEditControlCalculatedGrid";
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
            this.groupBoxControl3.Controls.Add(this.editRealControl18);
            this.groupBoxControl3.Controls.Add(this.editRealControl15);
            this.groupBoxControl3.Controls.Add(this.labelControlSusc);
            this.groupBoxControl3.Controls.Add(this.labelControl14);
            this.groupBoxControl3.Controls.Add(this.editRealControl16);
            this.groupBoxControl3.Controls.Add(this.labelControl15);
            this.groupBoxControl3.Controls.Add(this.editRealControl17);
            this.groupBoxControl3.Controls.Add(this.labelControl16);
            this.groupBoxControl3.Name = "groupBoxControl3";
            this.groupBoxControl3.TabStop = false;
            // 
            // labelControlSusc
            // 
            this.labelControlSusc.BuddyControl = this.editRealControl18;
            resources.ApplyResources(this.labelControlSusc, "labelControlSusc");
            this.labelControlSusc.Name = "labelControlSusc";
            // 
            // labelControl14
            // 
            this.labelControl14.BuddyControl = this.editRealControl15;
            resources.ApplyResources(this.labelControl14, "labelControl14");
            this.labelControl14.Name = "labelControl14";
            // 
            // labelControl15
            // 
            this.labelControl15.BuddyControl = this.editRealControl16;
            resources.ApplyResources(this.labelControl15, "labelControl15");
            this.labelControl15.Name = "labelControl15";
            // 
            // labelControl16
            // 
            this.labelControl16.BuddyControl = this.editRealControl17;
            resources.ApplyResources(this.labelControl16, "labelControl16");
            this.labelControl16.Name = "labelControl16";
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
            // paramGroupMBOX
            // 
            this.paramGroupMBOX.ContainerControl = this;
            this.paramGroupMBOX.GroupName = "IXRITRA_GMS3D_MBOX";
            this.paramGroupMBOX.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.paramGroupMBOX.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intParameter1,
        intParameter2};
            this.paramGroupMBOX.RealParameters = new Ixritra.GX.Controls.RealParameter[] {
        realParameter1,
        realParameter2,
        realParameter3,
        realParameter4,
        realParameter5,
        realParameter6,
        realParameter7,
        realParameter8,
        realParameter9,
        realParameter10,
        realParameter11,
        realParameter12,
        realParameter13,
        realParameter14,
        realParameter15,
        realParameter16};
            this.paramGroupMBOX.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter1,
        stringParameter2};
            // 
            // intParameter1
            // 
            intParameter1.BuddyControl = this.editIntControlNY;
            intParameter1.DefaultValue = -2147483647;
            intParameter1.HelpDescription = "(none)";
            intParameter1.Name = "NY";
            // 
            // intParameter2
            // 
            intParameter2.BuddyControl = this.editIntControlNX;
            intParameter2.DefaultValue = -2147483647;
            intParameter2.HelpDescription = "(none)";
            intParameter2.Name = "NX";
            // 
            // realParameter1
            // 
            realParameter1.BuddyControl = this.editRealControldY;
            realParameter1.DefaultValue = -1E+32;
            realParameter1.HelpDescription = "(none)";
            realParameter1.Name = "DY";
            // 
            // realParameter2
            // 
            realParameter2.BuddyControl = this.editRealControldX;
            realParameter2.DefaultValue = -1E+32;
            realParameter2.HelpDescription = "(none)";
            realParameter2.Name = "DX";
            // 
            // realParameter3
            // 
            realParameter3.BuddyControl = this.editRealControlRotation;
            realParameter3.DefaultValue = -1E+32;
            realParameter3.HelpDescription = "(none)";
            realParameter3.Name = "ROTATION";
            // 
            // realParameter4
            // 
            realParameter4.BuddyControl = this.editRealControlElevationZ;
            realParameter4.DefaultValue = -1E+32;
            realParameter4.HelpDescription = "(none)";
            realParameter4.Name = "ELEVATION_Z";
            // 
            // realParameter5
            // 
            realParameter5.BuddyControl = this.editRealControlOriginY;
            realParameter5.DefaultValue = -1E+32;
            realParameter5.HelpDescription = "(none)";
            realParameter5.Name = "ORIGIN_Y_DOUBLE";
            // 
            // realParameter6
            // 
            realParameter6.BuddyControl = this.editRealControlOriginX;
            realParameter6.DefaultValue = -1E+32;
            realParameter6.HelpDescription = "(none)";
            realParameter6.Name = "ORIGIN_X_DOUBLE";
            // 
            // realParameter7
            // 
            realParameter7.BuddyControl = this.editRealControlZ2;
            realParameter7.DefaultValue = -1E+32;
            realParameter7.HelpDescription = "(none)";
            realParameter7.Name = "PRISM_Z2";
            // 
            // realParameter8
            // 
            realParameter8.BuddyControl = this.editRealControlZ1;
            realParameter8.DefaultValue = -1E+32;
            realParameter8.HelpDescription = "(none)";
            realParameter8.Name = "PRISM_Z1";
            // 
            // realParameter9
            // 
            realParameter9.BuddyControl = this.editRealControlY2;
            realParameter9.DefaultValue = -1E+32;
            realParameter9.HelpDescription = "(none)";
            realParameter9.Name = "PRISM_Y2";
            // 
            // realParameter10
            // 
            realParameter10.BuddyControl = this.editRealControlY1;
            realParameter10.DefaultValue = -1E+32;
            realParameter10.HelpDescription = "(none)";
            realParameter10.Name = "PRISM_Y1";
            // 
            // realParameter11
            // 
            realParameter11.BuddyControl = this.editRealControlX2;
            realParameter11.DefaultValue = -1E+32;
            realParameter11.HelpDescription = "(none)";
            realParameter11.Name = "PRISM_X2";
            // 
            // realParameter12
            // 
            realParameter12.BuddyControl = this.editRealControlX1;
            realParameter12.DefaultValue = -1E+32;
            realParameter12.HelpDescription = "(none)";
            realParameter12.Name = "PRISM_X1";
            // 
            // realParameter13
            // 
            realParameter13.BuddyControl = this.editRealControl18;
            realParameter13.DefaultValue = -1E+32;
            realParameter13.HelpDescription = "(none)";
            realParameter13.Name = "SUSCEPTIBILITY_DOUBLE";
            // 
            // realParameter14
            // 
            realParameter14.BuddyControl = this.editRealControl15;
            realParameter14.DefaultValue = -1E+32;
            realParameter14.HelpDescription = "(none)";
            realParameter14.Name = "REGIONAL_FIELD_DECLINATION_DOUBLE";
            // 
            // realParameter15
            // 
            realParameter15.BuddyControl = this.editRealControl16;
            realParameter15.DefaultValue = -1E+32;
            realParameter15.HelpDescription = "(none)";
            realParameter15.Name = "REGIONAL_FIELD_INCLINATION_DOUBLE";
            // 
            // realParameter16
            // 
            realParameter16.BuddyControl = this.editRealControl17;
            realParameter16.DefaultValue = -1E+32;
            realParameter16.HelpDescription = "(none)";
            realParameter16.Name = "REGIONAL_FIELD_STRENGTH_DOUBLE";
            // 
            // stringParameter1
            // 
            stringParameter1.BuddyControl = this.fileEditControlInputGrid;
            stringParameter1.DefaultValue = "";
            stringParameter1.HelpDescription = "(none)";
            stringParameter1.Name = "INPUT_GRID_FILENAME";
            // 
            // stringParameter2
            // 
            stringParameter2.BuddyControl = this.fileEditControlCalculatedGrid;
            stringParameter2.DefaultValue = "";
            stringParameter2.HelpDescription = "(none)";
            stringParameter2.Name = "OUTPUT_GRID_FILENAME";
            // 
            // ini
            // 
            this.ini.ContainerControl = this;
            this.ini.GroupName = "IXRITRA_GMS3D_MBOX";
            this.ini.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.ini.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intParameter3,
        intParameter4};
            this.ini.RealParameters = new Ixritra.GX.Controls.RealParameter[] {
        realParameter17,
        realParameter18,
        realParameter19,
        realParameter20,
        realParameter21,
        realParameter22,
        realParameter23,
        realParameter24,
        realParameter25,
        realParameter26,
        realParameter27,
        realParameter28,
        realParameter29,
        realParameter30,
        realParameter31,
        realParameter32};
            this.ini.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter3,
        stringParameter4};
            // 
            // intParameter3
            // 
            intParameter3.BuddyControl = this.editIntControlNX;
            intParameter3.DefaultValue = -2147483647;
            intParameter3.HelpDescription = "(none)";
            intParameter3.Name = "NX";
            // 
            // intParameter4
            // 
            intParameter4.BuddyControl = this.editIntControlNY;
            intParameter4.DefaultValue = -2147483647;
            intParameter4.HelpDescription = "(none)";
            intParameter4.Name = "NY";
            // 
            // realParameter17
            // 
            realParameter17.BuddyControl = this.editRealControldX;
            realParameter17.DefaultValue = -1E+32;
            realParameter17.HelpDescription = "(none)";
            realParameter17.Name = "DX";
            // 
            // realParameter18
            // 
            realParameter18.BuddyControl = this.editRealControldY;
            realParameter18.DefaultValue = -1E+32;
            realParameter18.HelpDescription = "(none)";
            realParameter18.Name = "DY";
            // 
            // realParameter19
            // 
            realParameter19.BuddyControl = this.editRealControlRotation;
            realParameter19.DefaultValue = -1E+32;
            realParameter19.HelpDescription = "(none)";
            realParameter19.Name = "ROTATION";
            // 
            // realParameter20
            // 
            realParameter20.BuddyControl = this.editRealControlElevationZ;
            realParameter20.DefaultValue = -1E+32;
            realParameter20.HelpDescription = "(none)";
            realParameter20.Name = "ELEVATION_Z";
            // 
            // realParameter21
            // 
            realParameter21.BuddyControl = this.editRealControlOriginX;
            realParameter21.DefaultValue = -1E+32;
            realParameter21.HelpDescription = "(none)";
            realParameter21.Name = "ORIGIN_X_DOUBLE";
            // 
            // realParameter22
            // 
            realParameter22.BuddyControl = this.editRealControlOriginY;
            realParameter22.DefaultValue = -1E+32;
            realParameter22.HelpDescription = "(none)";
            realParameter22.Name = "ORIGIN_Y_DOUBLE";
            // 
            // realParameter23
            // 
            realParameter23.BuddyControl = this.editRealControlX1;
            realParameter23.DefaultValue = -1E+32;
            realParameter23.HelpDescription = "(none)";
            realParameter23.Name = "PRISM_X1";
            // 
            // realParameter24
            // 
            realParameter24.BuddyControl = this.editRealControlX2;
            realParameter24.DefaultValue = -1E+32;
            realParameter24.HelpDescription = "(none)";
            realParameter24.Name = "PRISM_X2";
            // 
            // realParameter25
            // 
            realParameter25.BuddyControl = this.editRealControlY1;
            realParameter25.DefaultValue = -1E+32;
            realParameter25.HelpDescription = "(none)";
            realParameter25.Name = "PRISM_Y1";
            // 
            // realParameter26
            // 
            realParameter26.BuddyControl = this.editRealControlY2;
            realParameter26.DefaultValue = -1E+32;
            realParameter26.HelpDescription = "(none)";
            realParameter26.Name = "PRISM_Y2";
            // 
            // realParameter27
            // 
            realParameter27.BuddyControl = this.editRealControlZ1;
            realParameter27.DefaultValue = -1E+32;
            realParameter27.HelpDescription = "(none)";
            realParameter27.Name = "PRISM_Z1";
            // 
            // realParameter28
            // 
            realParameter28.BuddyControl = this.editRealControlZ2;
            realParameter28.DefaultValue = -1E+32;
            realParameter28.HelpDescription = "(none)";
            realParameter28.Name = "PRISM_Z2";
            // 
            // realParameter29
            // 
            realParameter29.BuddyControl = this.editRealControl18;
            realParameter29.DefaultValue = -1E+32;
            realParameter29.HelpDescription = "(none)";
            realParameter29.Name = "SUSCEPTIBILITY_DOUBLE";
            // 
            // realParameter30
            // 
            realParameter30.BuddyControl = this.editRealControl15;
            realParameter30.DefaultValue = -1E+32;
            realParameter30.HelpDescription = "(none)";
            realParameter30.Name = "REGIONAL_FIELD_DECLINATION_DOUBLE";
            // 
            // realParameter31
            // 
            realParameter31.BuddyControl = this.editRealControl16;
            realParameter31.DefaultValue = -1E+32;
            realParameter31.HelpDescription = "(none)";
            realParameter31.Name = "REGIONAL_FIELD_INCLINATION_DOUBLE";
            // 
            // realParameter32
            // 
            realParameter32.BuddyControl = this.editRealControl17;
            realParameter32.DefaultValue = -1E+32;
            realParameter32.HelpDescription = "(none)";
            realParameter32.Name = "REGIONAL_FIELD_STRENGTH_DOUBLE";
            // 
            // stringParameter3
            // 
            stringParameter3.BuddyControl = this.fileEditControlInputGrid;
            stringParameter3.DefaultValue = "";
            stringParameter3.HelpDescription = "(none)";
            stringParameter3.Name = "INPUT_GRID_FILENAME";
            // 
            // stringParameter4
            // 
            stringParameter4.BuddyControl = this.fileEditControlCalculatedGrid;
            stringParameter4.DefaultValue = "";
            stringParameter4.HelpDescription = "(none)";
            stringParameter4.Name = "OUTPUT_GRID_FILENAME";
            // 
            // $this
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.groupBoxControl3);
            this.Controls.Add(this.fileEditControlCalculatedGrid);
            this.Controls.Add(this.labelControlCalculatedGrid);
            this.Controls.Add(this.groupBoxControl2);
            this.Controls.Add(this.groupBoxControl1);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.mbox_calculation";
            this.Name = "MBox";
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
        #endregion

        private Ixritra.GX.Controls.PanelControl m_panelButtons;
        private Ixritra.GX.Controls.ButtonControl m_btnOK;
        private Ixritra.GX.Controls.ButtonControl m_btnCancel;
        private Ixritra.GX.Controls.GroupBoxControl groupBoxControl1;
        private Ixritra.GX.Controls.LabelControl labelControlInputGridFile;
        private Ixritra.GX.Controls.FileEditControl fileEditControlInputGrid;
        private Ixritra.GX.Controls.EditRealControl editRealControldY;
        private Ixritra.GX.Controls.LabelControl labelControldY;
        private Ixritra.GX.Controls.EditRealControl editRealControldX;
        private Ixritra.GX.Controls.LabelControl labelControldX;
        private Ixritra.GX.Controls.EditRealControl editRealControlRotation;
        private Ixritra.GX.Controls.LabelControl labelControlRotation;
        private Ixritra.GX.Controls.EditIntControl editIntControlNY;
        private Ixritra.GX.Controls.LabelControl labelControlNY;
        private Ixritra.GX.Controls.EditIntControl editIntControlNX;
        private Ixritra.GX.Controls.LabelControl labelControlNX;
        private Ixritra.GX.Controls.EditRealControl editRealControlElevationZ;
        private Ixritra.GX.Controls.LabelControl labelControlElevationZ;
        private Ixritra.GX.Controls.EditRealControl editRealControlOriginY;
        private Ixritra.GX.Controls.LabelControl labelControlOriginY;
        private Ixritra.GX.Controls.EditRealControl editRealControlOriginX;
        private Ixritra.GX.Controls.LabelControl labelControlOriginX;
        private Ixritra.GX.Controls.GroupBoxControl groupBoxControl2;
        private Ixritra.GX.Controls.EditRealControl editRealControlZ2;
        private Ixritra.GX.Controls.EditRealControl editRealControlZ1;
        private Ixritra.GX.Controls.LabelControl labelControlZ1;
        private Ixritra.GX.Controls.EditRealControl editRealControlY2;
        private Ixritra.GX.Controls.LabelControl labelControlY2;
        private Ixritra.GX.Controls.EditRealControl editRealControlY1;
        private Ixritra.GX.Controls.LabelControl labelControlY1;
        private Ixritra.GX.Controls.EditRealControl editRealControlX2;
        private Ixritra.GX.Controls.LabelControl labelControlX2;
        private Ixritra.GX.Controls.EditRealControl editRealControlX1;
        private Ixritra.GX.Controls.LabelControl labelControlX1;
        private Ixritra.GX.Controls.LabelControl labelControlCalculatedGrid;
        private Ixritra.GX.Controls.FileEditControl fileEditControlCalculatedGrid;
        private Ixritra.GX.Controls.GroupBoxControl groupBoxControl3;
        /// <summary>
        /// Bound to SUSCEPTIBILITY_DOUBLE; editRealControl15, 16 and 17 are bound to the regional
        /// field's declination, inclination and strength keys respectively.
        /// </summary>
        private Ixritra.GX.Controls.EditRealControl editRealControl18;
        private Ixritra.GX.Controls.EditRealControl editRealControl15;
        private Ixritra.GX.Controls.LabelControl labelControlSusc;
        private Ixritra.GX.Controls.LabelControl labelControl14;
        private Ixritra.GX.Controls.EditRealControl editRealControl16;
        private Ixritra.GX.Controls.LabelControl labelControl15;
        private Ixritra.GX.Controls.EditRealControl editRealControl17;
        private Ixritra.GX.Controls.LabelControl labelControl16;
        /// <summary>
        /// The group Run refreshes in batch mode and the OK handler syncs to disk.
        /// </summary>
        private Ixritra.GX.Controls.INI paramGroupMBOX;
        /// <summary>
        /// Holds the same group name and keys as paramGroupMBOX, bound to the same controls.
        /// </summary>
        private Ixritra.GX.Controls.INI ini;
    }
}
