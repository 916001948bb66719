/*
 * Shows a dialog for the number of Taylor-series terms, binds it and other settings to four INI
 * parameter groups, and then runs the draped forward gravity calculation. Run initializes the form
 * and shows the dialog only when CSYS reports interactive mode; otherwise it just refreshes the
 * INI-bound controls. On OK, Execute validates again, attaches a log file and starts
 * DrapedForwardGravityCalc. The OK button handler validates and writes control values back to
 * disk, and keeps the dialog open when validation fails.
 */
using System;
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;

using GeoEngine.Core.GXNet;
using GeoEngine.Processing.GXNet;
using GeoEngine.Utility.GXNet;

using Ixritra.Gmsys2D.Interface;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GravityAndMagneticsModeling.Core;

namespace Ixritra.GravityAndMagneticsModeling
{
    /// <summary>
    /// Dialog for the draped forward gravity calculation.
    /// </summary>
    [Translation("core", "GX/GMSYS-3D")]
    public class ForwardCalc : GravMagBaseForm
    {
        /// <summary>
        /// required by WinForms
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PanelControl m_panelButtons;
        private ButtonControl m_btnOK;
        private ButtonControl m_btnCancel;
        /// <summary>
        /// Accepts 1 to 11 and is the buddy control of the NSUM parameter in the NGA_3CALCF group,
        /// whose default is 5.
        /// </summary>
        private EditIntControl editIntNumTaylorTerms;
        private LabelControl labelNumTaylorTerms;
        /// <summary>
        /// Each INI component binds one named parameter group (PARKERTC, NGA_3MODEL, NGA_E3GRID,
        /// NGA_3CALCF) to this form; RefreshControls and SyncDiskToMatchCurrentControls act on all
        /// four together.
        /// </summary>
        private INI iniPARKERTC;
        private INI iniNGA_3MODEL;
        private INI iniNGA_E3GRID;
        private INI iniNGA_3CALCF;

        /// <summary>
        /// Do-nothing constructor required by WinForms for its embedded form
        /// editor.
        /// </summary>
        public ForwardCalc()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        /// <summary>
        /// Passes iGeo to the base form and builds the same controls as the parameterless
        /// constructor.
        /// </summary>
        public ForwardCalc(int iGeo)
            : base(iGeo)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Framework Methods

        /// <summary>
        /// Called after the form constructor, allowing you to initialize the
        /// form here. 
        /// </summary>
        protected override void InitializeForm()
        {
            //Strings do no grow during translation by default, set this 
            // to true to allow strings to grow during translation
            this.StartGrowFormDuringTranslation();

            // Localize your forms here
            this.TranslateControls();

            // ALWAYS do this
            base.InitializeForm();


            SetGravityComponentParameters();

            // Closes the growth window opened at the top of InitializeForm, so translation and the
            // gravity setup both fall inside it.
            this.EndGrowFormDuringTranslation();
        }

        /// <summary>
        /// Inits the class variables and controls, and attaches them to their controls.
        /// </summary>
        private void SetGravityComponentParameters()
        {
            ModelG3D.GetGravityComponent();

            // Only the NGA_E3GRID group is synced from disk here; the other groups are refreshed
            // only on the non-interactive path in Run.
            iniNGA_E3GRID.SyncCurrentControlsToMatchDiskUseDefaultIfValueIsDummy();
        }

        /// <summary>
        /// Adds no checks of its own: the result is exactly the base result, so a base failure
        /// returns false with strINIError as the base filled it.
        /// </summary>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            bool bSuccess = true;

            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// This is the entry point command. It must be named "Run"
        /// </summary>
        [CGXAttribute("")]
        public void Run()
        {
            // Starts as OK so that a non-interactive run, which never shows the dialog, still goes
            // on to Execute.
            DialogResult ShowDialogDR = DialogResult.OK;

            try
            {
                InitializeForm();
                //only display dialog in interactive mode
                if (CSYS.iInteractive() != 0)
                {
                    ShowDialogDR = this.ShowDialog();
                }
                else
                {
                    RefreshControls();
                }
            }
            catch (System.ApplicationException e)
            {
                // An ApplicationException with an empty message is a silent cancel: the result
                // becomes Cancel and Execute is skipped, while a non-empty message aborts through
                // CSYS.
                if (e.Message.Length > 0)
                {
                    CSYS.Abort(e.Message);
                }
                else
                    ShowDialogDR = DialogResult.Cancel;
            }
            catch (Exception e)
            {
                // Any other exception aborts with its message wrapped by CreateGXFailureMessage.
                CSYS.Abort(CreateGXFailureMessage(e.Message));
            }

            //only run the analyses if the ShowDialog() result was "OK"
            if (ShowDialogDR == DialogResult.OK)
            {
                try
                {
                    Execute();
                }
                catch (Exception e)
                {
                    // Failures from Execute with an empty message end the run without any abort
                    // message.
                    if (e.Message.Length > 0)
                    {
                        CSYS.Abort(e.Message);
                    }
                }
            }
        }

