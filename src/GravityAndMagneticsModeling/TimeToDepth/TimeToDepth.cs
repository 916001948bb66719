/*
 * Collects a depth-model file name and a depth-grid prefix, then converts the time model into a
 * depth model. Run initializes the form, shows it only when the session is interactive, and calls
 * Execute only when the result is OK. The OK button handler validates the input and writes the
 * control values to disk through iniT2D. Execute validates again and passes the two values to
 * TimeToDepthModelConverter. Failures end the run through CSYS.Abort.
 */
using System;
using System.Windows.Forms;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GravityAndMagneticsModeling;
using GeoEngine.Core.GXNet;

namespace Ixritra.GravityAndMagneticsModeling.TimeToDepth
{
    [Translation("core", "GX/GMSYS-3D")]
    public partial class TimeToDepth : BaseForm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TimeToDepth()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iGeo"></param>
        public TimeToDepth(int iGeo)
            : base(iGeo)
        {
            InitializeComponent();
        }




        /// <summary>
        /// Initializes the form before it is shown. Called from 'Run' before 'Configure'
        /// </summary>

        #region InitializeForm

        protected override void InitializeForm()
        {
            StartGrowFormDuringTranslation();

            this.TranslateControls();


            base.InitializeForm();
            EndGrowFormDuringTranslation();
        }

        #endregion




        #region Validation methods

        /// <summary>
        /// Adds no checks of its own: the result and any message in strINIError come entirely from
        /// the base validation.
        /// </summary>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            bool bValid = true;

            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
                bValid = false;

            return bValid;
        }

        #endregion




        /// <summary>
        /// Main entry point from Run - Shows dialog box and updates INI file.
        /// </summary>
        [CGXAttribute("")]
        public void Run()
        {
            // Starts as OK so that a non-interactive run, which never shows the dialog, still
            // falls through to Execute.
            DialogResult result = DialogResult.OK;

            try
            {
                InitializeForm();

                if (CSYS.iInteractive() != 0)
                    result = this.ShowDialog();

            }
            catch (ApplicationException e)
            {

                // An ApplicationException with an empty message counts as a quiet cancel, while
                // one with a message aborts the run.
                if (e.Message.Length > 0)
                    CSYS.Abort(e.Message);
                else
                    result = DialogResult.Cancel;
            }
            catch (System.Exception e)
            {
                CSYS.Abort(CreateGXFailureMessage(e.Message));
            }


            //  if appropriate just do it
            if (result == DialogResult.OK)
            {
                try
                {
                    Execute();
                }
                catch (System.Exception e)
                {
                    // An exception with an empty message is swallowed, so the run ends without an
                    // abort.
                    if (e.Message.Length > 0)
                        CSYS.Abort(e.Message);
                }
            }
        }

        /// <summary>
        /// Converts the time model into a depth model.
        /// </summary>
        private void Execute()
        {
            string strError = string.Empty;
            // Validates again because a non-interactive run never passes through the OK handler;
            // false turns off the error provider.
            if (!bValidateDialog(ref strError, false))
                CSYS.Abort(strError);

            TimeToDepthModelConverter converter = new TimeToDepthModelConverter();
            converter.DepthGridPrefixes = this.DepthGridPrefix.CurrentValue();
            converter.DepthModelName = this.NewDepthModelFileName.CurrentValue();
            // A failed conversion is traced by the converter; the run aborts so it is not taken
            // for a success.
            if (!converter.CreateDepthModel())
                CSYS.Abort(_("The time model could not be converted to a depth model."));
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!bValidateDialog())
                {
                    // The OK button's DialogResult would otherwise close the modal dialog, so None
                    // keeps it open for correction.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // Only iniT2D is written here, before the dialog closes; ini is never synced in
                // this handler.
                this.iniT2D.SyncDiskToMatchCurrentControls();
            }
            catch (System.Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After the message, the error state is cleared and the dialog stays open.
                CSYS.iClearErrAP();
                DialogResult = DialogResult.None;
            }
        }


    }

}
