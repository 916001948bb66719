/*
 * Shows a dialog where the user picks a profile model file, one of its block names, an output file
 * and a Y offset, then writes that block's polygons to a tab-separated XYZ text file. When the
 * model path changes, UpdateDialogControls opens the model and fills the block list with its
 * distinct, non-blank names. Run shows the dialog only in interactive mode and then calls Execute
 * unless the dialog was cancelled. Execute validates the form again, reopens the model and passes
 * every block with the chosen name to WriteBlocksToXYZFile. That method cuts polygons at offset 0
 * and, when the offset is non-zero, also at its negative and positive values.
 */
#region Using directives

using System;
using System.Windows.Forms;

using Ixritra.GX.Controls;
using Ixritra.GX.Controls.Helpers;

using GeoEngine.Core.GXNet;
using Ixritra.Core;
using Ixritra.GMSys2D.Core;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;

#endregion

namespace Ixritra.GX.GMS2D
{
    /// <summary>
    /// Summary description for ExtractBlockToXYZFile
    /// </summary>
    public class ExtractBlockToXYZFile : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private PanelControl m_panelButtons;
        private ButtonControl m_btnOK;
        private ButtonControl m_btnCancel;
        private FileEditControl fileEditControlSourceModel;
        private FileEditControl fileEditControlOutputPolygon;
        /// <summary>
        /// Filled by UpdateDialogControls with each block name once, so one entry can stand for
        /// several blocks that share a name.
        /// </summary>
        private ComboBoxControl comboBoxControlSelectedBlock;
        private LabelControl labelControlSourceModel;
        private LabelControl labelControlOutputPolygon;
        private LabelControl labelControlSelectedBlock;
        /// <summary>
        /// Read through Math.Abs in Execute, so only the magnitude of the entered value matters.
        /// </summary>
        private EditRealControl editRealControlYOffset;
        private LabelControl labelControlYOffset;

        #region Constructor
        public ExtractBlockToXYZFile()
        {
            InitializeComponent();
            // These filters replace the AllFiles filters that InitializeComponent sets, so they
            // must come after it.
            fileEditControlSourceModel.Filters = new[] { FileFilters.GMSys2DModelFiles };
            fileEditControlOutputPolygon.Filters = new[] { FileFilters.Xyz };
        }
        ///<param name="iGeo"></param>
        public ExtractBlockToXYZFile(int iGeo) : base(iGeo)
        {
            InitializeComponent();
            fileEditControlSourceModel.Filters = new[] { FileFilters.GMSys2DModelFiles };
            fileEditControlOutputPolygon.Filters = new[] { FileFilters.Xyz };
        }
        #endregion
        #region Dispose
        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing"></param>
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
        #endregion
        #region InitializeForm
        /// <summary>
        /// Initialize form controls
        /// </summary>
        protected override void InitializeForm()
        {
            base.InitializeForm();
        }
        #endregion InitializeForm

        #region Validation
        /// <summary>
        /// Dialog validation
        /// </summary>
        /// <param name="strINIError">[out] name of control causing syntax error</param>
        /// <param name="bUseErrorProvider">and to use the error provider control or not</param>
        /// <returns>true if valid, false if not</returns>
        public override bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            // Nothing beyond the base checks is added, so the result is exactly the base class's
            // verdict.
            bool bIsValid = true;
            // Validate base class.
            if (!base.bValidateDialog(ref strINIError, bUseErrorProvider))
            {
                bIsValid = false;
            }