        private void Execute()
        {
            string error_message = string.Empty;

            // Validates again without the error provider because the non-interactive path never
            // passes through the OK handler; a failure aborts with the collected message.
            if (!bValidateDialog(ref error_message, false))
            {
                CSYS.Abort(error_message);
            }

            //now do the unique calculation stuff for this dialog/class
            //=========================================================================
            AttachLogfileToListener();
            // The log file is attached first so the calculation's trace output goes to the chosen
            // file.
            DrapedForwardGravityCalc DrapedForwardCalc = new DrapedForwardGravityCalc();
            DrapedForwardCalc.go();
        }

        private void AttachLogfileToListener()
        {
            // When sharing is requested for DRAPEDFORWARDCALCS, output is appended to the
            // NGA_3CALCF log; otherwise DrapedForwardCalcs.log is started afresh.
            if (traceListener.SharingRequestedFor(TranslateForm._n("DRAPEDFORWARDCALCS")))
                traceListener.Use_NGA_3CALCF_LogFile();
            else
                traceListener.StartNewLogFile(TranslateForm._n("DrapedForwardCalcs.log"));   // overwrite the older logfile
        }

        /// <summary>
        /// Same choice as the overload above, but the caller names the file used when sharing is
        /// not requested.
        /// </summary>
        private void AttachLogfileToListener(string logfileName)
        {
            if (traceListener.SharingRequestedFor(TranslateForm._n("DRAPEDFORWARDCALCS")))
                traceListener.Use_NGA_3CALCF_LogFile();
            else
                traceListener.StartNewLogFile(logfileName);   // overwrite the older logfile
        }
        #endregion

        #region Event Methods
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!bValidateDialog())
                {
                    // The OK button carries DialogResult.OK, so resetting to None keeps the dialog
                    // open for correction.
                    DialogResult = DialogResult.None;
                    return;
                }

