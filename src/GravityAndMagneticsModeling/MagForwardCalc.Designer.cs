using Ixritra.GravityAndMagneticsModeling.Core;

namespace Ixritra.GravityAndMagneticsModeling
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;

	using Ixritra.GX.Controls;
	using Ixritra.GX.Controls.Helpers;

	[TranslationAttribute("core", "GX/GMSYS-3D")]
	public class MagForwardCalc : GravMagBaseForm 
	{
		private System.ComponentModel.IContainer components;
		private PanelControl m_panelButtons;
		private ButtonControl m_btnOK;
		private ButtonControl m_btnCancel;


		#region WinFormDesigner variables

		private Ixritra.GX.Controls.EditStringControl editStringModelDefinition;
		private Ixritra.GX.Controls.FileEditControl fileEditCalculatedGrid;
		private Ixritra.GX.Controls.FileEditControl fileEditMisfitGrid;
		private Ixritra.GX.Controls.FileEditControl fileEditInlineFilterCon;
		private Ixritra.GX.Controls.LabelControl labelModelDefinition;
		private Ixritra.GX.Controls.LabelControl labelCalculatedGridName;
		private Ixritra.GX.Controls.LabelControl labelMisfitGridName;
		private Ixritra.GX.Controls.LabelControl labelInlineFilterConFile;
		private EditIntControl editIntNumTaylorTerms;
		private LabelControl labelNumTaylorTerms;
        private Ixritra.GX.Controls.INI iniPARKERTC;
        private Ixritra.GX.Controls.INI iniNGA_3MODEL;
        private Ixritra.GX.Controls.INI iniNGA_E3GRID;
        private Ixritra.GX.Controls.INI iniNGA_3CALCF;

		#endregion


		#region Constructors
		public MagForwardCalc() : base()
		{
			InitializeComponent();
		}

		public MagForwardCalc(int iGeo) : base(iGeo)
		{
			InitializeComponent();
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

	    /// <summary>
	    /// This method is required for Windows Forms designer support.
	    /// Do not change the method contents inside the source code editor. The Forms designer might
	    /// not be able to load this method if it was changed manually.
	    /// </summary>
	    private void InitializeComponent()
	    {
	        this.components = new System.ComponentModel.Container();
	        var resources = new System.ComponentModel.ComponentResourceManager(typeof(MagForwardCalc));
	        Ixritra.GX.Controls.IntParameter intParameter1 = new Ixritra.GX.Controls.IntParameter();
	        Ixritra.GX.Controls.RealParameter realParameter1 = new Ixritra.GX.Controls.RealParameter();
	        Ixritra.GX.Controls.StringParameter stringParameter1 = new Ixritra.GX.Controls.StringParameter();
	        Ixritra.GX.Controls.StringParameter stringParameter2 = new Ixritra.GX.Controls.StringParameter();
	        Ixritra.GX.Controls.StringParameter stringParameter3 = new Ixritra.GX.Controls.StringParameter();
	        Ixritra.GX.Controls.StringParameter stringParameter4 = new Ixritra.GX.Controls.StringParameter();
	        Ixritra.GX.Controls.StringParameter stringParameter5 = new Ixritra.GX.Controls.StringParameter();
	        Ixritra.GX.Controls.IntParameter intParameter2 = new Ixritra.GX.Controls.IntParameter();
	        Ixritra.GX.Controls.IntParameter intParameter3 = new Ixritra.GX.Controls.IntParameter();
	        this.editStringModelDefinition = new Ixritra.GX.Controls.EditStringControl();
	        this.fileEditCalculatedGrid = new Ixritra.GX.Controls.FileEditControl();
	        this.fileEditMisfitGrid = new Ixritra.GX.Controls.FileEditControl();
	        this.fileEditInlineFilterCon = new Ixritra.GX.Controls.FileEditControl();
	        this.editIntNumTaylorTerms = new Ixritra.GX.Controls.EditIntControl();
	        this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
	        this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
	        this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
	        this.labelModelDefinition = new Ixritra.GX.Controls.LabelControl();
	        this.labelCalculatedGridName = new Ixritra.GX.Controls.LabelControl();
	        this.labelMisfitGridName = new Ixritra.GX.Controls.LabelControl();
	        this.labelInlineFilterConFile = new Ixritra.GX.Controls.LabelControl();
	        this.labelNumTaylorTerms = new Ixritra.GX.Controls.LabelControl();
	        this.iniPARKERTC = new Ixritra.GX.Controls.INI(this.components);
	        this.iniNGA_3MODEL = new Ixritra.GX.Controls.INI(this.components);
	        this.iniNGA_E3GRID = new Ixritra.GX.Controls.INI(this.components);
	        this.iniNGA_3CALCF = new Ixritra.GX.Controls.INI(this.components);
	        this.m_panelButtons.SuspendLayout();
	        this.SuspendLayout();
	        // 
	        // editStringModelDefinition
	        // 
	        resources.ApplyResources(this.editStringModelDefinition, "editStringModelDefinition");
	        this.editStringModelDefinition.DefaultValue = "Value";
	        this.editStringModelDefinition.ErrorProviderBuddy = null;
	        this.editStringModelDefinition.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.ChildBackup;
	        this.editStringModelDefinition.Name = "editStringModelDefinition";
	        this.editStringModelDefinition.ReadOnly = true;
	        this.editStringModelDefinition.UsePasswordChars = false;
	        // 
	        // fileEditCalculatedGrid
	        // 
	        resources.ApplyResources(this.fileEditCalculatedGrid, "fileEditCalculatedGrid");
	        this.fileEditCalculatedGrid.ErrorProviderBuddy = this.fileEditCalculatedGrid;
	        this.fileEditCalculatedGrid.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.NoCheck;
	        this.fileEditCalculatedGrid.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[1];
	        this.fileEditCalculatedGrid.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.ChildBackup;
	        this.fileEditCalculatedGrid.Name = "fileEditCalculatedGrid";
	        // 
	        // fileEditMisfitGrid
	        // 
	        resources.ApplyResources(this.fileEditMisfitGrid, "fileEditMisfitGrid");
	        this.fileEditMisfitGrid.ErrorProviderBuddy = this.fileEditMisfitGrid;
	        this.fileEditMisfitGrid.FileMustBeWriteable = Ixritra.GX.Controls.FileMustBeWriteableEnum.MustBeWriteable;
	        this.fileEditMisfitGrid.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.NoCheck;
	        this.fileEditMisfitGrid.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[1];
	        this.fileEditMisfitGrid.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.ChildBackup;
	        this.fileEditMisfitGrid.Name = "fileEditMisfitGrid";
	        this.fileEditMisfitGrid.Required = false;
	        // 
	        // fileEditInlineFilterCon
	        // 
	        resources.ApplyResources(this.fileEditInlineFilterCon, "fileEditInlineFilterCon");
	        this.fileEditInlineFilterCon.ErrorProviderBuddy = this.fileEditInlineFilterCon;
	        this.fileEditInlineFilterCon.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[1];
	        this.fileEditInlineFilterCon.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.ChildBackup;
	        this.fileEditInlineFilterCon.Name = "fileEditInlineFilterCon";
	        this.fileEditInlineFilterCon.Required = false;
	        // 
	        // editIntNumTaylorTerms
	        // 
	        resources.ApplyResources(this.editIntNumTaylorTerms, "editIntNumTaylorTerms");
	        this.editIntNumTaylorTerms.DefaultValue = -2147483647;
	        this.editIntNumTaylorTerms.ErrorProviderBuddy = this.editIntNumTaylorTerms;
	        this.editIntNumTaylorTerms.GrowthAnchorFamilyBehaviour = Ixritra.GX.Controls.Helpers.GrowParentAnchorFamilyBehaviour.ChildBackup;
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
	        // labelModelDefinition
	        // 
	        this.labelModelDefinition.BuddyControl = this.editStringModelDefinition;
	        resources.ApplyResources(this.labelModelDefinition, "labelModelDefinition");
	        this.labelModelDefinition.Name = "labelModelDefinition";
	        // 
	        // labelCalculatedGridName
	        // 
	        this.labelCalculatedGridName.BuddyControl = this.fileEditCalculatedGrid;
	        resources.ApplyResources(this.labelCalculatedGridName, "labelCalculatedGridName");
	        this.labelCalculatedGridName.Name = "labelCalculatedGridName";
	        // 
	        // labelMisfitGridName
	        // 
	        this.labelMisfitGridName.BuddyControl = this.fileEditMisfitGrid;
	        resources.ApplyResources(this.labelMisfitGridName, "labelMisfitGridName");
	        this.labelMisfitGridName.Name = "labelMisfitGridName";
	        // 
	        // labelInlineFilterConFile
	        // 
	        this.labelInlineFilterConFile.BuddyControl = this.fileEditInlineFilterCon;
	        resources.ApplyResources(this.labelInlineFilterConFile, "labelInlineFilterConFile");
	        this.labelInlineFilterConFile.Name = "labelInlineFilterConFile";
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
	        intParameter1.BuddyControl = null;
	        intParameter1.DefaultValue = 2;
	        intParameter1.HelpDescription = "(none)";
	        intParameter1.Name = "ANNULUS";
	        this.iniPARKERTC.IntParameters = new Ixritra.GX.Controls.IntParameter[] {
	        intParameter1};
	        realParameter1.BuddyControl = null;
	        realParameter1.DefaultValue = 0.005;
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
	        stringParameter1.BuddyControl = this.editStringModelDefinition;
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
	        stringParameter2.BuddyControl = this.fileEditCalculatedGrid;
	        stringParameter2.DefaultValue = ".\\gcalc.grd";
	        stringParameter2.HelpDescription = "(none)";
	        stringParameter2.Name = "MCALC";
	        stringParameter3.BuddyControl = this.fileEditMisfitGrid;
	        stringParameter3.DefaultValue = "";
	        stringParameter3.HelpDescription = "(none)";
	        stringParameter3.Name = "MERR";
	        stringParameter4.BuddyControl = null;
	        stringParameter4.DefaultValue = "";
	        stringParameter4.HelpDescription = "(none)";
	        stringParameter4.Name = "MOBS";
	        stringParameter5.BuddyControl = this.fileEditInlineFilterCon;
	        stringParameter5.DefaultValue = "";
	        stringParameter5.HelpDescription = "(none)";
	        stringParameter5.Name = "MILFILTER";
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
	        intParameter2.DefaultValue = 3;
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
	        // MagForwardCalc
	        // 
	        this.AcceptButton = this.m_btnOK;
	        resources.ApplyResources(this, "$this");
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.CancelButton = this.m_btnCancel;
	        this.Controls.Add(this.labelNumTaylorTerms);
	        this.Controls.Add(this.editIntNumTaylorTerms);
	        this.Controls.Add(this.labelInlineFilterConFile);
	        this.Controls.Add(this.labelMisfitGridName);
	        this.Controls.Add(this.labelCalculatedGridName);
	        this.Controls.Add(this.labelModelDefinition);
	        this.Controls.Add(this.fileEditInlineFilterCon);
	        this.Controls.Add(this.fileEditMisfitGrid);
	        this.Controls.Add(this.fileEditCalculatedGrid);
	        this.Controls.Add(this.editStringModelDefinition);
	        this.Controls.Add(this.m_panelButtons);
	        this.HelpTopicID = "gmsgxnet.gms3d_forward_calc";
	        this.Name = "MagForwardCalc";
	        this.m_panelButtons.ResumeLayout(false);
	        this.ResumeLayout(false);
	        this.PerformLayout();
	    }
		#endregion

		#region Methods
		protected override void InitializeForm()
		{
			StartGrowFormDuringTranslation();

			TranslateControls();

			base.InitializeForm();

			if (Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.GetCurrentResponseType() == Ixritra.GravityAndMagneticsModeling.Model.ModelG3D.ResponseType.Magnetics)
			{
				this.Text = _("Magnetic Forward Calculation");
			}

			EndGrowFormDuringTranslation();
		}
		
		public override bool bValidateDialog( ref string strINIError, bool bUseErrorProvider )
		{
			bool bValid = true;
			if( ! base.bValidateDialog( ref strINIError, bUseErrorProvider ) )
			{
				bValid = false;
			}
			return bValid;
		}

		[GeoEngine.Core.GXNet.CGX( "" )]
		public void Run()
		{
			// I/O test, defaults to OK

			DialogResult dr = DialogResult.OK;

			// Start form
			try
			{
				InitializeForm();

				if( GeoEngine.Core.GXNet.CSYS.iInteractive() != 0 )
				{
					// Modal
					dr = this.ShowDialog();
				}
				else
				{
					// Non-interactive
					RefreshControls();
				}
			}
			catch( System.ApplicationException ex )
			{
				if( ex.Message.Length > 0 )
				{
					// internal error
					GeoEngine.Core.GXNet.CSYS.Abort( ex.Message );
				}
				else
				{
					dr = DialogResult.Cancel;
				}
			}
			catch( Exception ex )
			{
				GeoEngine.Core.GXNet.CSYS.Abort( CreateGXFailureMessage( ex.Message ) );
			}

			if( dr == DialogResult.OK )
			{
				try
				{
					Execute();
				}
				catch( Exception ex )
				{
					if( ex.Message.Length > 0 ) 
					{
						GeoEngine.Core.GXNet.CSYS.Abort(ex.Message);
					}
				}
			}
		}

		private void Execute()
		{
			string strINIError = string.Empty;
			if( ! bValidateDialog( ref strINIError, false ) )
			{
				GeoEngine.Core.GXNet.CSYS.Abort( strINIError );
			}

			AttachLogfileToListener();

			
			DrapedForwardGravityCalc calc = new DrapedForwardGravityCalc();
			calc.go();
		}

		private void AttachLogfileToListener()
		{
			// If Sharing is requested for Draped Forward Calcs
            if (traceListener.SharingRequestedFor(TranslateForm._n("DRAPEDFORWARDCALCS")))
			{
				// Send all trace messages to the shared NGA_3CALCF log file
				traceListener.Use_NGA_3CALCF_LogFile();
			}
			else
			{
				// Send all trace messages to DrapedForwardCalcs.log
				traceListener.StartNewLogFile(TranslateForm._n("DrapedForwardCalcs.log"));
			}
		}
		private void AttachLogfileToListener(string logfileName)
		{
			// If Sharing is requested for Draped Forward Calcs
			if (traceListener.SharingRequestedFor(TranslateForm._n("DRAPEDFORWARDCALCS")))
			{
				// Send all trace messages to the shared NGA_3CALCF log file
				traceListener.Use_NGA_3CALCF_LogFile();
			}
			else
			{
				// Send all trace messages to the given log file
				traceListener.StartNewLogFile(logfileName);
			}
		}

		#endregion

		#region Event Handlers

		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( ! bValidateDialog() )
				{
					this.DialogResult = DialogResult.None;
					return;
				}

				SyncDiskToMatchCurrentControls();
			}
			catch( Exception ex )
			{
				if( ex.Message.Length > 0 )
				{
					// internal error
					System.Windows.Forms.MessageBox.Show(
						ex.Message,
						Text,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
                GeoEngine.Core.GXNet.CSYS.iClearErrAP();
				this.DialogResult = DialogResult.None;
			}
		}
		#endregion

		#region INI control
		// Sync controls to values from INI
		private void RefreshControls()
		{
			this.iniPARKERTC.RefreshControls();
			this.iniNGA_3MODEL.RefreshControls();
			this.iniNGA_E3GRID.RefreshControls();
			this.iniNGA_3CALCF.RefreshControls();
		}

		// Sync INI to match this dialog
		private void SyncDiskToMatchCurrentControls()
		{
			this.iniPARKERTC.SyncDiskToMatchCurrentControls();
			this.iniNGA_3MODEL.SyncDiskToMatchCurrentControls();
			this.iniNGA_E3GRID.SyncDiskToMatchCurrentControls();
			this.iniNGA_3CALCF.SyncDiskToMatchCurrentControls();
		}
		#endregion
	}
}
