using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;
using Ixritra.GravityAndMagneticsModeling.Model;

namespace Ixritra.GravityAndMagneticsModeling
{
  /// <summary>
  /// An extended Ixritra Form
  /// </summary>
  [TranslationAttribute("core", "GX/GMSYS-3D")]
  public class ModelG3D_UI : Ixritra.GX.Controls.BaseForm
  {
    private System.ComponentModel.IContainer components;

    private PanelControl m_panelButtons;
    private ButtonControl m_btnOK;
    private ButtonControl m_btnCancel;
    private FileEditControl NewModelName_fileEditControl1;
    private INI ModelG3Dini1;
    private LabelControl NewModelName_labelControl1;


    #region protected methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Required modifications for proper translation of forms:
    /// 1) This function must be in your form
    /// 2) This function must be first in the constructor
    /// 3) Call TranslateControls to translate the sender or it's child controls
    /// </summary>
    protected override void InitializeForm()
    {
      // Start to fix-up issues from the UI translator
      StartGrowFormDuringTranslation();
      TranslateControls();
        
      // Call the base class        
      base.InitializeForm();

      // End fix-up issues from the UI translator
      // Let the grow parent functions DO THEIR THING!
      // Depending on the circumstance, GrowParentControl.EndCorrectSize
      // may work or GrowParentControl.EndCorrectLocation may work, 
      // so call both.
      EndGrowFormDuringTranslation();
    }


    /// <summary>
    /// Overriding the form validation to do any validations not already done by derived controls.
    /// Use derivation only if the default INI file cannot be extended (ie. unusual parameter types).
    /// </summary>
    /// <returns>True if validated</returns>
    public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
    {
      bool bSuccess = true;

      // Only the base validation applies, so the result is the base result.
      if (!(base.bValidateDialog(ref strINIError, bUseErrorProvider)))
      {
        bSuccess = false;
      }

      return bSuccess;
    }
    #endregion
     
    /// <summary>
    /// This is the main entry point when run from GX manager
    /// DO NOT call Dispose in this function.
    /// </summary>
    [CGXAttribute("")]
    public void Run()
    {
      // Starts as OK so that a non-interactive run, which never shows the dialog, still reaches
      // Execute.
      DialogResult dlgResult = DialogResult.OK;

      // Wrap everything in a try/catch
      try   // WVO
      {
        // Translation and the form's layout adjustments must happen before the dialog is shown or
        // the controls are refreshed.
        InitializeForm();

        // Outside interactive mode no dialog is shown and dlgResult stays OK, so Execute runs on
        // the name restored from the INI file or on the default.
        if (1 == CSYS.iInteractive())
        {
          // Call the dialog like this:
          dlgResult = this.ShowDialog();
        }
        else
        {
          // initializes the INI controls to the values saved in
          // the iniFile (but never saved to workspace).  If not found, then
          // initializes to defaults.
          ModelG3Dini1.RefreshControls();
        }
      }
      catch (System.ApplicationException appException)
      {
        // An ApplicationException with an empty message is taken as a quiet cancel, and Execute is
        // skipped.
        if (appException.Message.Length > 0)       
          CSYS.Abort(appException.Message);
        else       
          dlgResult = DialogResult.Cancel;        
      }
      catch (Exception ex)
      {
        CSYS.Abort(CreateGXFailureMessage(ex.Message));        
      }

      // did they press OK?
      if (dlgResult == DialogResult.OK)
      {
        // Execution section - this part can throw expections
        try
        {
          Execute();
        }
        catch (Exception ex)
        {         
          // Exceptions with an empty message end the run without an abort message.
          if (ex.Message.Length > 0)         
            CSYS.Abort(ex.Message);          
        }
      }

    }


    private void Execute()
    {
      // Final overall validation, and write INI out to a string that we do something with if error...
      string strINIError = string.Empty;
      // Validation is repeated here because in non-interactive mode the OK handler never runs.
      if (!this.bValidateDialog(ref strINIError, false))      
        CSYS.Abort(strINIError);
      string modelName = "";
      // The group and parameter names here must match ModelG3Dini1.GroupName and the NAME string
      // parameter set in InitializeComponent, or the chosen file name is not found.
      CSYS.GtString(TranslateForm._n("G3DSAVE"), TranslateForm._n("NAME"), ref modelName);
      Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.SaveAs(modelName);
    }