                // Values reach disk only after validation passes, so a rejected dialog leaves the
                // stored settings unchanged.
                SyncDiskToMatchCurrentControls();
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                {
                    MessageBox.Show(ex.Message, this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Clears the GX error state so that the next OK attempt starts clean.
                CSYS.iClearErrAP();

                DialogResult = DialogResult.None;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Loads all four INI groups into their controls; Run uses this in place of showing the
        /// dialog.
        /// </summary>
        private void RefreshControls()
        {
            iniPARKERTC.RefreshControls();
            iniNGA_3MODEL.RefreshControls();
            iniNGA_E3GRID.RefreshControls();
            iniNGA_3CALCF.RefreshControls();
        }

        /// <summary>
        /// Writes every group back to disk, including groups that have no visible control on this
        /// form.
        /// </summary>
        private void SyncDiskToMatchCurrentControls()
        {
            iniPARKERTC.SyncDiskToMatchCurrentControls();
            iniNGA_3MODEL.SyncDiskToMatchCurrentControls();
            iniNGA_E3GRID.SyncDiskToMatchCurrentControls();
            iniNGA_3CALCF.SyncDiskToMatchCurrentControls();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ForwardCalc));
            Ixritra.GX.Controls.IntParameter intparameterINIANNULUS;
            Ixritra.GX.Controls.RealParameter realparameterINIAccuracy;
            Ixritra.GX.Controls.StringParameter stringparameterINIModelname;
            Ixritra.GX.Controls.StringParameter stringparameterINIGcalc;
            Ixritra.GX.Controls.StringParameter stringparameterINIGErr;
            Ixritra.GX.Controls.StringParameter stringparameterINIGil_filter;
            Ixritra.GX.Controls.IntParameter intparameterINITaylorNSUM;
            Ixritra.GX.Controls.IntParameter intparameterINIKeepGRIDS;
            this.editIntNumTaylorTerms = new Ixritra.GX.Controls.EditIntControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.labelNumTaylorTerms = new Ixritra.GX.Controls.LabelControl();
            this.iniPARKERTC = new Ixritra.GX.Controls.INI(this.components);
            this.iniNGA_3MODEL = new Ixritra.GX.Controls.INI(this.components);
            this.iniNGA_E3GRID = new Ixritra.GX.Controls.INI(this.components);
            this.iniNGA_3CALCF = new Ixritra.GX.Controls.INI(this.components);
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // editIntNumTaylorTerms
            // 
            resources.ApplyResources(this.editIntNumTaylorTerms, "editIntNumTaylorTerms");
            this.editIntNumTaylorTerms.DefaultValue = -2147483647;
            this.editIntNumTaylorTerms.ErrorProviderBuddy = this.editIntNumTaylorTerms;
            this.editIntNumTaylorTerms.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.GroupGrow;
            this.editIntNumTaylorTerms.MaximumLength = 32767;
            this.editIntNumTaylorTerms.MaximumValue = 11;
            this.editIntNumTaylorTerms.MinimumValue = 1;
            this.editIntNumTaylorTerms.Name = "editIntNumTaylorTerms";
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
            // labelNumTaylorTerms
            // 
            this.labelNumTaylorTerms.BuddyControl = this.editIntNumTaylorTerms;
            resources.ApplyResources(this.labelNumTaylorTerms, "labelNumTaylorTerms");
            this.labelNumTaylorTerms.Name = "labelNumTaylorTerms";
            // 
            // iniPARKERTC
            // 
            this.iniPARKERTC.ContainerControl = this;
            this.iniPARKERTC.GroupName = "PARKERTC";
            this.iniPARKERTC.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            intparameterINIANNULUS = new Ixritra.GX.Controls.IntParameter();
            intparameterINIANNULUS.BuddyControl = null;
            intparameterINIANNULUS.DefaultValue = 2;
            intparameterINIANNULUS.HelpDescription = "(none)";
            intparameterINIANNULUS.Name = "ANNULUS";
            this.iniPARKERTC.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intparameterINIANNULUS};
            realparameterINIAccuracy = new Ixritra.GX.Controls.RealParameter();
            realparameterINIAccuracy.BuddyControl = null;
            realparameterINIAccuracy.DefaultValue = 0.005;
            realparameterINIAccuracy.HelpDescription = "(none)";
            realparameterINIAccuracy.Name = "ACCURACY";
            this.iniPARKERTC.RealParameters = new Ixritra.GX.Controls.RealParameter[] {
        realparameterINIAccuracy};
            this.iniPARKERTC.StringParameters = new Ixritra.GX.Controls.StringParameter[0];
            // 
            // iniNGA_3MODEL
            // 
            this.iniNGA_3MODEL.ContainerControl = this;
            this.iniNGA_3MODEL.GroupName = "NGA_3MODEL";
            this.iniNGA_3MODEL.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.iniNGA_3MODEL.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.iniNGA_3MODEL.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringparameterINIModelname = new Ixritra.GX.Controls.StringParameter();
            stringparameterINIModelname.BuddyControl = null;
            stringparameterINIModelname.DefaultValue = "";
            stringparameterINIModelname.HelpDescription = "(none)";
            stringparameterINIModelname.Name = "NAME";
            this.iniNGA_3MODEL.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringparameterINIModelname};
            // 
            // iniNGA_E3GRID
            // 
            this.iniNGA_E3GRID.ContainerControl = this;
            this.iniNGA_E3GRID.GroupName = "NGA_E3GRID";
            this.iniNGA_E3GRID.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.iniNGA_E3GRID.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.iniNGA_E3GRID.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringparameterINIGcalc = new Ixritra.GX.Controls.StringParameter();
            stringparameterINIGcalc.BuddyControl = null;
            stringparameterINIGcalc.DefaultValue = ".\\gcalc.grd";
            stringparameterINIGcalc.HelpDescription = "(none)";
            stringparameterINIGcalc.Name = "GCALC";
            stringparameterINIGErr = new Ixritra.GX.Controls.StringParameter();
            stringparameterINIGErr.BuddyControl = null;
            stringparameterINIGErr.DefaultValue = "";
            stringparameterINIGErr.HelpDescription = "(none)";
            stringparameterINIGErr.Name = "GERR";
            stringparameterINIGil_filter = new Ixritra.GX.Controls.StringParameter();
            stringparameterINIGil_filter.BuddyControl = null;
            stringparameterINIGil_filter.DefaultValue = "";
            stringparameterINIGil_filter.HelpDescription = "(none)";
            stringparameterINIGil_filter.Name = "GILFILTER";
            this.iniNGA_E3GRID.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringparameterINIGcalc,
        stringparameterINIGErr,
        stringparameterINIGil_filter};
            // 
            // iniNGA_3CALCF
            // 
            this.iniNGA_3CALCF.ContainerControl = this;
            this.iniNGA_3CALCF.GroupName = "NGA_3CALCF";
            this.iniNGA_3CALCF.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            intparameterINITaylorNSUM = new Ixritra.GX.Controls.IntParameter();
            intparameterINITaylorNSUM.BuddyControl = this.editIntNumTaylorTerms;
            intparameterINITaylorNSUM.DefaultValue = 5;
            intparameterINITaylorNSUM.HelpDescription = "(none)";
            intparameterINITaylorNSUM.Name = "NSUM";
            intparameterINIKeepGRIDS = new Ixritra.GX.Controls.IntParameter();
            intparameterINIKeepGRIDS.BuddyControl = null;
            intparameterINIKeepGRIDS.DefaultValue = 0;
            intparameterINIKeepGRIDS.HelpDescription = "(none)";
            intparameterINIKeepGRIDS.Name = "KEEPGRIDS";
            this.iniNGA_3CALCF.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intparameterINITaylorNSUM,
        intparameterINIKeepGRIDS};
            this.iniNGA_3CALCF.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            this.iniNGA_3CALCF.StringParameters = new Ixritra.GX.Controls.StringParameter[0];
            // 
            // ForwardCalc
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.labelNumTaylorTerms);
            this.Controls.Add(this.editIntNumTaylorTerms);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.forward_grav_calc";
            this.Name = "ForwardCalc";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
