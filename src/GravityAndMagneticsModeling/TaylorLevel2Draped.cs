/*
 * Runs a Taylor-series continuation of a grid from a level onto a draped target surface. The
 * dialog gathers the input grid, target surface, output grid, number of Taylor terms and starting
 * elevation, and stores them in the TAYLORL2D parameter group. Run shows the dialog when
 * interactive, or loads the controls from stored parameters otherwise. After OK, Execute reads the
 * parameters back into fields. TestTaylorL2D then prepares the pagers, calls the native routine
 * and writes the output grid. Failures become ApplicationExceptions that Run turns into an abort.
 */
using Ixritra.Desktop.GXNet;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ixritra.GravityAndMagneticsModeling.Core;
using Ixritra.GravityAndMagneticsModeling.Utility;

namespace Ixritra.GravityAndMagneticsModeling
{
    [Translation("core", "GX/GMSYS-3D")]
    public class TaylorLevel2Draped : GravMagBaseForm
    {
        /// <summary>
        /// Starting elevation read in Execute and subtracted from every target-surface value before
        /// the native call.
        /// </summary>
        double dInitialElevation;
        private IContainer components;
        private PanelControl m_panelButtons;
        private ButtonControl m_btnOK;
        private ButtonControl m_btnCancel;
        private FileEditControl fileEditControlInput;
        private FileEditControl fileEditControlTargetSurface;
        private FileEditControl fileEditControlOutput;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private EditIntControl editIntControlTaylorTerms;
        private LabelControl labelControl4;
        private EditRealControl editRealControlStartingElevation;
        private LabelControl labelControl5;
        private INI iniTaylorLevel2Draped;
        private ButtonControl ExpFill;

        #region Imported GX Functions
        /// <summary>
        /// The native routine receives the logging WA and the pager handles by reference;
        /// TestTaylorL2D treats any nonzero return as failure.
        /// </summary>
        [DllImport("nga_gms3d.dll", EntryPoint = "?TaylorLevel2Draped@@YAJPAXPAJ11JPAN2@Z")]
        public static extern int TaylorL2D(IntPtr pGeo, ref int LogWA, ref int ObsPG, ref int PGc, int k, ref double rDx, ref double rDy);
        [DllImport("nga_gms3d.dll", EntryPoint = "?TaylorLevel2Draped_Version0@@YAJPAXPAJ11JJJPAN2@Z")]
        public static extern int TaylorL2D(IntPtr pGeo, ref int LogWA, ref int ObsPG, ref int PGc, int k, long iNX, long iNY, ref double rDx, ref double rDy);
        #endregion

        /// <summary>
        /// These three names and the term count are filled only by Execute from the TAYLORL2D
        /// group, so they are empty or default until it runs.
        /// </summary>
        string inputFileName = "";
        string targetFileName = "";
        string outputFileName = "";
        int iTaylorTerms = 3;   //Max # of Taylor terms; default = 3

        public TaylorLevel2Draped()
            : base()
        {
            InitializeComponent();
        }

        public TaylorLevel2Draped(int iGeo)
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
        /// Controls are translated inside the grow bracket, before base initialization.
        /// </summary>
        protected override void InitializeForm()
        {
            StartGrowFormDuringTranslation();
            TranslateControls();
            base.InitializeForm();
            EndGrowFormDuringTranslation();
        }