    private void m_btnOK_Click(object sender, EventArgs e)
    {
      try
      {
        if (!bValidateDialog())
        {
          // Setting DialogResult to None keeps the dialog open so the user can correct the invalid
          // entry.
          DialogResult = DialogResult.None;
          return;
        }

        // Persists the chosen name under G3DSAVE/NAME, where Execute reads it back after the
        // dialog closes.
        ModelG3Dini1.SyncDiskToMatchCurrentControls();
      }
      catch (System.Exception ex)
      {
        if (ex.Message.Length > 0)
        {
          MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        CSYS.iClearErrAP();   // Forget about the OK
        // The dialog stays open after a failed save of the settings, so OK is never reported for
        // it.
        DialogResult = DialogResult.None;
      }
    }
    /// <summary>
    /// Saves an existing .gsf model (and related .gmm, etc files) overwriting without asking the existing file.  
    /// Backup file is created.
    /// </summary>
    [CGXAttribute("")]
    public void SaveAndBackup()
    {
      ModelG3D.SaveAndBackup();
    }

    /// <summary>
    /// Saves an existing .gsf model (and related .gmm, etc files) overwriting without asking the existing file.  
    /// No backup file is created.
    /// </summary>
    [CGXAttribute("")]
    public void Save()
    {
      ModelG3D.Save();
    }

    /// <summary>
    /// Discards changes that have been mande to the model.
    /// No backup file is created.
    /// </summary>
    [CGXAttribute("")]
    public void Discard()
    {
      ModelG3D.Discard();
    }
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelG3D_UI));
            Ixritra.GX.Controls.StringParameter stringParameter1 = new Ixritra.GX.Controls.StringParameter();
            this.NewModelName_fileEditControl1 = new Ixritra.GX.Controls.FileEditControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.ModelG3Dini1 = new Ixritra.GX.Controls.INI(this.components);
            this.NewModelName_labelControl1 = new Ixritra.GX.Controls.LabelControl();
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // NewModelName_fileEditControl1
            // 
            this.NewModelName_fileEditControl1.ErrorProviderBuddy = this.NewModelName_fileEditControl1;
            this.NewModelName_fileEditControl1.FileMustBeWriteable = Ixritra.GX.Controls.FileMustBeWriteableEnum.True;
            this.NewModelName_fileEditControl1.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.False;
            this.NewModelName_fileEditControl1.FileOpenSave = Ixritra.GX.Controls.FileOpenSaveEnum.True;
            this.NewModelName_fileEditControl1.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[1];
            this.NewModelName_fileEditControl1.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Left;
            resources.ApplyResources(this.NewModelName_fileEditControl1, "NewModelName_fileEditControl1");
            this.NewModelName_fileEditControl1.Name = "NewModelName_fileEditControl1";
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
            this.m_btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.MinimumSize = new System.Drawing.Size(20, 23);
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.MinimumSize = new System.Drawing.Size(20, 23);
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // ModelG3Dini1
            // 
            this.ModelG3Dini1.ContainerControl = this;
            this.ModelG3Dini1.GroupName = "G3DSAVE";
            this.ModelG3Dini1.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.ModelG3Dini1.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.ModelG3Dini1.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringParameter1.BuddyControl = this.NewModelName_fileEditControl1;
            stringParameter1.DefaultValue = "";
            stringParameter1.HelpDescription = "(none)";
            stringParameter1.Name = "NAME";
            this.ModelG3Dini1.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter1};
            // 
            // NewModelName_labelControl1
            // 
            resources.ApplyResources(this.NewModelName_labelControl1, "NewModelName_labelControl1");
            this.NewModelName_labelControl1.BuddyControl = this.NewModelName_fileEditControl1;
            this.NewModelName_labelControl1.Name = "NewModelName_labelControl1";
            // 
            // ModelG3D_UI
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.NewModelName_labelControl1);
            this.Controls.Add(this.NewModelName_fileEditControl1);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.gms3d_save_model";
            this.Name = "ModelG3D_UI";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion

    #region public methods

    /// <summary>
    /// Constructor - allows you to set your own form icon, and set high dpi
    /// have to do this BEFORE InitializeComponent because values are cached in constructor
    /// </summary>
    public ModelG3D_UI()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Constructor - allows you to set your own form icon, and set high dpi
    /// have to do this BEFORE InitializeComponent because values are cached in constructor
    /// </summary>
    /// <param name="iGeo">Set iGeo if needed (only use if told by Ixritra, ie // WVO support), use 0 for no parameter</param>
    public ModelG3D_UI(int iGeo) : base(iGeo) // WVO Support
    {
      InitializeComponent();
    }

    #endregion
  }

}
