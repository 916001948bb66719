/*
 * Runs a dialog for picking a voxel file and checking it against the open 3D model's current
 * layer. The dialog then records the accepted path and an accepted flag in the GMS3D_IMPORT_VOXEL
 * parameter group. Run is the entry point: it resets the flag, shows the form, and sets the flag
 * to 1 only after Execute succeeds. The voxel checks run in three places: on OK through
 * bValidateDialog when doVoxelSanityChecks is set, in BrowseForValidVoxel, and in
 * CheckVoxelAgainstModel. All three use IsValidVoxel, which builds a VoxelSanityChecker for the
 * path and the layer held in modelLayer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GravityAndMagneticsModeling.Utility;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using Ixritra;

namespace Ixritra.GravityAndMagneticsModeling.Voxel
{
    [Translation("core", "GX/GMSYS-3D")]
    public class ImportVoxel : BaseForm
    {
        /// <summary>
        /// Set to true only by the OK handler, so the voxel checks in bValidateDialog run on OK
        /// clicks; Execute sets it back to false so only base validation runs.
        /// </summary>
        bool doVoxelSanityChecks;

        private IContainer components;
        private PanelControl m_panelButtons;
        private ButtonControl m_btnOK;
        private ButtonControl m_btnCancel;
        private LabelControl labelControl1;
        private FileEditControl fileEditControlInputVoxel;
        /// <summary>
        /// Holds the single VOXEL string parameter of group GMS3D_IMPORT_VOXEL, bound to the file
        /// edit control.
        /// </summary>
        private INI ini;
        /// <summary>
        /// Layer handed to the checker; starts at 1, is refreshed from CUR_LAYER, and is swapped
        /// for a while by CheckVoxelAgainstModel.
        /// </summary>
        private int modelLayer = 1;

        public ImportVoxel()
        {
            this.InitializeComponent();
        }

        public ImportVoxel(int iGeo) : base(iGeo)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the form.
        /// </summary>
        protected override void InitializeForm()
        {
            StartGrowFormDuringTranslation();
            TranslateControls();
            base.InitializeForm();

            // Reads the layer after base initialization and before the growth bracket is closed.
            this.GetCurrentModelLayer();

            EndGrowFormDuringTranslation();
        }

        private void GetCurrentModelLayer()
        {
            // May return CSYS.iDUMMY, which bValidateDialog treats as invalid.
            modelLayer = CSYS.iGetInt(TranslateForm._n("NGA_E3GRID"), TranslateForm._n("CUR_LAYER"));
        }

        /// <summary>
        /// Validate the input.
        /// </summary>
        /// <param name="strINIError"></param>
        /// <param name="bUseErrorProvider"></param>
        /// <returns></returns>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            bool bValidDialog = true;

            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
            {
                bValidDialog = false;
            }

            // Voxel checks are skipped when base validation has already failed, so only one set of
            // errors is reported.
            if (bValidDialog && doVoxelSanityChecks)
            {
                // A dummy layer fails validation with no message added to strINIError or the error
                // provider.
                if (this.modelLayer == CSYS.iDUMMY)
                {
                    bValidDialog = false;
                    return bValidDialog;
                }

                // bValidDialog is true here, and IsValidVoxel can only set it to false.
                string invalidStatement = IsValidVoxel(this.fileEditControlInputVoxel.CurrentValue(), ref bValidDialog);
                // Any failed check makes the message non-empty, so both conditions hold together.
                if (!bValidDialog && !string.IsNullOrEmpty(invalidStatement))
                {
                    if (bUseErrorProvider)
                    {
                        this.ControlErrorProvider.SetError(this.fileEditControlInputVoxel, invalidStatement);
                    }

                    strINIError += fileEditControlInputVoxel.FormatINIErrorString(invalidStatement);
                }
            }

            return bValidDialog;
        }


        private string IsValidVoxel(string voxelFilePath, ref bool bValid)
        {
            // The constructor does all the checking; the flags are only read afterwards.
            VoxelSanityChecker voxelSanityChecker = new VoxelSanityChecker(voxelFilePath, this.modelLayer);

            string errMsg = string.Empty;
            // Increments once per failed check, so the messages are numbered 1, 2, 3 with no gaps.
            int iCheckNumber = 1;

            if (!voxelSanityChecker.isSameProjection)
            {
                bValid = false;
                // Each failure appends to errMsg. If origin and rotation fail, the result is "1.
                // The voxel origin…" then a newline, then "2. The voxel rotation…".
                errMsg = string.Format(_("{0}{1}. The voxel is not in the same projection as the model.{2}"), errMsg, iCheckNumber++, Environment.NewLine);
            }

            if (!voxelSanityChecker.isSameOrigin)
            {
                bValid = false;
                errMsg = string.Format(_("{0}{1}. The voxel origin does not match the model origin.{2}"), errMsg, iCheckNumber++, Environment.NewLine);
            }

            if (!voxelSanityChecker.isSameDimensions)
            {
                bValid = false;
                errMsg = string.Format(_("{0}{1}. The voxel dimensions does not match the model dimensions.{2}"), errMsg, iCheckNumber++, Environment.NewLine);
            }

            if (!voxelSanityChecker.isSameRotation)
            {
                bValid = false;
                errMsg = string.Format(_("{0}{1}. The voxel rotation does not match the model rotation.{2}"), errMsg, iCheckNumber++, Environment.NewLine);
            }

            // The sense is the reverse of the flags above: true means failure.
            if (voxelSanityChecker.hasDummiesInLayer)
            {
                bValid = false;
                errMsg = string.Format(_("{0}{1}. The voxel has dummies in the layer.{2}"), errMsg, iCheckNumber++, Environment.NewLine);
            }

            // Empty when every check passed.
            return errMsg;
        }

        /// <summary>
        /// GX Entry Point.  Sets up the user interface for a non-interactive call 
        /// and then runs the user interface dialog.
        /// </summary>
        [CGXAttribute("")]
        public new void Run()
        {
            DialogResult dlgResult = DialogResult.OK;

            // Resets the accepted flag first, so any path that does not reach the end of the
            // second try leaves it at the dummy value.
            CSYS.SetInt(TranslateForm._n("GMS3D_IMPORT_VOXEL"), TranslateForm._n("USER_PRESSED_OK"), CSYS.iDUMMY);

            try
            {
                this.InitializeForm();

                //Initialize INI with defaults if no parameters were set from the command line.
                if (CSYS.iInteractive() == 0)
                {
                    this.ini.RefreshControls();
                }
                else
                {
                    // Returns OK only when the OK handler left DialogResult at the button's OK
                    // value.
                    dlgResult = this.ShowDialog();
                }
            }
            catch (ApplicationException e)
            {
                //If the exception contains a message, then it is a gx Abort Exception
                if (e.Message.Length > 0)
                {
                    // A non-empty message is passed on as an abort.
                    CSYS.Abort(e.Message);
                }
                else
                {
                    // An empty message counts as a cancel, which skips Execute and leaves the flag
                    // at dummy.
                    dlgResult = DialogResult.Cancel;
                }
            }
            catch (Exception e)
            {
                // Any other exception aborts with a wrapped failure message.
                CSYS.Abort(CreateGXFailureMessage(e.Message));
            }

            if (dlgResult == DialogResult.OK)
            {
                try
                {
                    // A non-interactive run reaches this point with dlgResult still OK, and it is
                    // refused here.
                    if (CSYS.iInteractive() == 0)
                    {
                        CSYS.Abort(_("Gx can only be run in interactive mode."));
                    }

                    //Do the work.
                    this.Execute();

                    // Set to 1 only after Execute, so an aborted run does not count as accepted.
                    CSYS.SetInt(TranslateForm._n("GMS3D_IMPORT_VOXEL"), TranslateForm._n("USER_PRESSED_OK"), 1);
                }
                catch (Exception e)
                {
                    if (e.Message.Length > 0)
                    {
                        // Exceptions with an empty message are dropped, and the flag stays at
                        // dummy.
                        CSYS.Abort(e.Message);
                    }
                }
            }
        }

        private void Execute()
        {
            // The voxel was already checked on OK, so only base validation runs here.
            this.doVoxelSanityChecks = false;
            string strInError = string.Empty;
            if (!this.bValidateDialog(ref strInError, false))
            {
                // Aborts with the collected INI error text when base validation fails.
                CSYS.Abort(strInError);
            }
        }        

        /// <summary>
        /// Handler for clicking OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before validating so the override runs the voxel checks for this click.
                this.doVoxelSanityChecks = true;
                if (!this.bValidateDialog())
                {
                    // Clearing DialogResult keeps the form open, because the button's DialogResult
                    // of OK would otherwise close it.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // Writes the VOXEL value to the parameter block only after validation has passed.
                this.ini.SyncDiskToMatchCurrentControls();
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                {
                    // Errors raised during validation, such as the checker's out-of-range layer
                    // exception, are shown here.
                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                // Clears pending GX errors, and DialogResult None keeps the dialog open.
                CSYS.iClearErrAP();
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Browse to import the voxel data.
        /// </summary>
        [CGXAttribute("")]
        public void BrowseForValidVoxel()
        {
            // Serves as both the starting path for the open dialog and the output of the chosen
            // file.
            string voxelPath = string.Empty;
            string relativePath = string.Empty;
            // If the user cancels, the voxel chosen before and its check stay as they are.
            if (PathUI.bFileOpen(null, _("Open Ixritra Voxel File"), FileFilters.Voxel, voxelPath, ref voxelPath))
            {
                // The relative path is used for both the check and the stored VOXEL value.
                relativePath = FileUtil.GetRelativePath(voxelPath);
            }
            else
            {
                return;
            }

            bool bValid = true;

            // Re-reads the layer because it may have changed since the form was initialized.
            this.GetCurrentModelLayer();

            // Resets the accepted flag before checking, so a failed check cannot leave a stale 1.
            CSYS.SetInt(TranslateForm._n("GMS3D_IMPORT_VOXEL"), TranslateForm._n("USER_PRESSED_OK"), CSYS.iDUMMY);
            string mismatchMessage = IsValidVoxel(relativePath, ref bValid);
            // The closing advice is always appended, but it is shown only when the check fails.
            mismatchMessage = string.Format(_("{0} {1}Please select a voxel that exactly matches the model specifications."), mismatchMessage, Environment.NewLine);

            // The path is stored whether or not the voxel passed.
            CSYS.SetString(TranslateForm._n("GMS3D_IMPORT_VOXEL"), TranslateForm._n("VOXEL"), relativePath);

            //Force recalculation of INI for OK button to know if enabled on main UI.
            if (bValid)
            {
                // Accepted only when all checks passed.
                CSYS.SetInt(TranslateForm._n("GMS3D_IMPORT_VOXEL"), TranslateForm._n("USER_PRESSED_OK"), 1);
            }
            else
            {
                MessageBox.Show(mismatchMessage, _("This voxel doesn’t match the model:"));
            }                        
        }

        [CGXAttribute("")]
        public void CheckVoxelAgainstModel()
        {
            string inputVoxel = "";
            // Reads the path from the GMS3D_CHECK_VOXEL group, not from the import group.
            CSYS.GtString(TranslateForm._n("GMS3D_CHECK_VOXEL"), TranslateForm._n("VOXEL_TO_CHECK"), ref inputVoxel);

            if (string.IsNullOrEmpty(inputVoxel))
            {
                string missingParameterMessage = string.Format(_("Voxel file name not found in project parameter block."));
                MessageBox.Show(missingParameterMessage, _("GM-SYS 3D Model Check Failed"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Saves the layer because IsValidVoxel reads modelLayer, which is replaced below.
            int iCurLayer = this.modelLayer;
            if (CSYS.iExistInt(TranslateForm._n("GMS3D_CHECK_VOXEL"), TranslateForm._n("LAYER_TO_CHECK")) != 0)
            {
                // Uses the requested layer for this check only.
                this.modelLayer = CSYS.iGetInt(TranslateForm._n("GMS3D_CHECK_VOXEL"), TranslateForm._n("LAYER_TO_CHECK"));
            }
            else
            {
                this.modelLayer = iCurLayer;
                string missingParameterMessage = string.Format(_("Layer number not found in project parameter block."));
                MessageBox.Show(missingParameterMessage, _("GM-SYS 3D Model Check Failed"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool bValid = true;
            string mismatchMessage = IsValidVoxel(inputVoxel, ref bValid);
            // Restores the saved layer right away, so later validation uses the original layer
            // again.
            this.modelLayer = iCurLayer;
            if (!bValid)
            {
                // Adds the file name and the numbered list of failures in front of the message
                // shown.
                mismatchMessage = string.Format(_("Modifications should be made to the voxel {0} due to {1} {2}"), inputVoxel, Environment.NewLine, mismatchMessage);
                MessageBox.Show(mismatchMessage, _("Voxel does not match model"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Designer layout: the OK button returns DialogResult.OK, and the ini component binds
        /// VOXEL to the file edit control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportVoxel));
            StringParameter stringParameter1 = new StringParameter();
            this.fileEditControlInputVoxel = new FileEditControl();
            this.m_panelButtons = new PanelControl();
            this.m_btnOK = new ButtonControl();
            this.m_btnCancel = new ButtonControl();
            this.labelControl1 = new LabelControl();
            this.ini = new INI(this.components);
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileEditControlInputVoxel
            // 
            resources.ApplyResources(this.fileEditControlInputVoxel, "fileEditControlInputVoxel");
            this.fileEditControlInputVoxel.ErrorProviderBuddy = null;
            this.fileEditControlInputVoxel.FileMustExist = FileMustExistEnum.Yes;
            this.fileEditControlInputVoxel.Filters = new FileFilters[] { FileFilters.Voxel };
            this.fileEditControlInputVoxel.Name = "fileEditControlInputVoxel";
            // 
            // m_panelButtons
            // 
            resources.ApplyResources(this.m_panelButtons, "m_panelButtons");
            this.m_panelButtons.Controls.Add(this.m_btnOK);
            this.m_panelButtons.Controls.Add(this.m_btnCancel);
            this.m_panelButtons.Name = "m_panelButtons";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // labelControl1
            // 
            this.labelControl1.BuddyControl = this.fileEditControlInputVoxel;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // ini
            // 
            this.ini.ContainerControl = this;
            this.ini.GroupName = "GMS3D_IMPORT_VOXEL";
            this.ini.GSColorParameters = new GSColorParameter[0];
            this.ini.IntParameters = new IntParameter[0];
            this.ini.RealParameters = new RealParameter[0];
            stringParameter1.BuddyControl = this.fileEditControlInputVoxel;
            stringParameter1.DefaultValue = "";
            stringParameter1.HelpDescription = "(none)";
            stringParameter1.Name = "VOXEL";
            this.ini.StringParameters = new StringParameter[] { stringParameter1 };
            // 
            // ImportVoxel
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.fileEditControlInputVoxel);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.m_panelButtons);
            this.Name = "ImportVoxel";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
