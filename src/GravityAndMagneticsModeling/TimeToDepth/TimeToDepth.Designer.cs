using Ixritra.GX.Controls;

namespace Ixritra.GravityAndMagneticsModeling.TimeToDepth
{
    partial class TimeToDepth
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeToDepth));
            Ixritra.GX.Controls.StringParameter stringParameter1 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter2 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter3 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter4 = new Ixritra.GX.Controls.StringParameter();
            this.NewDepthModelFileName = new Ixritra.GX.Controls.FileEditControl();
            this.labelForNewModelName = new Ixritra.GX.Controls.LabelControl();
            this.DepthGridPrefix = new Ixritra.GX.Controls.EditStringControl();
            this.labelForDepthGridPrefix = new Ixritra.GX.Controls.LabelControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.iniT2D = new Ixritra.GX.Controls.INI(this.components);
            this.ini = new Ixritra.GX.Controls.INI(this.components);
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // NewDepthModelFileName
            // 
            resources.ApplyResources(this.NewDepthModelFileName, "NewDepthModelFileName");
            this.NewDepthModelFileName.ErrorProviderBuddy = this.labelForNewModelName;
            this.NewDepthModelFileName.FileMustBeWriteable = Ixritra.GX.Controls.FileMustBeWriteableEnum.Yes;
            this.NewDepthModelFileName.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.No;
            this.NewDepthModelFileName.FileOpenSave = Ixritra.GX.Controls.FileOpenSaveEnum.Save;
            this.NewDepthModelFileName.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[] {
        ((Ixritra.GX.Controls.Helpers.FileFilters)(Ixritra.GX.Controls.Helpers.FileFilters.BinaryData))};
            this.NewDepthModelFileName.GrowthAnchorFamilyBehaviour = global::Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Anchored;
            this.NewDepthModelFileName.MultipleFiles = true;
            this.NewDepthModelFileName.Name = "NewDepthModelFileName";
            // 
            // labelForNewModelName
            // 
            this.labelForNewModelName.BuddyControl = this.NewDepthModelFileName;
            resources.ApplyResources(this.labelForNewModelName, "labelForNewModelName");
            this.labelForNewModelName.Name = "labelForNewModelName";
            // 
            // DepthGridPrefix
            // 
            resources.ApplyResources(this.DepthGridPrefix, "DepthGridPrefix");
            this.DepthGridPrefix.DefaultValue = "Value";
            this.DepthGridPrefix.ErrorProviderBuddy = this.labelForDepthGridPrefix;
            this.DepthGridPrefix.GrowthAnchorFamilyBehaviour = global::Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.Anchored;
            this.DepthGridPrefix.Name = "DepthGridPrefix";
            this.DepthGridPrefix.UsePasswordChars = false;
            // 
            // labelForDepthGridPrefix
            // 
            this.labelForDepthGridPrefix.BuddyControl = this.DepthGridPrefix;
            resources.ApplyResources(this.labelForDepthGridPrefix, "labelForDepthGridPrefix");
            this.labelForDepthGridPrefix.Name = "labelForDepthGridPrefix";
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
            // iniT2D
            // 
            this.iniT2D.ContainerControl = this;
            this.iniT2D.GroupName = "IXRITRA_GMS3D_TIME_TO_DEPTH";
            this.iniT2D.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.iniT2D.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.iniT2D.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringParameter1.BuddyControl = this.NewDepthModelFileName;
            stringParameter1.DefaultValue = "";
            stringParameter1.HelpDescription = "Model Name";
            stringParameter1.Name = "DEPTH_MODEL_NAME_STRING";
            stringParameter2.BuddyControl = this.DepthGridPrefix;
            stringParameter2.DefaultValue = "";
            stringParameter2.HelpDescription = "Depth Grid Prefix";
            stringParameter2.Name = "DEPTH_GRID_PREFIX_STRING";
            this.iniT2D.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter1,
        stringParameter2};
            // 
            // ini
            // 
            this.ini.ContainerControl = this;
            this.ini.GroupName = "IXRITRA_GMS3D_TIME_TO_DEPTH";
            this.ini.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.ini.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.ini.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringParameter3.BuddyControl = this.NewDepthModelFileName;
            stringParameter3.DefaultValue = "";
            stringParameter3.HelpDescription = "(none)";
            stringParameter3.Name = "DEPTH_MODEL_NAME_STRING";
            stringParameter4.BuddyControl = this.DepthGridPrefix;
            stringParameter4.DefaultValue = "Value";
            stringParameter4.HelpDescription = "(none)";
            stringParameter4.Name = "DEPTH_GRID_PREFIX_STRING";
            this.ini.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter3,
        stringParameter4};
            // 
            // TimeToDepth
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.DepthGridPrefix);
            this.Controls.Add(this.labelForDepthGridPrefix);
            this.Controls.Add(this.NewDepthModelFileName);
            this.Controls.Add(this.labelForNewModelName);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.3d_model_time2depth";
            this.Name = "TimeToDepth";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Ixritra.GX.Controls.PanelControl m_panelButtons;
        private Ixritra.GX.Controls.ButtonControl m_btnOK;
        private Ixritra.GX.Controls.ButtonControl m_btnCancel;




        private Ixritra.GX.Controls.LabelControl labelForNewModelName;
        private Ixritra.GX.Controls.FileEditControl NewDepthModelFileName;
        private Ixritra.GX.Controls.LabelControl labelForDepthGridPrefix;
        private Ixritra.GX.Controls.EditStringControl DepthGridPrefix;
        private INI iniT2D;
        private INI ini;











    }
}