        /// <summary>
        /// Adds no checks of its own, so the result is exactly the base class validation result.
        /// </summary>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            bool bValid = true;
            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider)) { bValid = false; }
            return bValid;
        }

        [CGXAttribute("")]
        public void Run()
        {
            // Starts as OK so that the non-interactive path goes on to Execute.
            DialogResult Result = DialogResult.OK;

            // run interactive
            try
            {
                InitializeForm();

                if (CSYS.iInteractive() != 0) //Interactive
                {
                    Result = ShowDialog();
                }
                else
                {
                    // With no dialog shown, the controls take their values from the stored
                    // parameter group instead.
                    iniTaylorLevel2Draped.RefreshControls();
                }
            }
            // we expect this exception when the user cancels
            catch (ApplicationException e)
            {
                // An ApplicationException with an empty message is treated as a cancel, so Execute
                // is skipped; any other message aborts with that text.
                if (e.Message.Length > 0)
                {
                    CSYS.Abort(e.Message);
                }
                else
                {
                    Result = DialogResult.Cancel;
                }
            }
            catch (Exception e)
            {
                CSYS.Abort(CreateGXFailureMessage(e.Message));
            }

            if (Result == DialogResult.OK)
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
            }
        }


        private void Execute()
        {
            string strINIError = string.Empty;
            // Validates with no error provider because in a script run the dialog may never have
            // been shown.
            if (!bValidateDialog(ref strINIError, false)) { CSYS.Abort(strINIError); }

            // Reads from the same group that the OK button synced to disk, so dialog and script
            // runs use one source of values.
            CSYS.GtString(_n("TAYLORL2D"), _n("INPUT_STRING"), ref inputFileName);
            CSYS.GtString(_n("TAYLORL2D"), _n("TARGET_STRING"), ref targetFileName);
            CSYS.GtString(_n("TAYLORL2D"), _n("OUTPUT_STRING"), ref outputFileName);
            iTaylorTerms = CSYS.iGetInt(_n("TAYLORL2D"), _n("TERMS_INT"));
            dInitialElevation = CSYS.rGetReal(_n("TAYLORL2D"), _n("ELEVATION_REAL"));

            try
            {
                TestTaylorL2D();
            }
            catch (Exception eX)
            {
                // Failures are passed on, so Run aborts the GX with the reason.
                throw new ApplicationException(String.Format(_n("Failed in TestTaylorL2D(): {0}"), eX.Message), eX);
            }
        }

        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            //Prevent the dialog from closing if there are invalid inputs
            try
            {
                // The OK button's DialogResult is OK by design, so setting None here keeps the
                // dialog open for correction.
                if (!bValidateDialog())
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
                iniTaylorLevel2Draped.SyncDiskToMatchCurrentControls();
            }
            catch (Exception eX)
            {
                if (eX.Message.Length > 0)
                {
                    MessageBox.Show(eX.Message,
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

                // Clears pending errors before the dialog stays open, so a later attempt starts
                // clean.
                CSYS.iClearErrAP();
                this.DialogResult = DialogResult.None;
                return;
            }
        }

        int TestTaylorL2D()
        {
            int iTaylorTerms = this.iTaylorTerms;
            int iReturnValue;
            GridExpandAndFill expandAndFill = new GridExpandAndFill();

            expandAndFill.ShowInMessageBox(_n("From: TaylorLevel2Draped. before load "));
            // Expand-and-fill settings come from the TaylorL2D_EXPFILL group, which the ExpFill
            // button handler writes.
            expandAndFill.LoadFromParameterGroup(_n("TaylorL2D_EXPFILL"));
            expandAndFill.ShowInMessageBox(_n("From: TaylorLevel2Draped2. after"));

            CPG Pg = GridIO.PagerFromGridfile(inputFileName);
            CPG PgT = GridIO.PagerFromGridfile(targetFileName);
            GSGridInfo gridInfo = new GSGridInfo(inputFileName);
            // Makes target heights relative to the starting elevation, e.g. a target value of 150
            // with an elevation of 100 becomes 50.
            CPGU.AddScalar(PgT, -1 * dInitialElevation);

            // Order matters: the pager is expanded, the grid info origin is moved to match the new
            // extent, the padding is filled, then the pager is transformed in place.
            CPG pgN = expandAndFill.ExpandPager(Pg);
            Ixritra.GravityAndMagneticsModeling.Utility.GSGridInfo gridInfoN = gridInfo.CopyAndMoveOrigin(ref pgN);
            expandAndFill.FillPager(pgN);
            Ixritra.GravityAndMagneticsModeling.Utility.GridFFT.ForwardPager(ref pgN);

            int Target = PgT.Handle;
            int TaylorGrid = pgN.Handle;
            CWA logWA = CWA.Create(_n("TaylorLevel2Draped.log"), 0);
            int hlogWA = logWA.Handle;
            pgN.iNCols();
            pgN.iNRows();

            double cellSizeX = 0, cellSizeY = 0;
            // Cell sizes come from the input grid file and are passed to the native call by
            // reference.
            Ixritra.GravityAndMagneticsModeling.Utility.GridIO.CellSizeFromGridfile(inputFileName, ref cellSizeX, ref cellSizeY);

            try
            {
                iReturnValue = TaylorL2D(CGXNETCore.GetGeoGXHandle(), ref hlogWA, ref Target, ref TaylorGrid, iTaylorTerms, ref cellSizeX, ref cellSizeY);
                // A failed native run leaves the grid untreated, so no output is written.
                if (iReturnValue != 0)
                {
                    throw new ApplicationException(_("The Taylor continuation failed, see TaylorLevel2Draped.log."));
                }

                Ixritra.GravityAndMagneticsModeling.Utility.GridIO.PagerToGridfile(pgN, targetFileName, outputFileName);
            }
            finally
            {
                // Runs whether the native call succeeds or throws, so every pager, WA and grid
                // info is disposed and the info line is set in both cases.
                logWA.Dispose();
                PgT.Dispose();
                Pg.Dispose();
                pgN.Dispose();
                gridInfo.Dispose();

                gridInfoN.Dispose();
                CSYS.SetInfoLine(_n("TaylorLevel2Draped is done"));
            }

            // Only reached when the native call returned zero, since any other value throws above.
            return iReturnValue;
        }

        private void m_btnExpFill_Click(object sender, EventArgs e)
        {
            // Runs the expand-and-fill dialog, then copies its default group into
            // TaylorL2D_EXPFILL, which is where TestTaylorL2D loads from.
            CSYS.iRunGX(_n("gmsgxnet.dll(Ixritra.GravityAndMagneticsModeling.GmsExpFill;Run)"));
            GridExpandAndFill expandAndFill = new GridExpandAndFill();

            expandAndFill.LoadFromDefaultParameterGroup();
            expandAndFill.DumpToParameterGroup(_n("TaylorL2D_EXPFILL"));
        }

        /// <summary>
        /// Binds each control to a TAYLORL2D parameter: TERMS_INT defaults to 3 and is limited to 1
        /// through 13 inclusive, ELEVATION_REAL defaults to 0, and the three file names default to
        /// empty.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaylorLevel2Draped));
            IntParameter intParameter1 = new IntParameter();
            RealParameter realParameter1 = new RealParameter();
            StringParameter stringParameter1 = new StringParameter();
            StringParameter stringParameter2 = new StringParameter();
            StringParameter stringParameter3 = new StringParameter();
            this.editIntControlTaylorTerms = new EditIntControl();
            this.editRealControlStartingElevation = new EditRealControl();
            this.fileEditControlInput = new FileEditControl();
            this.fileEditControlTargetSurface = new FileEditControl();
            this.fileEditControlOutput = new FileEditControl();
            this.m_panelButtons = new PanelControl();
            this.ExpFill = new ButtonControl();
            this.m_btnOK = new ButtonControl();
            this.m_btnCancel = new ButtonControl();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.labelControl5 = new LabelControl();
            this.iniTaylorLevel2Draped = new INI(this.components);
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // editIntControlTaylorTerms
            // 
            resources.ApplyResources(this.editIntControlTaylorTerms, "editIntControlTaylorTerms");
            this.editIntControlTaylorTerms.DefaultValue = -2147483647;
            this.editIntControlTaylorTerms.ErrorProviderBuddy = this.editIntControlTaylorTerms;
            this.editIntControlTaylorTerms.GrowthAnchorFamilyBehaviour = GrowParentAnchorFamilyBehaviour.Always;
            this.editIntControlTaylorTerms.MaximumLength = 32767;
            this.editIntControlTaylorTerms.MaximumValue = 13;
            this.editIntControlTaylorTerms.MaximumValueInclusive = true;
            this.editIntControlTaylorTerms.MinimumValue = 1;
            this.editIntControlTaylorTerms.MinimumValueInclusive = true;
            this.editIntControlTaylorTerms.Name = "editIntControlTaylorTerms";
            // 
            // editRealControlStartingElevation
            // 
            resources.ApplyResources(this.editRealControlStartingElevation, "editRealControlStartingElevation");
            this.editRealControlStartingElevation.ButtonImage = null;
            this.editRealControlStartingElevation.DefaultValue = -1E+32;
            this.editRealControlStartingElevation.ErrorProviderBuddy = this.editRealControlStartingElevation;
            this.editRealControlStartingElevation.GrowthAnchorFamilyBehaviour = GrowParentAnchorFamilyBehaviour.Always;
            this.editRealControlStartingElevation.MaximumLength = 32767;
            this.editRealControlStartingElevation.MaximumValue = -1E+32;
            this.editRealControlStartingElevation.MinimumValue = -1E+32;
            this.editRealControlStartingElevation.Name = "editRealControlStartingElevation";
            this.editRealControlStartingElevation.Units = "";
            // 
            // fileEditControlInput
            // 
            resources.ApplyResources(this.fileEditControlInput, "fileEditControlInput");
            this.fileEditControlInput.ErrorProviderBuddy = this.fileEditControlInput;
            this.fileEditControlInput.FileMustExist = FileMustExistEnum.Yes;
            this.fileEditControlInput.Filters = new FileFilters[] { FileFilters.Grid };
            this.fileEditControlInput.GrowthAnchorFamilyBehaviour = GrowParentAnchorFamilyBehaviour.Always;
            this.fileEditControlInput.Name = "fileEditControlInput";
            // 
            // fileEditControlTargetSurface
            // 
            resources.ApplyResources(this.fileEditControlTargetSurface, "fileEditControlTargetSurface");
            this.fileEditControlTargetSurface.ErrorProviderBuddy = this.fileEditControlTargetSurface;
            this.fileEditControlTargetSurface.FileMustExist = FileMustExistEnum.Yes;
            this.fileEditControlTargetSurface.Filters = new FileFilters[] { FileFilters.Grid };
            this.fileEditControlTargetSurface.GrowthAnchorFamilyBehaviour = GrowParentAnchorFamilyBehaviour.Always;
            this.fileEditControlTargetSurface.Name = "fileEditControlTargetSurface";
            // 
            // fileEditControlOutput
            // 
            resources.ApplyResources(this.fileEditControlOutput, "fileEditControlOutput");
            this.fileEditControlOutput.ErrorProviderBuddy = this.fileEditControlOutput;
            this.fileEditControlOutput.FileMustBeWriteable = FileMustBeWriteableEnum.Yes;
            this.fileEditControlOutput.FileMustExist = FileMustExistEnum.No;
            this.fileEditControlOutput.Filters = new FileFilters[] { FileFilters.Grid };
            this.fileEditControlOutput.GrowthAnchorFamilyBehaviour = GrowParentAnchorFamilyBehaviour.Always;
            this.fileEditControlOutput.Name = "fileEditControlOutput";
            // 
            // m_panelButtons
            // 
            resources.ApplyResources(this.m_panelButtons, "m_panelButtons");
            this.m_panelButtons.Controls.Add(this.ExpFill);
            this.m_panelButtons.Controls.Add(this.m_btnOK);
            this.m_panelButtons.Controls.Add(this.m_btnCancel);
            this.m_panelButtons.Name = "m_panelButtons";
            // 
            // ExpFill
            // 
            this.ExpFill.AutoEllipsis = true;
            this.ExpFill.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ExpFill, "ExpFill");
            this.ExpFill.MaximumSize = new System.Drawing.Size(10000, 23);
            this.ExpFill.MinimumSize = new System.Drawing.Size(20, 23);
            this.ExpFill.Name = "ExpFill";
            this.ExpFill.RealMaximumSize = new System.Drawing.Size(10000, 23);
            this.ExpFill.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.ExpFill.UseVisualStyleBackColor = true;
            this.ExpFill.Click += new System.EventHandler(this.m_btnExpFill_Click);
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
            // labelControl1
            // 
            this.labelControl1.BuddyControl = this.fileEditControlInput;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            this.labelControl2.BuddyControl = this.fileEditControlTargetSurface;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl3
            // 
            this.labelControl3.BuddyControl = this.fileEditControlOutput;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            this.labelControl4.BuddyControl = this.editIntControlTaylorTerms;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl5
            // 
            this.labelControl5.BuddyControl = this.editRealControlStartingElevation;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // iniTaylorLevel2Draped
            // 
            this.iniTaylorLevel2Draped.ContainerControl = this;
            this.iniTaylorLevel2Draped.GroupName = "TAYLORL2D";
            this.iniTaylorLevel2Draped.GSColorParameters = new GSColorParameter[0];
            intParameter1.BuddyControl = this.editIntControlTaylorTerms;
            intParameter1.DefaultValue = 3;
            intParameter1.HelpDescription = "(none)";
            intParameter1.Name = "TERMS_INT";
            this.iniTaylorLevel2Draped.IntParameters = new IntParameter[] { intParameter1 };
            realParameter1.BuddyControl = this.editRealControlStartingElevation;
            realParameter1.DefaultValue = 0D;
            realParameter1.HelpDescription = "(none)";
            realParameter1.Name = "ELEVATION_REAL";
            this.iniTaylorLevel2Draped.RealParameters = new RealParameter[] { realParameter1 };
            stringParameter1.BuddyControl = this.fileEditControlInput;
            stringParameter1.DefaultValue = "";
            stringParameter1.HelpDescription = "(none)";
            stringParameter1.Name = "INPUT_STRING";
            stringParameter2.BuddyControl = this.fileEditControlTargetSurface;
            stringParameter2.DefaultValue = "";
            stringParameter2.HelpDescription = "(none)";
            stringParameter2.Name = "TARGET_STRING";
            stringParameter3.BuddyControl = this.fileEditControlOutput;
            stringParameter3.DefaultValue = "";
            stringParameter3.HelpDescription = "(none)";
            stringParameter3.Name = "OUTPUT_STRING";
            this.iniTaylorLevel2Draped.StringParameters = new StringParameter[] { stringParameter1, stringParameter2, stringParameter3 };
            // 
            // TaylorLevel2Draped
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.editRealControlStartingElevation);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.editIntControlTaylorTerms);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.fileEditControlOutput);
            this.Controls.Add(this.fileEditControlTargetSurface);
            this.Controls.Add(this.fileEditControlInput);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.taylor_l2d_upward_continuation";
            this.Name = "TaylorLevel2Draped";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
