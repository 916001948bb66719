namespace Ixritra.GravityAndMagneticsModeling
{
    partial class GmsExpFill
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GmsExpFill));
            Ixritra.GX.Controls.IntParameter rollOffMethodParameter = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter rollDistParameter = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter mXFParameter = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter mXPParameter = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter edgeWidthParameter = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter nPASSParameter = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.IntParameter annulusParameter = new Ixritra.GX.Controls.IntParameter();
            Ixritra.GX.Controls.RealParameter expansion_PCTParameter = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter accuracyParameter = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter rollBaseParameter = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter aMPLMTParameter = new Ixritra.GX.Controls.RealParameter();
            Ixritra.GX.Controls.RealParameter eDGELMTParameter = new Ixritra.GX.Controls.RealParameter();
            this.RollOffMethod = new Ixritra.GX.Controls.EditIntControl();
            this.RollDist = new Ixritra.GX.Controls.EditIntControl();
            this.Mxf = new Ixritra.GX.Controls.EditIntControl();
            this.Mxp = new Ixritra.GX.Controls.EditIntControl();
            this.EdgeWidth = new Ixritra.GX.Controls.EditIntControl();
            this.NPass = new Ixritra.GX.Controls.EditIntControl();
            this.ExpansionPercentage = new Ixritra.GX.Controls.EditRealControl();
            this.RollBase = new Ixritra.GX.Controls.EditRealControl();
            this.AmpLmt = new Ixritra.GX.Controls.EditRealControl();
            this.EdgeLmt = new Ixritra.GX.Controls.EditRealControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.iniGmsExpFill = new Ixritra.GX.Controls.INI(this.components);
            this.PercentExpansionLable = new Ixritra.GX.Controls.LabelControl();
            this.labelRollOffMethod = new Ixritra.GX.Controls.LabelControl();
            this.labelRollBase = new Ixritra.GX.Controls.LabelControl();
            this.labelRollDist = new Ixritra.GX.Controls.LabelControl();
            this.labelMxf = new Ixritra.GX.Controls.LabelControl();
            this.labelMxp = new Ixritra.GX.Controls.LabelControl();
            this.labelAmpLmt = new Ixritra.GX.Controls.LabelControl();
            this.labelEdgeLmt = new Ixritra.GX.Controls.LabelControl();
            this.labelEdgeWidth = new Ixritra.GX.Controls.LabelControl();
            this.labelNpass = new Ixritra.GX.Controls.LabelControl();
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // RollOffMethod
            // 
            this.RollOffMethod.DefaultValue = -2147483647;
            this.RollOffMethod.ErrorProviderBuddy = this.RollOffMethod;
            resources.ApplyResources(this.RollOffMethod, "RollOffMethod");
            this.RollOffMethod.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.RollOffMethod.MaximumLength = 32767;
            this.RollOffMethod.MaximumValue = -2147483647;
            this.RollOffMethod.MaximumValueInclusive = true;
            this.RollOffMethod.MinimumValue = -2147483647;
            this.RollOffMethod.MinimumValueInclusive = true;
            this.RollOffMethod.Name = "RollOffMethod";
            // 
            // RollDist
            // 
            this.RollDist.DefaultValue = -2147483647;
            this.RollDist.ErrorProviderBuddy = this.RollDist;
            resources.ApplyResources(this.RollDist, "RollDist");
            this.RollDist.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.RollDist.MaximumLength = 32767;
            this.RollDist.MaximumValue = -2147483647;
            this.RollDist.MaximumValueInclusive = true;
            this.RollDist.MinimumValue = -2147483647;
            this.RollDist.MinimumValueInclusive = true;
            this.RollDist.Name = "RollDist";
            // 
            // Mxf
            // 
            this.Mxf.DefaultValue = -2147483647;
            this.Mxf.ErrorProviderBuddy = this.Mxf;
            resources.ApplyResources(this.Mxf, "Mxf");
            this.Mxf.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.Mxf.MaximumLength = 32767;
            this.Mxf.MaximumValue = -2147483647;
            this.Mxf.MaximumValueInclusive = true;
            this.Mxf.MinimumValue = -2147483647;
            this.Mxf.MinimumValueInclusive = true;
            this.Mxf.Name = "Mxf";
            // 
            // Mxp
            // 
            this.Mxp.DefaultValue = -2147483647;
            this.Mxp.ErrorProviderBuddy = this.Mxp;
            resources.ApplyResources(this.Mxp, "Mxp");
            this.Mxp.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.Mxp.MaximumLength = 32767;
            this.Mxp.MaximumValue = -2147483647;
            this.Mxp.MaximumValueInclusive = true;
            this.Mxp.MinimumValue = -2147483647;
            this.Mxp.MinimumValueInclusive = true;
            this.Mxp.Name = "Mxp";
            // 
            // EdgeWidth
            // 
            this.EdgeWidth.DefaultValue = -2147483647;
            this.EdgeWidth.ErrorProviderBuddy = this.EdgeWidth;
            resources.ApplyResources(this.EdgeWidth, "EdgeWidth");
            this.EdgeWidth.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.EdgeWidth.MaximumLength = 32767;
            this.EdgeWidth.MaximumValue = -2147483647;
            this.EdgeWidth.MaximumValueInclusive = true;
            this.EdgeWidth.MinimumValue = -2147483647;
            this.EdgeWidth.MinimumValueInclusive = true;
            this.EdgeWidth.Name = "EdgeWidth";
            // 
            // NPass
            // 
            this.NPass.DefaultValue = -2147483647;
            this.NPass.ErrorProviderBuddy = this.NPass;
            resources.ApplyResources(this.NPass, "NPass");
            this.NPass.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.NPass.MaximumLength = 32767;
            this.NPass.MaximumValue = -2147483647;
            this.NPass.MaximumValueInclusive = true;
            this.NPass.MinimumValue = -2147483647;
            this.NPass.MinimumValueInclusive = true;
            this.NPass.Name = "NPass";
            // 
            // ExpansionPercentage
            // 
            resources.ApplyResources(this.ExpansionPercentage, "ExpansionPercentage");
            this.ExpansionPercentage.ButtonImage = null;
            this.ExpansionPercentage.DefaultValue = -1E+32;
            this.ExpansionPercentage.ErrorProviderBuddy = this.ExpansionPercentage;
            this.ExpansionPercentage.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.ExpansionPercentage.MaximumLength = 32767;
            this.ExpansionPercentage.MaximumValue = -1E+32;
            this.ExpansionPercentage.MinimumValue = 0;
            this.ExpansionPercentage.Name = "ExpansionPercentage";
            this.ExpansionPercentage.Units = "%";
            // 
            // RollBase
            // 
            resources.ApplyResources(this.RollBase, "RollBase");
            this.RollBase.ButtonImage = null;
            this.RollBase.DefaultValue = -1E+32;
            this.RollBase.ErrorProviderBuddy = this.RollBase;
            this.RollBase.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.RollBase.MaximumLength = 32767;
            this.RollBase.MaximumValue = -1E+32;
            this.RollBase.MinimumValue = -1E+32;
            this.RollBase.Name = "RollBase";
            this.RollBase.Required = false;
            this.RollBase.Units = "nT";
            // 
            // AmpLmt
            // 
            resources.ApplyResources(this.AmpLmt, "AmpLmt");
            this.AmpLmt.ButtonImage = null;
            this.AmpLmt.DefaultValue = -1E+32;
            this.AmpLmt.ErrorProviderBuddy = this.AmpLmt;
            this.AmpLmt.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.AmpLmt.MaximumLength = 32767;
            this.AmpLmt.MaximumValue = -1E+32;
            this.AmpLmt.MinimumValue = -1E+32;
            this.AmpLmt.Name = "AmpLmt";
            this.AmpLmt.Units = "nT";
            // 
            // EdgeLmt
            // 
            resources.ApplyResources(this.EdgeLmt, "EdgeLmt");
            this.EdgeLmt.ButtonImage = null;
            this.EdgeLmt.DefaultValue = -1E+32;
            this.EdgeLmt.ErrorProviderBuddy = this.EdgeLmt;
            this.EdgeLmt.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.East;
            this.EdgeLmt.MaximumLength = 32767;
            this.EdgeLmt.MaximumValue = -1E+32;
            this.EdgeLmt.MinimumValue = -1E+32;
            this.EdgeLmt.Name = "EdgeLmt";
            this.EdgeLmt.Units = "nT";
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
            // iniGmsExpFill
            // 
            this.iniGmsExpFill.ContainerControl = (System.Windows.Forms.ContainerControl)(this);
            this.iniGmsExpFill.GroupName = "GMSEXPFILL";
            this.iniGmsExpFill.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            rollOffMethodParameter.BuddyControl = this.RollOffMethod;
            rollOffMethodParameter.DefaultValue = 2;
            rollOffMethodParameter.HelpDescription = "(none)";
            rollOffMethodParameter.Name = "ROLLOFFMETHOD";
            rollDistParameter.BuddyControl = this.RollDist;
            rollDistParameter.DefaultValue = -1;
            rollDistParameter.HelpDescription = "(none)";
            rollDistParameter.Name = "ROLLDIST";
            mXFParameter.BuddyControl = this.Mxf;
            mXFParameter.DefaultValue = -1;
            mXFParameter.HelpDescription = "(none)";
            mXFParameter.Name = "MXF";
            mXPParameter.BuddyControl = this.Mxp;
            mXPParameter.DefaultValue = 0;
            mXPParameter.HelpDescription = "(none)";
            mXPParameter.Name = "MXP";
            edgeWidthParameter.BuddyControl = this.EdgeWidth;
            edgeWidthParameter.DefaultValue = 0;
            edgeWidthParameter.HelpDescription = "(none)";
            edgeWidthParameter.Name = "EDGEWIDTH";
            nPASSParameter.BuddyControl = this.NPass;
            nPASSParameter.DefaultValue = 1;
            nPASSParameter.HelpDescription = "(none)";
            nPASSParameter.Name = "NPASS";
            annulusParameter.BuddyControl = null;
            annulusParameter.DefaultValue = 2;
            annulusParameter.HelpDescription = "(none)";
            annulusParameter.Name = "Annulus";
            this.iniGmsExpFill.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
            rollOffMethodParameter,
            rollDistParameter,
            mXFParameter,
            mXPParameter,
            edgeWidthParameter,
            nPASSParameter,
            annulusParameter};
            expansion_PCTParameter.BuddyControl = this.ExpansionPercentage;
            expansion_PCTParameter.DefaultValue = 10;
            expansion_PCTParameter.HelpDescription = "(none)";
            expansion_PCTParameter.Name = "EXPANSION_PCT";
            accuracyParameter.BuddyControl = null;
            accuracyParameter.DefaultValue = 0.005;
            accuracyParameter.HelpDescription = "(none)";
            accuracyParameter.Name = "ACCURACY";
            rollBaseParameter.BuddyControl = this.RollBase;
            rollBaseParameter.DefaultValue = -1E+32;
            rollBaseParameter.HelpDescription = "(none)";
            rollBaseParameter.Name = "ROLLBASE";
            aMPLMTParameter.BuddyControl = this.AmpLmt;
            aMPLMTParameter.DefaultValue = 0D;
            aMPLMTParameter.HelpDescription = "(none)";
            aMPLMTParameter.Name = "AMPLMT";
            eDGELMTParameter.BuddyControl = this.EdgeLmt;
            eDGELMTParameter.DefaultValue = 0D;
            eDGELMTParameter.HelpDescription = "(none)";
            eDGELMTParameter.Name = "EDGELMT";
            this.iniGmsExpFill.RealParameters = new Ixritra.GX.Controls.RealParameter[] {
            expansion_PCTParameter,
            accuracyParameter,
            rollBaseParameter,
            aMPLMTParameter,
            eDGELMTParameter};
            this.iniGmsExpFill.StringParameters = new Ixritra.GX.Controls.StringParameter[0];
            // 
            // PercentExpansionLable
            // 
            this.PercentExpansionLable.AutoEllipsis = true;
            this.PercentExpansionLable.BuddyControl = this.ExpansionPercentage;
            resources.ApplyResources(this.PercentExpansionLable, "PercentExpansionLable");
            this.PercentExpansionLable.Name = "PercentExpansionLable";
            // 
            // labelRollOffMethod
            // 
            this.labelRollOffMethod.BuddyControl = this.RollOffMethod;
            resources.ApplyResources(this.labelRollOffMethod, "labelRollOffMethod");
            this.labelRollOffMethod.Name = "labelRollOffMethod";
            // 
            // labelRollBase
            // 
            this.labelRollBase.BuddyControl = this.RollBase;
            resources.ApplyResources(this.labelRollBase, "labelRollBase");
            this.labelRollBase.Name = "labelRollBase";
            // 
            // labelRollDist
            // 
            this.labelRollDist.BuddyControl = this.RollDist;
            resources.ApplyResources(this.labelRollDist, "labelRollDist");
            this.labelRollDist.Name = "labelRollDist";
            // 
            // labelMxf
            // 
            this.labelMxf.BuddyControl = this.Mxf;
            resources.ApplyResources(this.labelMxf, "labelMxf");
            this.labelMxf.Name = "labelMxf";
            // 
            // labelMxp
            // 
            this.labelMxp.BuddyControl = this.Mxp;
            resources.ApplyResources(this.labelMxp, "labelMxp");
            this.labelMxp.Name = "labelMxp";
            // 
            // labelAmpLmt
            // 
            this.labelAmpLmt.BuddyControl = this.AmpLmt;
            resources.ApplyResources(this.labelAmpLmt, "labelAmpLmt");
            this.labelAmpLmt.Name = "labelAmpLmt";
            // 
            // labelEdgeLmt
            // 
            this.labelEdgeLmt.BuddyControl = this.EdgeLmt;
            resources.ApplyResources(this.labelEdgeLmt, "labelEdgeLmt");
            this.labelEdgeLmt.Name = "labelEdgeLmt";
            // 
            // labelEdgeWidth
            // 
            this.labelEdgeWidth.BuddyControl = this.EdgeWidth;
            resources.ApplyResources(this.labelEdgeWidth, "labelEdgeWidth");
            this.labelEdgeWidth.Name = "labelEdgeWidth";
            // 
            // labelNpass
            // 
            this.labelNpass.BuddyControl = this.NPass;
            resources.ApplyResources(this.labelNpass, "labelNpass");
            this.labelNpass.Name = "labelNpass";
            // 
            // GmsExpFill
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.Mxp);
            this.Controls.Add(this.EdgeLmt);
            this.Controls.Add(this.labelNpass);
            this.Controls.Add(this.NPass);
            this.Controls.Add(this.RollBase);
            this.Controls.Add(this.labelEdgeWidth);
            this.Controls.Add(this.labelEdgeLmt);
            this.Controls.Add(this.labelAmpLmt);
            this.Controls.Add(this.labelMxp);
            this.Controls.Add(this.EdgeWidth);
            this.Controls.Add(this.AmpLmt);
            this.Controls.Add(this.labelMxf);
            this.Controls.Add(this.labelRollDist);
            this.Controls.Add(this.labelRollBase);
            this.Controls.Add(this.labelRollOffMethod);
            this.Controls.Add(this.Mxf);
            this.Controls.Add(this.RollDist);
            this.Controls.Add(this.RollOffMethod);
            this.Controls.Add(this.PercentExpansionLable);
            this.Controls.Add(this.ExpansionPercentage);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.gms3d_set_expand_and_fill_parms";
            this.Name = "GmsExpFill";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Ixritra.GX.Controls.PanelControl m_panelButtons;
        private Ixritra.GX.Controls.ButtonControl m_btnOK;
        private Ixritra.GX.Controls.ButtonControl m_btnCancel;
        private Ixritra.GX.Controls.INI iniGmsExpFill;
        private Ixritra.GX.Controls.EditRealControl ExpansionPercentage;
        private Ixritra.GX.Controls.LabelControl PercentExpansionLable;
        private Ixritra.GX.Controls.EditIntControl RollOffMethod;
        private Ixritra.GX.Controls.EditIntControl RollDist;
        private Ixritra.GX.Controls.EditIntControl Mxf;
        private Ixritra.GX.Controls.LabelControl labelRollOffMethod;
        private Ixritra.GX.Controls.LabelControl labelRollBase;
        private Ixritra.GX.Controls.LabelControl labelRollDist;
        private Ixritra.GX.Controls.LabelControl labelMxf;
        private Ixritra.GX.Controls.EditRealControl AmpLmt;
        private Ixritra.GX.Controls.EditIntControl EdgeWidth;
        private Ixritra.GX.Controls.LabelControl labelMxp;
        private Ixritra.GX.Controls.LabelControl labelAmpLmt;
        private Ixritra.GX.Controls.LabelControl labelEdgeLmt;
        private Ixritra.GX.Controls.LabelControl labelEdgeWidth;
        private Ixritra.GX.Controls.EditRealControl RollBase;
        private Ixritra.GX.Controls.EditIntControl NPass;
        private Ixritra.GX.Controls.LabelControl labelNpass;
        private Ixritra.GX.Controls.EditRealControl EdgeLmt;
        private Ixritra.GX.Controls.EditIntControl Mxp;
    }
}
