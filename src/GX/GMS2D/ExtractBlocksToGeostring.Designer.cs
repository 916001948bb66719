namespace Ixritra.GX.GMS2D
{
    partial class ExtractBlocksToGeostring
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
            if (coordinateSystem != null) coordinateSystem.Dispose();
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
            Ixritra.GX.Controls.StringParameter stringParameter1 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter2 = new Ixritra.GX.Controls.StringParameter();
            Ixritra.GX.Controls.StringParameter stringParameter3 = new Ixritra.GX.Controls.StringParameter();
            this.fileEditControlModels = new Ixritra.GX.Controls.FileEditControl();
            this.fileEditControlGeostring = new Ixritra.GX.Controls.FileEditControl();
            this.fileEditControlClipGrid = new Ixritra.GX.Controls.FileEditControl();
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dragDropListBoxBlocks = new Ixritra.GX.Controls.DragDropListBox();
            this.labelControlBlocks = new Ixritra.GX.Controls.LabelControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dragDropListBoxSelectedBlocks = new Ixritra.GX.Controls.DragDropListBox();
            this.labelControlSelected = new Ixritra.GX.Controls.LabelControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.selectionSpecifier = new Ixritra.GX.Controls.DragDropListBoxSelectionSpecifierControl();
            this.labelControlModel = new Ixritra.GX.Controls.LabelControl();
            this.labelControlGeostring = new Ixritra.GX.Controls.LabelControl();
            this.ini = new Ixritra.GX.Controls.INI(this.components);
            this.labelControlClipGrid = new Ixritra.GX.Controls.LabelControl();
            this.groupBoxControl1 = new Ixritra.GX.Controls.GroupBoxControl();
            this.labelControlMaxYvalue = new Ixritra.GX.Controls.LabelControl();
            this.labelControlMaxXvalue = new Ixritra.GX.Controls.LabelControl();
            this.labelControlMinYvalue = new Ixritra.GX.Controls.LabelControl();
            this.labelControlMinXvalue = new Ixritra.GX.Controls.LabelControl();
            this.labelControlCSvalue = new Ixritra.GX.Controls.LabelControl();
            this.labelControlMaxY = new Ixritra.GX.Controls.LabelControl();
            this.labelControlMaxX = new Ixritra.GX.Controls.LabelControl();
            this.labelControlMinY = new Ixritra.GX.Controls.LabelControl();
            this.labelControlMinX = new Ixritra.GX.Controls.LabelControl();
            this.labelControlCS = new Ixritra.GX.Controls.LabelControl();
            this.m_panelButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileEditControlModels
            // 
            this.fileEditControlModels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileEditControlModels.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fileEditControlModels.BrowseQuery = "Select Model(s)";
            this.fileEditControlModels.DisplayOverwritePromptgDuringValidation = Ixritra.GX.Controls.DisplayOverwritePromptDuringValidationEnum.None;
            this.fileEditControlModels.ErrorProviderBuddy = null;
            this.fileEditControlModels.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.Yes;
            this.fileEditControlModels.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[1];
            this.fileEditControlModels.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fileEditControlModels.Location = new System.Drawing.Point(172, 14);
            this.fileEditControlModels.MultipleFiles = true;
            this.fileEditControlModels.Name = "fileEditControlModels";
            this.fileEditControlModels.Size = new System.Drawing.Size(318, 21);
            this.fileEditControlModels.TabIndex = 0;
            this.fileEditControlModels.TextChanged += new System.EventHandler(this.fileEditControlModels_TextChanged);
            // 
            // fileEditControlGeostring
            // 
            this.fileEditControlGeostring.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileEditControlGeostring.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fileEditControlGeostring.BrowseQuery = "Select File";
            this.fileEditControlGeostring.ErrorProviderBuddy = null;
            this.fileEditControlGeostring.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.No;
            this.fileEditControlGeostring.FileOpenSave = Ixritra.GX.Controls.FileOpenSaveEnum.Save;
            this.fileEditControlGeostring.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[1];
            this.fileEditControlGeostring.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fileEditControlGeostring.Location = new System.Drawing.Point(172, 39);
            this.fileEditControlGeostring.Name = "fileEditControlGeostring";
            this.fileEditControlGeostring.Size = new System.Drawing.Size(318, 21);
            this.fileEditControlGeostring.TabIndex = 0;
            // 
            // fileEditControlClipGrid
            // 
            this.fileEditControlClipGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileEditControlClipGrid.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fileEditControlClipGrid.BrowseQuery = "Select File";
            this.fileEditControlClipGrid.DisplayOverwritePromptgDuringValidation = Ixritra.GX.Controls.DisplayOverwritePromptDuringValidationEnum.None;
            this.fileEditControlClipGrid.ErrorProviderBuddy = null;
            this.fileEditControlClipGrid.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.Yes;
            this.fileEditControlClipGrid.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[1];
            this.fileEditControlClipGrid.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fileEditControlClipGrid.Location = new System.Drawing.Point(172, 64);
            this.fileEditControlClipGrid.Name = "fileEditControlClipGrid";
            this.fileEditControlClipGrid.Size = new System.Drawing.Size(318, 21);
            this.fileEditControlClipGrid.TabIndex = 18;
            this.fileEditControlClipGrid.TextChanged += new System.EventHandler(this.fileEditControlClipGrid_TextChanged);
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelButtons.Controls.Add(this.m_btnOK);
            this.m_panelButtons.Controls.Add(this.m_btnCancel);
            this.m_panelButtons.Location = new System.Drawing.Point(0, 454);
            this.m_panelButtons.Name = "m_panelButtons";
            this.m_panelButtons.Size = new System.Drawing.Size(508, 47);
            this.m_panelButtons.TabIndex = 12;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            this.m_btnOK.Location = new System.Drawing.Point(334, 12);
            this.m_btnOK.Margin = new System.Windows.Forms.Padding(2, 10, 2, 5);
            this.m_btnOK.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 8;
            this.m_btnOK.Text = "&OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(413, 12);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(2, 10, 2, 5);
            this.m_btnCancel.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 9;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dragDropListBoxBlocks);
            this.panel1.Controls.Add(this.labelControlBlocks);
            this.panel1.Location = new System.Drawing.Point(17, 227);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(185, 211);
            this.panel1.TabIndex = 13;
            // 
            // dragDropListBoxBlocks
            // 
            this.dragDropListBoxBlocks.AllowDrop = true;
            this.dragDropListBoxBlocks.AllowItemEditing = false;
            this.dragDropListBoxBlocks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dragDropListBoxBlocks.FormattingEnabled = true;
            this.dragDropListBoxBlocks.Location = new System.Drawing.Point(10, 16);
            this.dragDropListBoxBlocks.Name = "dragDropListBoxBlocks";
            this.dragDropListBoxBlocks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.dragDropListBoxBlocks.Size = new System.Drawing.Size(164, 186);
            this.dragDropListBoxBlocks.TabIndex = 2;
            // 
            // labelControlBlocks
            // 
            this.labelControlBlocks.Location = new System.Drawing.Point(74, 0);
            this.labelControlBlocks.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlBlocks.Name = "labelControlBlocks";
            this.labelControlBlocks.Size = new System.Drawing.Size(36, 13);
            this.labelControlBlocks.TabIndex = 0;
            this.labelControlBlocks.Text = "Blocks";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.dragDropListBoxSelectedBlocks);
            this.panel2.Controls.Add(this.labelControlSelected);
            this.panel2.Location = new System.Drawing.Point(305, 227);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(185, 211);
            this.panel2.TabIndex = 14;
            // 
            // dragDropListBoxSelectedBlocks
            // 
            this.dragDropListBoxSelectedBlocks.AllowDrop = true;
            this.dragDropListBoxSelectedBlocks.AllowItemEditing = false;
            this.dragDropListBoxSelectedBlocks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dragDropListBoxSelectedBlocks.FormattingEnabled = true;
            this.dragDropListBoxSelectedBlocks.Location = new System.Drawing.Point(6, 16);
            this.dragDropListBoxSelectedBlocks.Name = "dragDropListBoxSelectedBlocks";
            this.dragDropListBoxSelectedBlocks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.dragDropListBoxSelectedBlocks.Size = new System.Drawing.Size(164, 186);
            this.dragDropListBoxSelectedBlocks.TabIndex = 2;
            // 
            // labelControlSelected
            // 
            this.labelControlSelected.Location = new System.Drawing.Point(70, 0);
            this.labelControlSelected.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlSelected.Name = "labelControlSelected";
            this.labelControlSelected.Size = new System.Drawing.Size(48, 13);
            this.labelControlSelected.TabIndex = 0;
            this.labelControlSelected.Text = "Selected";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.selectionSpecifier);
            this.panel3.Location = new System.Drawing.Point(208, 227);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(91, 211);
            this.panel3.TabIndex = 15;
            // 
            // selectionSpecifier
            // 
            this.selectionSpecifier.AutoSize = true;
            this.selectionSpecifier.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.selectionSpecifier.InputListBox = this.dragDropListBoxBlocks;
            this.selectionSpecifier.Location = new System.Drawing.Point(5, 79);
            this.selectionSpecifier.Name = "selectionSpecifier";
            this.selectionSpecifier.OutputListBox = this.dragDropListBoxSelectedBlocks;
            this.selectionSpecifier.Size = new System.Drawing.Size(80, 53);
            this.selectionSpecifier.TabIndex = 0;
            // 
            // labelControlModel
            // 
            this.labelControlModel.BuddyControl = this.fileEditControlModels;
            this.labelControlModel.Location = new System.Drawing.Point(17, 17);
            this.labelControlModel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlModel.Name = "labelControlModel";
            this.labelControlModel.Size = new System.Drawing.Size(88, 13);
            this.labelControlModel.TabIndex = 2;
            this.labelControlModel.Text = "Source model(s):";
            // 
            // labelControlGeostring
            // 
            this.labelControlGeostring.BuddyControl = this.fileEditControlGeostring;
            this.labelControlGeostring.Location = new System.Drawing.Point(17, 42);
            this.labelControlGeostring.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlGeostring.Name = "labelControlGeostring";
            this.labelControlGeostring.Size = new System.Drawing.Size(83, 13);
            this.labelControlGeostring.TabIndex = 4;
            this.labelControlGeostring.Text = "Output Geostring file:";
            // 
            // ini
            // 
            this.ini.ContainerControl = this;
            this.ini.GroupName = "GMS2D_GEOSTRING";
            this.ini.GSColorParameters = new Ixritra.GX.Controls.GSColorParameter[0];
            this.ini.IntParameters = new Ixritra.GX.Controls.IntParameter[0];
            this.ini.RealParameters = new Ixritra.GX.Controls.RealParameter[0];
            stringParameter1.BuddyControl = this.fileEditControlModels;
            stringParameter1.DefaultValue = "";
            stringParameter1.HelpDescription = "(none)";
            stringParameter1.Name = "MODELS";
            stringParameter2.BuddyControl = this.fileEditControlGeostring;
            stringParameter2.DefaultValue = "";
            stringParameter2.HelpDescription = "(none)";
            stringParameter2.Name = "OUTPUT_FILE";
            stringParameter3.BuddyControl = this.fileEditControlClipGrid;
            stringParameter3.DefaultValue = "";
            stringParameter3.HelpDescription = "(none)";
            stringParameter3.Name = "CLIP_TO_GRID";
            this.ini.StringParameters = new Ixritra.GX.Controls.StringParameter[] {
        stringParameter1,
        stringParameter2,
        stringParameter3};
            // 
            // labelControlClipGrid
            // 
            this.labelControlClipGrid.BuddyControl = this.fileEditControlClipGrid;
            this.labelControlClipGrid.Location = new System.Drawing.Point(17, 67);
            this.labelControlClipGrid.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlClipGrid.Name = "labelControlClipGrid";
            this.labelControlClipGrid.Size = new System.Drawing.Size(134, 13);
            this.labelControlClipGrid.TabIndex = 19;
            this.labelControlClipGrid.Text = "Clip blocks to grid extents:";
            // 
            // groupBoxControl1
            // 
            this.groupBoxControl1.Controls.Add(this.labelControlMaxYvalue);
            this.groupBoxControl1.Controls.Add(this.labelControlMaxXvalue);
            this.groupBoxControl1.Controls.Add(this.labelControlMinYvalue);
            this.groupBoxControl1.Controls.Add(this.labelControlMinXvalue);
            this.groupBoxControl1.Controls.Add(this.labelControlCSvalue);
            this.groupBoxControl1.Controls.Add(this.labelControlMaxY);
            this.groupBoxControl1.Controls.Add(this.labelControlMaxX);
            this.groupBoxControl1.Controls.Add(this.labelControlMinY);
            this.groupBoxControl1.Controls.Add(this.labelControlMinX);
            this.groupBoxControl1.Controls.Add(this.labelControlCS);
            this.groupBoxControl1.Location = new System.Drawing.Point(20, 90);
            this.groupBoxControl1.Name = "groupBoxControl1";
            this.groupBoxControl1.Size = new System.Drawing.Size(470, 127);
            this.groupBoxControl1.TabIndex = 21;
            this.groupBoxControl1.TabStop = false;
            // 
            // labelControlMaxYvalue
            // 
            this.labelControlMaxYvalue.Location = new System.Drawing.Point(152, 105);
            this.labelControlMaxYvalue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMaxYvalue.Name = "labelControlMaxYvalue";
            this.labelControlMaxYvalue.Size = new System.Drawing.Size(76, 13);
            this.labelControlMaxYvalue.TabIndex = 19;
            this.labelControlMaxYvalue.Text = "labelControl10";
            // 
            // labelControlMaxXvalue
            // 
            this.labelControlMaxXvalue.Location = new System.Drawing.Point(152, 83);
            this.labelControlMaxXvalue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMaxXvalue.Name = "labelControlMaxXvalue";
            this.labelControlMaxXvalue.Size = new System.Drawing.Size(70, 13);
            this.labelControlMaxXvalue.TabIndex = 17;
            this.labelControlMaxXvalue.Text = "labelControl9";
            // 
            // labelControlMinYvalue
            // 
            this.labelControlMinYvalue.Location = new System.Drawing.Point(152, 61);
            this.labelControlMinYvalue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMinYvalue.Name = "labelControlMinYvalue";
            this.labelControlMinYvalue.Size = new System.Drawing.Size(70, 13);
            this.labelControlMinYvalue.TabIndex = 15;
            this.labelControlMinYvalue.Text = "labelControl8";
            // 
            // labelControlMinXvalue
            // 
            this.labelControlMinXvalue.Location = new System.Drawing.Point(152, 39);
            this.labelControlMinXvalue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMinXvalue.Name = "labelControlMinXvalue";
            this.labelControlMinXvalue.Size = new System.Drawing.Size(70, 13);
            this.labelControlMinXvalue.TabIndex = 13;
            this.labelControlMinXvalue.Text = "labelControl7";
            // 
            // labelControlCSvalue
            // 
            this.labelControlCSvalue.Location = new System.Drawing.Point(152, 17);
            this.labelControlCSvalue.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlCSvalue.Name = "labelControlCSvalue";
            this.labelControlCSvalue.Size = new System.Drawing.Size(70, 13);
            this.labelControlCSvalue.TabIndex = 10;
            this.labelControlCSvalue.Text = "labelControl6";
            // 
            // labelControlMaxY
            // 
            this.labelControlMaxY.Location = new System.Drawing.Point(7, 105);
            this.labelControlMaxY.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMaxY.Name = "labelControlMaxY";
            this.labelControlMaxY.Size = new System.Drawing.Size(64, 13);
            this.labelControlMaxY.TabIndex = 8;
            this.labelControlMaxY.Text = "Maximum Y:";
            // 
            // labelControlMaxX
            // 
            this.labelControlMaxX.Location = new System.Drawing.Point(7, 83);
            this.labelControlMaxX.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMaxX.Name = "labelControlMaxX";
            this.labelControlMaxX.Size = new System.Drawing.Size(64, 13);
            this.labelControlMaxX.TabIndex = 6;
            this.labelControlMaxX.Text = "Maximum X:";
            // 
            // labelControlMinY
            // 
            this.labelControlMinY.Location = new System.Drawing.Point(7, 61);
            this.labelControlMinY.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMinY.Name = "labelControlMinY";
            this.labelControlMinY.Size = new System.Drawing.Size(60, 13);
            this.labelControlMinY.TabIndex = 4;
            this.labelControlMinY.Text = "Minimum Y:";
            // 
            // labelControlMinX
            // 
            this.labelControlMinX.Location = new System.Drawing.Point(7, 39);
            this.labelControlMinX.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlMinX.Name = "labelControlMinX";
            this.labelControlMinX.Size = new System.Drawing.Size(60, 13);
            this.labelControlMinX.TabIndex = 2;
            this.labelControlMinX.Text = "Minimum X:";
            // 
            // labelControlCS
            // 
            this.labelControlCS.Location = new System.Drawing.Point(7, 17);
            this.labelControlCS.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlCS.Name = "labelControlCS";
            this.labelControlCS.Size = new System.Drawing.Size(101, 13);
            this.labelControlCS.TabIndex = 0;
            this.labelControlCS.Text = "Coordinate system:";
            // 
            // ExtractBlocksToGeostring
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(508, 501);
            this.Controls.Add(this.groupBoxControl1);
            this.Controls.Add(this.labelControlClipGrid);
            this.Controls.Add(this.fileEditControlClipGrid);
            this.Controls.Add(this.fileEditControlModels);
            this.Controls.Add(this.fileEditControlGeostring);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.labelControlModel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.labelControlGeostring);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_panelButtons);
            this.HelpTopicID = "gmsgxnet.extract_2d_blocks_to_geostrings";
            this.Name = "ExtractBlocksToGeostring";
            this.Text = "Extract Blocks to Geostring File";
            this.m_panelButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBoxControl1.ResumeLayout(false);
            this.groupBoxControl1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Ixritra.GX.Controls.PanelControl m_panelButtons;
        private Ixritra.GX.Controls.ButtonControl m_btnOK;
        private Ixritra.GX.Controls.ButtonControl m_btnCancel;
        private System.Windows.Forms.Panel panel1;
        private Ixritra.GX.Controls.DragDropListBox dragDropListBoxBlocks;
        private Ixritra.GX.Controls.LabelControl labelControlBlocks;
        private System.Windows.Forms.Panel panel2;
        private Ixritra.GX.Controls.DragDropListBox dragDropListBoxSelectedBlocks;
        private Ixritra.GX.Controls.LabelControl labelControlSelected;
        private System.Windows.Forms.Panel panel3;
        private Ixritra.GX.Controls.DragDropListBoxSelectionSpecifierControl selectionSpecifier;
        private Ixritra.GX.Controls.FileEditControl fileEditControlModels;
        private Ixritra.GX.Controls.FileEditControl fileEditControlGeostring;
        private Ixritra.GX.Controls.LabelControl labelControlModel;
        private Ixritra.GX.Controls.LabelControl labelControlGeostring;
        private Ixritra.GX.Controls.INI ini;
        private Ixritra.GX.Controls.GroupBoxControl groupBoxControl1;
        private Ixritra.GX.Controls.LabelControl labelControlMaxYvalue;
        private Ixritra.GX.Controls.LabelControl labelControlMaxXvalue;
        private Ixritra.GX.Controls.LabelControl labelControlMinYvalue;
        private Ixritra.GX.Controls.LabelControl labelControlMinXvalue;
        private Ixritra.GX.Controls.LabelControl labelControlCSvalue;
        private Ixritra.GX.Controls.LabelControl labelControlMaxY;
        private Ixritra.GX.Controls.LabelControl labelControlMaxX;
        private Ixritra.GX.Controls.LabelControl labelControlMinY;
        private Ixritra.GX.Controls.LabelControl labelControlMinX;
        private Ixritra.GX.Controls.LabelControl labelControlCS;
        private Ixritra.GX.Controls.LabelControl labelControlClipGrid;
        private Ixritra.GX.Controls.FileEditControl fileEditControlClipGrid;

    }
}
