using System;
using System.Windows.Forms;

using GeoEngine;
using GeoEngine.Core.GXNet;
using GeoEngine.Core;
using Ixritra.GX.Controls;
using GmsAlgorithms.Managed;

namespace Ixritra.GravityAndMagneticsModeling
{
    [Ixritra.GX.Controls.Translation("core", "GX/GMSYS-3D")]        
    public partial class GmsExpFill : Ixritra.GravityAndMagneticsModeling.Core.GravMagBaseForm
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public GmsExpFill()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iGeo"></param>
        public GmsExpFill(int iGeo)
            : base(iGeo)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Translation runs while the form is grown so translated labels have room, before base
        /// setup and before the form shrinks back.
        /// </summary>
        protected override void InitializeForm()
        {
            // Grow the form during translation, so that we have lots of space to place
            // our controls
            StartGrowFormDuringTranslation();

            // Do the language translation
            TranslateControls();

            // Set up the base class before we initialize ourselves
            base.InitializeForm();

            EndGrowFormDuringTranslation();
        }
        public override bool bValidateDialog(
            ref string strINIError,
            bool bUseErrorProvider)
        {
            bool bSuccess = true;
            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
            {
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Entry point called from GX code. Shows the dialog when running
        /// interactively, otherwise loads the stored values, then validates them.
        /// </summary>       

        [CGXAttribute("")]
        public void Run()
        {
            // Starts as OK so a non-interactive run proceeds to Execute.
            DialogResult formResult = DialogResult.OK;
            try
            {
                // GX bootstrap calls this method.
                // setup forms dll             
                InitializeForm();

                // Non-interactive runs never show the form and take the stored values instead,
                // which Execute then validates.
                if (CSYS.iInteractive() != 0)
                    formResult = ShowDialog();
                else
                    iniGmsExpFill.RefreshControls(); // use values from INI file
            }
            catch (ApplicationException gx)
            {
                // An empty message is treated as the user cancelling; a non-empty one aborts the
                // run with that message.
                if (gx.Message.Length > 0)
                {
                    CSYS.Abort(gx.Message);
                    return;
                }
                else
                    formResult = DialogResult.Cancel; // user hit <esc>
            }
            catch (GXNetException)
            {
                // just pass to the external app. 
                throw;
            }
            catch (Exception e)
            {
                CSYS.Abort(CreateGXFailureMessage(e.Message));
                return;
            }

            if (formResult == DialogResult.OK)
                try
                {
                    Execute();
                }
                catch (Exception gx)
                {
                    if (gx.Message.Length > 0)
                        CSYS.Abort(gx.Message);
                }
        }
        private void Execute()
        {
            string errorMessage = string.Empty;
            // Without the error provider, problems come back in errorMessage and abort the script
            // rather than marking controls.
            if (!bValidateDialog(ref errorMessage, false))
                CSYS.Abort(errorMessage);
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!bValidateDialog())
                {
                    // Setting None keeps the dialog open, overriding the OK DialogResult the
                    // button carries, so the user can correct the entries.
                    DialogResult = DialogResult.None;
                    return;
                }

                // Values reach the stored defaults only after validation passes; scripted runs
                // read these back through RefreshControls.
                iniGmsExpFill.SyncDiskToMatchCurrentControls();
            }
            catch (System.Exception gx)
            {
                if (gx.Message.Length > 0)
                {
                    MessageBox.Show(gx.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                //clear any internal symbols loaded
                CSYS.iClearErrAP();
                // Any failure while saving also keeps the dialog open, so a Cancel-free OK never
                // reports success with unsaved values.
                DialogResult = DialogResult.None;
            }
        }

    }
}