            return bIsValid;
        }
        #endregion Validation

        /// <summary>
        /// This function is called by GX to run the form.
        /// </summary>
        [CGX]
        public void Run()
        {
            // Starting at OK means a non-interactive run skips the dialog and goes straight to
            // Execute with the controls' current values.
            DialogResult result = DialogResult.OK;

            try
            {
                // Initialize all of the controls
                InitializeForm();

                // Only put up a window if there the GX is executing in interactive mode
                if (CSYS.iInteractive() != 0)
                {
                    // Run form modally
                    result = ShowDialog();
                }
            }
            catch (ApplicationException ex)
            {
                // An ApplicationException with an empty message counts as a cancel, so Execute is
                // skipped without aborting.
                if (ex.Message.Length > 0)
                {
                    CSYS.Abort(ex.Message);
                }
                else
                {
                    result = DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                CSYS.Abort(string.Format(TranslateForm._n("Failure in the \"{0}\" GX.NET form ({1})"), Name, ex.Message));
            }

            // Call the GXs if the input screen was OK'd.
            if (result == DialogResult.OK)
            {
                try
                {
                    Execute();
                }
                catch (Exception ex)
                {
                    // An exception with an empty message is dropped without any report.
                    if (ex.Message.Length > 0)
                    {
                        CSYS.Abort(ex.Message);
                    }
                }
            }
        }

        #region GX Execution Code

        ///<summary>
        /// Execute()
        /// </summary>	
        private void Execute()
        {
            string strINIError = String.Empty;

            // Validation repeats here because the non-interactive path never passes through the OK
            // button handler.
            if (!bValidateDialog(ref strINIError, false))
            {
                CSYS.Abort(strINIError);
            }

            // With no block selected, no output file is opened or written.
            if (comboBoxControlSelectedBlock.SelectedIndex >= 0)
            {
                // For example, -25 and 25 both yield cut offsets 0, -25 and 25, in that order; 0
                // yields the single offset 0.
                var yOffset = Math.Abs(editRealControlYOffset.CurrentValue());

                // The model is opened again from the path, independently of the instance
                // UpdateDialogControls opened and disposed.
                using (IGMSModel gms2dModel = GMSModel.Open(fileEditControlSourceModel.CurrentValue()))
                {
                    if (yOffset != 0.0)
                    {
                        WriteBlocksToXYZFile(gms2dModel,
                                             GetListOfSelectedBlocks(gms2dModel),
                                             new[] { 0, -yOffset, yOffset });
                    }
                    else
                    {
                        WriteBlocksToXYZFile(gms2dModel,
                                             GetListOfSelectedBlocks(gms2dModel),
                                             new double[] { 0 });
                    }
                }
            }
        }

        private IEnumerable<IGMSBlock> GetListOfSelectedBlocks(IGMSModel gms2dModel)
        {
            // Blocks are matched by exact name, so every block sharing the selected name is
            // written.
            return gms2dModel.BlockList.Where(c => c.Name == comboBoxControlSelectedBlock.CurrentValue());
        }

        private void WriteBlocksToXYZFile(IGMSModel gms2dModel, IEnumerable<IGMSBlock> blocks, double[] offsetsY)
        {
            // When nothing matches, the output file is never created or overwritten.
            if ((blocks != null) && (blocks.Count() > 0))
            {
                using (StreamWriter writer = new StreamWriter(fileEditControlOutputPolygon.CurrentValue()))
                {
                    // Counts blocks; each block's polygons share one line number.
                    int lineNumber = 0;

                    foreach (IGMSBlock block in blocks)
                    {
                        int version;

                        // Each block is disposed once its polygons are written, while the model is
                        // still open.
                        using (IGMSBlock tmpBlock = block)
                        {
                            // The polygon counter restarts for each block and runs across all of
                            // that block's offsets.
                            version = 0;

                            foreach (double offsetY in offsetsY)
                            {
                                // The polygons are cut at this Y offset within a fixed box of
                                // ±900000 on every axis.
                                Point3DPolylineList polygons = gms2dModel.GetPolygonsOfBlock(block, offsetY, new Volume(-900000, -900000, -900000, 900000, 900000, 900000));

                                if ((polygons != null) && (polygons.Count > 0))
                                {
                                    foreach (var polygon in polygons)
                                    {
                                        // A header line precedes each polygon's points.
                                        WriteLineInformation(writer, lineNumber, version);

                                        foreach (Point3D pt in polygon)
                                        {
                                            // Invariant culture keeps '.' as the decimal separator
                                            // whatever the locale, and each point becomes one X,
                                            // Y, Z row.
                                            writer.WriteLine(String.Format(CultureInfo.InvariantCulture, TranslateForm._n("{0}\t{1}\t{2}"), pt.X, pt.Y, pt.Z));
                                        }

                                        version++;
                                    }
                                }
                            }
                        }

                        lineNumber++;
                    }
                }
            }
        }

        private static void WriteLineInformation(StreamWriter writer, int line, int version)
        {
            // Version 0 gets no suffix, so a block's first polygon is headed just with its line
            // number.
            writer.WriteLine(TranslateForm._n("Line {0}{1}"), line, version > 0 ? String.Format(TranslateForm._n(".{0}"), version) : String.Empty);
        }

        #endregion GX Execution Code


        #region Event Handlers

        #region Buttons
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // On failed validation, setting DialogResult to None keeps the dialog open despite
                // the button's OK result.
                if (!bValidateDialog())
                {
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                {
                    // Exceptions with an empty message show no box but still keep the dialog open.
                    MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                CSYS.iClearErrAP();
                DialogResult = DialogResult.None;
            }
        }

        #endregion

        #endregion

        private void fileEditControlSourceModel_FileTextChanged(object sender, EventArgs e)
        {
            // Runs as the path text changes, so partial paths also arrive here.
            UpdateDialogControls(fileEditControlSourceModel.CurrentValue());
        }

        private void UpdateDialogControls(string modelFilename)
        {
            // Cleared first so names from a previously chosen model never remain.
            comboBoxControlSelectedBlock.Items.Clear();

            // A path that names no model file, such as a cleared or half-typed one, leaves the
            // list empty.
            if (!File.Exists(modelFilename))
            { return; }

            using (IGMSModel gms2dModel = GMSModel.Open(modelFilename))
            {
                // The name comparer makes Distinct keep one block per name.
                foreach (IGMSBlock block in gms2dModel.BlockList.Distinct(new GmsBlockNameComparer()))
                {
                    if (!String.IsNullOrWhiteSpace(block.Name))
                    {
                        comboBoxControlSelectedBlock.AddItem(block.Name);
                    }
                }

                // The offset field's unit label follows the model's coordinate system.
                editRealControlYOffset.Units = gms2dModel.CoordSys.AbbreviatedUnitName;
            }

            if (comboBoxControlSelectedBlock.Items.Count > 0)
            {
                // Selecting the first name makes SelectedIndex non-negative, which Execute
                // requires before writing anything.
                comboBoxControlSelectedBlock.SelectedIndex = 0;
            }
        }

        #region InitializeComponent

        /// <summary>
        /// Designer layout and event wiring. The AllFiles filters set here are overridden in the
        /// constructors.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelButtons = new Ixritra.GX.Controls.PanelControl();
            this.m_btnOK = new Ixritra.GX.Controls.ButtonControl();
            this.m_btnCancel = new Ixritra.GX.Controls.ButtonControl();
            this.fileEditControlSourceModel = new Ixritra.GX.Controls.FileEditControl();
            this.fileEditControlOutputPolygon = new Ixritra.GX.Controls.FileEditControl();
            this.comboBoxControlSelectedBlock = new Ixritra.GX.Controls.ComboBoxControl();
            this.labelControlSourceModel = new Ixritra.GX.Controls.LabelControl();
            this.labelControlOutputPolygon = new Ixritra.GX.Controls.LabelControl();
            this.labelControlSelectedBlock = new Ixritra.GX.Controls.LabelControl();
            this.editRealControlYOffset = new Ixritra.GX.Controls.EditRealControl();
            this.labelControlYOffset = new Ixritra.GX.Controls.LabelControl();
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_panelButtons.Controls.Add(this.m_btnOK);
            this.m_panelButtons.Controls.Add(this.m_btnCancel);
            this.m_panelButtons.Location = new System.Drawing.Point(0, 128);
            this.m_panelButtons.Name = "m_panelButtons";
            this.m_panelButtons.Size = new System.Drawing.Size(384, 47);
            this.m_panelButtons.TabIndex = 8;
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.m_btnOK.Location = new System.Drawing.Point(210, 12);
            this.m_btnOK.Margin = new System.Windows.Forms.Padding(2, 10, 2, 5);
            this.m_btnOK.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnOK.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 0;
            this.m_btnOK.Text = "&OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(289, 12);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(2, 10, 2, 5);
            this.m_btnCancel.MaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.MinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.RealMaximumSize = new System.Drawing.Size(1000, 23);
            this.m_btnCancel.RealMinimumSize = new System.Drawing.Size(20, 23);
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 1;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // fileEditControlSourceModel
            // 
            this.fileEditControlSourceModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileEditControlSourceModel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fileEditControlSourceModel.BrowseQuery = "Select File(s)";
            this.fileEditControlSourceModel.DisplayOverwritePromptgDuringValidation = Ixritra.GX.Controls.DisplayOverwritePromptDuringValidationEnum.False;
            this.fileEditControlSourceModel.ErrorProviderBuddy = null;
            this.fileEditControlSourceModel.FileMustExist = Ixritra.GX.Controls.FileMustExistEnum.True;
            this.fileEditControlSourceModel.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[] {
        Ixritra.GX.Controls.Helpers.FileFilters.AllFiles};
            this.fileEditControlSourceModel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fileEditControlSourceModel.Location = new System.Drawing.Point(123, 14);
            this.fileEditControlSourceModel.Name = "fileEditControlSourceModel";
            this.fileEditControlSourceModel.Size = new System.Drawing.Size(241, 21);
            this.fileEditControlSourceModel.TabIndex = 1;
            this.fileEditControlSourceModel.FileTextChanged += new System.EventHandler(this.fileEditControlSourceModel_FileTextChanged);
            // 
            // fileEditControlOutputPolygon
            // 
            this.fileEditControlOutputPolygon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileEditControlOutputPolygon.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fileEditControlOutputPolygon.BrowseQuery = "Select File(s)";
            this.fileEditControlOutputPolygon.ErrorProviderBuddy = null;
            this.fileEditControlOutputPolygon.FileMustBeWriteable = Ixritra.GX.Controls.FileMustBeWriteableEnum.True;
            this.fileEditControlOutputPolygon.FileOpenSave = Ixritra.GX.Controls.FileOpenSaveEnum.Save;
            this.fileEditControlOutputPolygon.Filters = new Ixritra.GX.Controls.Helpers.FileFilters[] {
        Ixritra.GX.Controls.Helpers.FileFilters.AllFiles};
            this.fileEditControlOutputPolygon.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fileEditControlOutputPolygon.Location = new System.Drawing.Point(123, 64);
            this.fileEditControlOutputPolygon.Name = "fileEditControlOutputPolygon";
            this.fileEditControlOutputPolygon.Size = new System.Drawing.Size(241, 21);
            this.fileEditControlOutputPolygon.TabIndex = 5;
            // 
            // comboBoxControlSelectedBlock
            // 
            this.comboBoxControlSelectedBlock.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxControlSelectedBlock.DataSource = null;
            this.comboBoxControlSelectedBlock.DefaultValue = "";
            this.comboBoxControlSelectedBlock.ErrorProviderBuddy = null;
            this.comboBoxControlSelectedBlock.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBoxControlSelectedBlock.Force = true;
            this.comboBoxControlSelectedBlock.Location = new System.Drawing.Point(123, 39);
            this.comboBoxControlSelectedBlock.Name = "comboBoxControlSelectedBlock";
            this.comboBoxControlSelectedBlock.NameOrAlias = Ixritra.GX.Controls.ListItemEnum.Name;
            this.comboBoxControlSelectedBlock.Required = true;
            this.comboBoxControlSelectedBlock.Size = new System.Drawing.Size(241, 21);
            this.comboBoxControlSelectedBlock.TabIndex = 3;
            // 
            // labelControlSourceModel
            // 
            this.labelControlSourceModel.BuddyControl = this.fileEditControlSourceModel;
            this.labelControlSourceModel.Location = new System.Drawing.Point(14, 17);
            this.labelControlSourceModel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlSourceModel.Name = "labelControlSourceModel";
            this.labelControlSourceModel.Size = new System.Drawing.Size(75, 13);
            this.labelControlSourceModel.TabIndex = 0;
            this.labelControlSourceModel.Text = "Source model:";
            // 
            // labelControlOutputPolygon
            // 
            this.labelControlOutputPolygon.BuddyControl = this.fileEditControlOutputPolygon;
            this.labelControlOutputPolygon.Location = new System.Drawing.Point(14, 67);
            this.labelControlOutputPolygon.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlOutputPolygon.Name = "labelControlOutputPolygon";
            this.labelControlOutputPolygon.Size = new System.Drawing.Size(91, 13);
            this.labelControlOutputPolygon.TabIndex = 4;
            this.labelControlOutputPolygon.Text = "Output file name:";
            // 
            // labelControlSelectedBlock
            // 
            this.labelControlSelectedBlock.BuddyControl = this.comboBoxControlSelectedBlock;
            this.labelControlSelectedBlock.Location = new System.Drawing.Point(14, 42);
            this.labelControlSelectedBlock.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlSelectedBlock.Name = "labelControlSelectedBlock";
            this.labelControlSelectedBlock.Size = new System.Drawing.Size(35, 13);
            this.labelControlSelectedBlock.TabIndex = 2;
            this.labelControlSelectedBlock.Text = "Block:";
            // 
            // editRealControlYOffset
            // 
            this.editRealControlYOffset.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editRealControlYOffset.ErrorProviderBuddy = null;
            this.editRealControlYOffset.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.editRealControlYOffset.Location = new System.Drawing.Point(123, 89);
            this.editRealControlYOffset.MaximumLength = 32767;
            this.editRealControlYOffset.MinimumValue = 0D;
            this.editRealControlYOffset.Name = "editRealControlYOffset";
            this.editRealControlYOffset.Size = new System.Drawing.Size(241, 21);
            this.editRealControlYOffset.TabIndex = 7;
            this.editRealControlYOffset.Units = "m";
            // 
            // labelControlYOffset
            // 
            this.labelControlYOffset.BuddyControl = this.editRealControlYOffset;
            this.labelControlYOffset.Location = new System.Drawing.Point(14, 92);
            this.labelControlYOffset.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.labelControlYOffset.Name = "labelControlYOffset";
            this.labelControlYOffset.Size = new System.Drawing.Size(17, 13);
            this.labelControlYOffset.TabIndex = 6;
            this.labelControlYOffset.Text = "Y:";
            // 
            // ExtractBlockToXYZFile
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 175);
            this.Controls.Add(this.labelControlYOffset);
            this.Controls.Add(this.editRealControlYOffset);
            this.Controls.Add(this.labelControlSelectedBlock);
            this.Controls.Add(this.labelControlOutputPolygon);
            this.Controls.Add(this.labelControlSourceModel);
            this.Controls.Add(this.comboBoxControlSelectedBlock);
            this.Controls.Add(this.fileEditControlOutputPolygon);
            this.Controls.Add(this.fileEditControlSourceModel);
            this.Controls.Add(this.m_panelButtons);
            this.Name = "ExtractBlockToXYZFile";
            this.Text = "Extract Block Polygon from Profile Model";
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Treats two blocks as equal when their names are equal, so Distinct in
        /// UpdateDialogControls collapses same-named blocks.
        /// </summary>
        class GmsBlockNameComparer : IEqualityComparer<IGMSBlock>
        {
            public bool Equals(IGMSBlock b1, IGMSBlock b2)
            {
                if (Object.ReferenceEquals(b1, b2))
                {
                    return true;
                }

                // Exactly one null is unequal, since both-null was already caught by the reference
                // check.
                if (Object.ReferenceEquals(b1, null) || Object.ReferenceEquals(b2, null))
                {
                    return false;
                }

                return b1.Name == b2.Name;
            }

            public int GetHashCode(IGMSBlock block)
            {
                if (Object.ReferenceEquals(block, null))
                {
                    return 0;
                }

                // A null name hashes to 0, consistent with Equals treating two null names as
                // equal.
                return block.Name == null ? 0 : block.Name.GetHashCode();
            }
        }
    }
}
