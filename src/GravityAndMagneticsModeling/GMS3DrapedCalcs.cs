/*
 * Runs draped forward gravity calculations, either through a parameter dialog or through separate
 * GX entry points. The dialog binds three edits (annulus size, Taylor accuracy, Taylor term count)
 * to four INI groups. Run initializes the form and shows it only when the session is interactive;
 * otherwise it just reloads the controls from the INI groups. When the result is OK, Execute
 * validates, attaches a log file and runs the draped calculation. The OK handler writes every INI
 * group back to disk before the dialog closes. Each Parker and Pearson entry point attaches its
 * own log, computes a pager, writes it with GridIO.PagerToGridfile and then disposes it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GravityAndMagneticsModeling.Model;
using Ixritra.GravityAndMagneticsModeling.Utility;
using Ixritra.GravityAndMagneticsModeling.Core;

namespace Ixritra.GravityAndMagneticsModeling
{
    /// <title>3rd-party Gravity Calculations (GMS-3D)</title>
    [TranslationAttribute("core", "GX/GMSYS-3D")]
    public class GMS3DrapedCalcs : GravMagBaseForm
    {
        /// <summary>
        /// Owns the four INI components, so the Dispose override releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // For Message-Support
        private PanelControl m_panelButtons;
        private ButtonControl m_btnOK;
        private ButtonControl m_btnCancel;
        private EditRealControl editRealAccuracy;
        private EditIntControl editIntAnnularSize;
        private LabelControl labelTaylorAccuracy;
        private LabelControl labelAnnularSize;
        private EditIntControl editIntNumTaylorTerms;
        private LabelControl labelNumTaylorTerms;
        /// <summary>
        /// Holds ANNULUS and ACCURACY, bound to editIntAnnularSize and editRealAccuracy.
        /// </summary>
        private INI iniPARKERTC;
        /// <summary>
        /// Carries only NAME, which has no buddy control, so the dialog loads and saves it without
        /// showing it.
        /// </summary>
        private INI iniNGA_3MODEL;
        /// <summary>
        /// Holds GCALC, GERR, GOBS and GILFILTER, none of them bound to a control on this form.
        /// </summary>
        private INI iniNGA_E3GRID;
        /// <summary>
        /// Holds NSUM, bound to editIntNumTaylorTerms, and KEEPGRIDS, which has no control.
        /// </summary>
        private INI iniNGA_3CALCF;

        /// <title>3rd-party Gravity Calculations (GMS-3D)</title>
        public GMS3DrapedCalcs() {
            InitializeComponent();
        }

        /// <summary>
        /// Passes iGeo straight to the base form; the parameterless constructor differs only in not
        /// doing so.
        /// </summary>
        public GMS3DrapedCalcs(int iGeo) : base (iGeo) {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from a finalizer.
            if (disposing == true && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }


        #region Form Initialization

        /// <summary>
        /// Handles all pre-form-visible initialization.
        /// Should be Called before the form is shown
        /// </summary>
        protected override void InitializeForm() {
            // The grow bracket covers translation, the base initialization and the parameter sync,
            // so any control added during those steps can resize the form.
            this.StartGrowFormDuringTranslation();  // In case some new controls get added to the form

            this.TranslateControls();                   // Get all controls properly translated
            base.InitializeForm();

            this.SetGravityComponentParameters();       
            this.EndGrowFormDuringTranslation();
        }

        void SetGravityComponentParameters()
        {
            ModelG3D.GetGravityComponent();
            
            // Fills the NGA_E3GRID parameters from disk. Where a stored value is dummy, the
            // default is used instead, for example GCALC falls back to ".\gcalc.grd".
            this.iniNGA_E3GRID.SyncCurrentControlsToMatchDiskUseDefaultIfValueIsDummy();
        }

        // -------------------------------------------------------------------------
        // Public bValidateDialog is necessary to meet COM-Automation support
        // requirements.  The form variable bValidateDialog is set by the 
        // bValidateDialog  function, which is only called from within the form.
        // To call this method is to ensure that the form has remained visible
        // and all components properly  initialized.  The parameter strError,
        // if non-blank will terminate the automation call.  bValidateDialog(false)
        // is used in automation
        // -------------------------------------------------------------------------
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider) {
            // The result reflects only the base validation, because this form adds no checks of
            // its own.
            bool bToReturn = true;
            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
                bToReturn = false;

            return bToReturn;
        }

        /// <summary>
        /// Shows the form (when interactive) and executes the calculation
        /// once the dialog has been accepted.
        /// </summary>
        [GeoEngine.Core.GXNet.CGXAttribute ()]
        public void Run()
        {
            // Starts as OK so that a non-interactive run goes straight on to Execute.
            DialogResult Result = DialogResult.OK;
            try {
                this.InitializeForm();

            // ---------------------------------------------------------
            // The Run method is also the entry point for when this form is
            // being run as a Ixritra GX.  That entry point is constructed
            // via reflection and a new instance of the form is created
            // at that time.  When running as a GX from GMSYS, we do not
            // want the form to show, we want to create the response
            // right here, right now.
            // ---------------------------------------------------------
                if (CSYS.iInteractive() != 0) {
                    // Returns OK only if m_btnOK_Click leaves DialogResult unchanged, or Cancel
                    // from the cancel button.
                    Result = ShowDialog();
                } else {
                    // With no dialog shown, the controls are reloaded from the INI groups so that
                    // Execute validates the stored values.
                    this.RefreshControls();
                }
            } catch (System.ApplicationException ex) {
                // An ApplicationException with an empty message counts as a deliberate cancel and
                // skips Execute; any other message aborts the GX.
                if (ex.Message.Length > 0)
                    GeoEngine.Core.GXNet.CSYS.Abort(ex.Message);    // Need to abort to kill the GX thread
                else {
                    Result = DialogResult.Cancel;   // Deliberate exit
                }
            } catch (Exception ex) {
                // Any other exception aborts with the message wrapped by CreateGXFailureMessage.
                GeoEngine.Core.GXNet.CSYS.Abort(CreateGXFailureMessage(ex.Message));
            }

            // -----------------------------------------------------
            // Once the return value has been determined, close the
            // form
            // -----------------------------------------------------
            if (Result == DialogResult.OK) {
                try {
                    Execute();
                } catch (Exception ex) {
                    // An exception with an empty message is swallowed, and Run returns normally.
                    if (ex.Message.Length > 0)
                        GeoEngine.Core.GXNet.CSYS.Abort (ex.Message);  // Need to abort to kill the GX thread
                }
            }
        }

        void Execute() 
        {
            string strReason = string.Empty;
            // Validates without the error provider, as automation does; strReason carries the
            // failure text passed to Abort.
            if (!this.bValidateDialog(ref strReason, false))
                GeoEngine.Core.GXNet.CSYS.Abort (strReason);

            // The log must be attached before the calculation starts, so that its trace output
            // lands in the shared or new log file.
            AttachLogfileToListener();

            DrapedForwardGravityCalc dfc = new DrapedForwardGravityCalc();
            dfc.go();
        }

        void AttachLogfileToListener()
        {
            // When sharing is requested under DRAPEDFORWARDCALCS, output goes to the NGA_3CALCF
            // log instead of a new DrapedForwardCalcs.log.
            if (traceListener.SharingRequestedFor(TranslateForm._n("DRAPEDFORWARDCALCS"))) {
                traceListener.Use_NGA_3CALCF_LogFile();
            } else {
                traceListener.StartNewLogFile(TranslateForm._n("DrapedForwardCalcs.log"));
            }
        }

        /// <summary>
        /// Same shared-log rule as above, but with a caller-supplied file name; the Parker and
        /// Pearson entry points use this overload.
        /// </summary>
        void AttachLogfileToListener(string logfileName)
        {
            if (traceListener.SharingRequestedFor(TranslateForm._n("DRAPEDFORWARDCALCS"))) {
                traceListener.Use_NGA_3CALCF_LogFile();
            } else {
                traceListener.StartNewLogFile(logfileName);
            }
        }

        #endregion


        #region Message Handlers

        // -------------------------------------------------------
        /// <summary>
        /// Validates the dialog and stores its values. If validation
        /// fails, the DialogResult is reset so the form stays open.
        /// </summary>
        // -------------------------------------------------------
        private void m_btnOK_Click (object sender, System.EventArgs e)
        {
            // put dialog's data onto controls...
            try {
                // On failure, DialogResult is reset to None so that the OK button's preset OK
                // result does not close the form.
                if (!this.bValidateDialog ()) {
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // sync controls to screen:
                this.SyncDiskToMatchCurrentControls();
            } catch (Exception ex) {
                // really want to catch any thrown exceptions here and
                // make sure that the form stays open.
                if (ex.Message.Length > 0) {
                    MessageBox.Show (ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                // Clears the pending GX error state raised by the failed validation or save before
                // the form stays open.
                GeoEngine.Core.GXNet.CSYS.iClearErrAP();
                this.DialogResult = DialogResult.None;
            }
            return;
        }
        #endregion


        #region Design-Time components
        private void editRealAccuracy_Load(object sender, System.EventArgs e) {
        }
        private void editRealAnnularSize_Load(object sender, System.EventArgs e) {
        }
        private void comboKeepIntermGridsYN_SelectedIndexChanged(object sender, System.EventArgs e) {
        }
        private void editStringModelDefinition_Load(object sender, System.EventArgs e) {
        }
        private void fileEditInlineFilterCon_Load(object sender, System.EventArgs e) {
        }
        private void fileEditMisfitGrid_Load(object sender, System.EventArgs e) {
        }

        #endregion

         // -------------------------------------------------------
        // Routine Name:  RefreshControls
        // -------------------------------------------------------
        private void RefreshControls() {
            // Reloads all four groups from disk into their controls; used on the non-interactive
            // path of Run.
            this.iniPARKERTC.RefreshControls();
            this.iniNGA_3MODEL.RefreshControls();
            this.iniNGA_E3GRID.RefreshControls();
            this.iniNGA_3CALCF.RefreshControls();
        }
        
        private void SyncDiskToMatchCurrentControls() {
            // Writes all four groups to disk, and is reached only after validation has passed in
            // the OK handler.
            this.iniPARKERTC.SyncDiskToMatchCurrentControls();
            this.iniNGA_3MODEL.SyncDiskToMatchCurrentControls();
            this.iniNGA_E3GRID.SyncDiskToMatchCurrentControls();
            this.iniNGA_3CALCF.SyncDiskToMatchCurrentControls();
        }

        // ------------------------------------------------------
        /// <summary>
        /// Parker gravity response of a single layer, calculated
        /// on the layer's own surface.
        /// </summary>
        /// <title>3rd-party Gravity Calculations (GMS-3D)</title>
        // ------------------------------------------------------
        [GeoEngine.Core.GXNet.CGXAttribute ()]
        public void ParkerLayerGravity()
        {
            AttachLogfileToListener (TranslateForm._n("ParkerLayerGravity.log"));

            // Which Layer?
            int iLayer = CSYS.iGetInt (TranslateForm._n("DFCTEST"), TranslateForm._n("LAYER"));

            // GetRunParameters is called before the calculation so that the calculator has its
            // settings; the layer index comes from the DFCTEST/LAYER parameter.
            ParkerCalc calcer = new ParkerCalc();
            calcer.GetRunParameters();
            CPG calclayer = calcer.CalculateResponseOfLayerOnItsSurface( iLayer );
            try {
                GridIO.PagerToGridfile (calclayer, Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.IndexGridFileName(), TranslateForm._n("LayerResponse.grd"));
            } finally {
                // Disposes the pager even if writing the grid throws; if the calculation itself
                // throws, there is nothing yet to dispose.
                calclayer.Dispose();
            }
        }

        // ------------------------------------------------------
        /// <summary>
        /// Parker Gravity for whole grid.  Hard-wired for the model's Indexgrid
        /// </summary>
        /// <title>3rd-party Gravity Calculations (GMS-3D)</title>
        // ------------------------------------------------------
        [GeoEngine.Core.GXNet.CGXAttribute ()]
        public void ParkerSubModelGravity()
        {
            AttachLogfileToListener (TranslateForm._n("ParkerSubModelGravity.log"));

            // Starts as null so that the finally block skips Dispose when ParkerGravityAtTopo
            // throws before assigning it.
            CPG calclayer = null;
            try {
                ParkerCalc calcer = new ParkerCalc();

                calcer.GetRunParameters();
                calclayer = calcer.ParkerGravityAtTopo();
                GridIO.PagerToGridfile (calclayer, Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.IndexGridFileName(), TranslateForm._n("ParkerResponse.grd"));
            } finally {
                if (calclayer != null)
                    calclayer.Dispose();
            }
        }

        /// <title>3rd-party Gravity Calculations (GMS-3D)</title>
        [GeoEngine.Core.GXNet.CGXAttribute ()]
        public void PearsonSubModelGravity()
        {
            AttachLogfileToListener (TranslateForm._n("PearsonSubModelGravity.log"));

            // Sets the reference level to the topography minimum before the Pearson run, which is
            // why the output is named PearsonAtTopoMin.grd.
            ModelG3D.SetGzRefToTopoMinimum();

            CPG calclayer = null;
            try {
                PearsonCalc calcer = new PearsonCalc();
                calcer.CalculatePearsonGravity();
                // The Pearson result is fetched from ModelG3D rather than returned by
                // CalculatePearsonGravity, so this call must follow the calculation.
                calclayer = ModelG3D.RetrievePartialCalcPG();
                ModelG3D.LogStats (calclayer, TranslateForm._n("PearsonTopoMinimum:"));
            
                GridIO.PagerToGridfile (calclayer, Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.IndexGridFileName(), TranslateForm._n("PearsonAtTopoMin.grd"));
            } finally {
                if (calclayer != null)
                    calclayer.Dispose();
            }
        }

        /// <title>3rd-party Gravity Calculations (GMS-3D)</title>
        [GeoEngine.Core.GXNet.CGXAttribute ()]
        public static void CheckForVoxLayers ()
        {
            // Resets the flag to 0 first, so that a value of 1 left by an earlier run does not
            // survive when the model has no vox layer.
            CSYS.SetInt (TranslateForm._n("NGA_3CALCF"), TranslateForm._n("HASVOXLAYER"), 0);
            if (ModelG3D.HasVoxLayer() == true)
                CSYS.SetInt (TranslateForm._n("NGA_3CALCF"), TranslateForm._n("HASVOXLAYER"), 1);
        }

        /// <summary>
        /// Designer setup binds the annulus edit to the range 2..7 with INI default 2, and the
        /// Taylor-term edit to 1..11 with default 5. The accuracy edit has a minimum of 0 and
        /// default 0.005. The int edits' own DefaultValue of -2147483647 is overridden by the INI
        /// parameter defaults.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMS3DrapedCalcs));
            Ixritra.GX.Controls.IntParameter intParameter1 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.RealParameter realParameter1 = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.StringParameter stringParameter1 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter2 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter3 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter4 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter5 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.IntParameter intParameter2 = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter intParameter3 = new Ixritra.GX.Controls.IntParameter();
            this.editIntAnnularSize = new Ixritra.GX.Controls.EditIntControl();
            this.editRealAccuracy = new Ixritra.GX.Controls.EditRealControl();
            this.editIntNumTaylorTerms = new Ixritra.GX.Controls.EditIntControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.labelTaylorAccuracy = new Ixritra.GX.Controls.LabelControl();
            this.labelAnnularSize = new Ixritra.GX.Controls.LabelControl();
            this.labelNumTaylorTerms = new Ixritra.GX.Controls.LabelControl();
            this.iniPARKERTC = new Ixritra.GX.Controls.INI(this.components);
            this.iniNGA_3MODEL = new Ixritra.GX.Controls.INI(this.components);
            this.iniNGA_E3GRID = new Ixritra.GX.Controls.INI(this.components);
            this.iniNGA_3CALCF = new Ixritra.GX.Controls.INI(this.components);
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // editIntAnnularSize
            //
            resources.ApplyResources(this.editIntAnnularSize, "editIntAnnularSize");
            this.editIntAnnularSize.DefaultValue = -2147483647;
            this.editIntAnnularSize.ErrorProviderBuddy = this.editIntAnnularSize;
            this.editIntAnnularSize.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.All;
            this.editIntAnnularSize.MaximumLength = 32767;
            this.editIntAnnularSize.MaximumValue = 7;
            this.editIntAnnularSize.MinimumValue = 2;
            this.editIntAnnularSize.Name = "editIntAnnularSize";
            // 
            // editRealAccuracy
            //
            resources.ApplyResources(this.editRealAccuracy, "editRealAccuracy");
            this.editRealAccuracy.ErrorProviderBuddy = this.editRealAccuracy;
            this.editRealAccuracy.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.All;
            this.editRealAccuracy.MaximumLength = 32767;
            this.editRealAccuracy.MinimumValue = 0;
            this.editRealAccuracy.Name = "editRealAccuracy";
            this.editRealAccuracy.Load += new System.EventHandler(this.editRealAccuracy_Load);
            // 
            // editIntNumTaylorTerms
            //
            resources.ApplyResources(this.editIntNumTaylorTerms, "editIntNumTaylorTerms");
            this.editIntNumTaylorTerms.DefaultValue = -2147483647;
            this.editIntNumTaylorTerms.ErrorProviderBuddy = this.editIntNumTaylorTerms;
            this.editIntNumTaylorTerms.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.All;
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
            // labelTaylorAccuracy
            //
            this.labelTaylorAccuracy.BuddyControl = this.editRealAccuracy;
            resources.ApplyResources(this.labelTaylorAccuracy, "labelTaylorAccuracy");
            this.labelTaylorAccuracy.Name = "labelTaylorAccuracy";
            // 
            // labelAnnularSize
            // 
            this.labelAnnularSize.BuddyControl = this.editIntAnnularSize;
            resources.ApplyResources(this.labelAnnularSize, "labelAnnularSize");
            this.labelAnnularSize.Name = "labelAnnularSize";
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
            intParameter1.BuddyControl = this.editIntAnnularSize;
            intParameter1.DefaultValue = 2;
            intParameter1.HelpDescription = "(none)";
            intParameter1.Name = "ANNULUS";
            this.iniPARKERTC.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intParameter1};
            realParameter1.BuddyControl = this.editRealAccuracy;
            realParameter1.DefaultValue = 0.0050000000000000001;
            realParameter1.HelpDescription = "(none)";
            realParameter1.Name = "ACCURACY";
            this.iniPARKERTC.RealParameters = new Ixritra.GX.Controls.RealParameter[] {
        realParameter1};
            this.iniPARKERTC.StringParameters = new Ixritra.GX.Controls.StringParameter[0];
            // 
            // iniNGA_3MODEL
            // 
            this.iniNGA_3MODEL.ContainerControl = this;
            this.iniNGA_3MODEL.GroupName = "NGA_3MODEL";
            this.iniNGA_3MODEL.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.iniNGA_3MODEL.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.iniNGA_3MODEL.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringParameter1.BuddyControl = null;
            stringParameter1.DefaultValue = "";
            stringParameter1.HelpDescription = "(none)";
            stringParameter1.Name = "NAME";
            this.iniNGA_3MODEL.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter1};
            // 
            // iniNGA_E3GRID
            //
            this.iniNGA_E3GRID.ContainerControl = this;
            this.iniNGA_E3GRID.GroupName = "NGA_E3GRID";
            this.iniNGA_E3GRID.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.iniNGA_E3GRID.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.iniNGA_E3GRID.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringParameter2.BuddyControl = null;
            stringParameter2.DefaultValue = ".\\gcalc.grd";
            stringParameter2.HelpDescription = "(none)";
            stringParameter2.Name = "GCALC";
            stringParameter3.BuddyControl = null;
            stringParameter3.DefaultValue = "";
            stringParameter3.HelpDescription = "(none)";
            stringParameter3.Name = "GERR";
            stringParameter4.BuddyControl = null;
            stringParameter4.DefaultValue = "";
            stringParameter4.HelpDescription = "(none)";
            stringParameter4.Name = "GOBS";
            stringParameter5.BuddyControl = null;
            stringParameter5.DefaultValue = "";
            stringParameter5.HelpDescription = "(none)";
            stringParameter5.Name = "GILFILTER";
            this.iniNGA_E3GRID.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter2,
        stringParameter3,
        stringParameter4,
        stringParameter5};
            // 
            // iniNGA_3CALCF
            //
            this.iniNGA_3CALCF.ContainerControl = this;
            this.iniNGA_3CALCF.GroupName = "NGA_3CALCF";
            this.iniNGA_3CALCF.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            intParameter2.BuddyControl = this.editIntNumTaylorTerms;
            intParameter2.DefaultValue = 5;
            intParameter2.HelpDescription = "(none)";
            intParameter2.Name = "NSUM";
            intParameter3.BuddyControl = null;
            intParameter3.DefaultValue = 0;
            intParameter3.HelpDescription = "(none)";
            intParameter3.Name = "KEEPGRIDS";
            this.iniNGA_3CALCF.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
        intParameter2,
        intParameter3};
            this.iniNGA_3CALCF.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            this.iniNGA_3CALCF.StringParameters = new Ixritra.GX.Controls.StringParameter[0];
            // 
            // GMS3DrapedCalcs
            //
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.labelNumTaylorTerms);
            this.Controls.Add(this.editIntNumTaylorTerms);
            this.Controls.Add(this.labelAnnularSize);
            this.Controls.Add(this.labelTaylorAccuracy);
            this.Controls.Add(this.editIntAnnularSize);
            this.Controls.Add(this.editRealAccuracy);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.gms3d_draped_forward_calcs";
            this.Name = "GMS3DrapedCalcs";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
