// Stand-ins for the forms framework's controls: Windows Forms controls with the framework's
// value, range and file rules, checked by BaseForm.bValidateDialog.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.Controls
{
    public enum FileMustExistEnum
    {
        Yes,
        No,
        True,
        False,
        NoCheck
    }

    public enum FileMustBeWriteableEnum
    {
        Yes,
        True,
        MustBeWriteable,
        ChoseToOverwrite
    }

    /// <summary>The browse dialog: Open (the default) or a save dialog.</summary>
    public enum FileOpenSaveEnum
    {
        Open,
        Save,
        True
    }

    public enum DisplayOverwritePromptDuringValidationEnum
    {
        None,
        False
    }

    public enum ListItemEnum
    {
        Name
    }

    /// <summary>A label; BuddyControl is the control it describes.</summary>
    public class LabelControl : Label
    {
        /// <summary>A label that sizes itself to its text.</summary>
        public LabelControl()
        {
            AutoSize = true;
        }

        public Control BuddyControl { get; set; }
    }

    /// <summary>A button with its designer size limits kept apart.</summary>
    public class ButtonControl : Button
    {
        private static readonly FieldInfo FormResult = typeof(Form).GetField("dialog_result", BindingFlags.Instance | BindingFlags.NonPublic);

        public Size RealMaximumSize { get; set; }

        public Size RealMinimumSize { get; set; }

        /// <summary>
        /// Runs the Click handlers while the modal form's DialogResult already holds the button's,
        /// as Windows Forms on .NET does, so that a handler setting it back to None keeps the
        /// dialog open; Mono would close the form as soon as DialogResult is set, before them.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            DialogResult result = DialogResult;
            if (form == null || !form.Modal || result == DialogResult.None || FormResult == null)
            {
                base.OnClick(e);
                return;
            }
            DialogResult = DialogResult.None;
            FormResult.SetValue(form, result);
            try
            {
                base.OnClick(e);
            }
            finally
            {
                DialogResult = result;
            }
            if (form.DialogResult == result)
            {
                FormResult.SetValue(form, DialogResult.None);
                form.DialogResult = result;
            }
        }
    }

    public class PanelControl : Panel
    {
    }

    public class GroupBoxControl : GroupBox
    {
    }

    /// <summary>
    /// A text box in a user control: the base of the framework's edit controls.
    /// </summary>
    public abstract class TextBoxControl : UserControl, IParameterControl, IValidatedControl
    {
        protected readonly TextBox textBox = new TextBox();

        protected TextBoxControl()
        {
            textBox.Dock = DockStyle.Fill;
            Controls.Add(textBox);
            Height = textBox.PreferredHeight;
        }

        /// <summary>The control that shows the error; null is the control itself.</summary>
        public Control ErrorProviderBuddy { get; set; }

        public GrowParentAnchorFamilyBehaviour GrowthAnchorFamilyBehaviour { get; set; }

        public string ParameterValue
        {
            get { return textBox.Text.Trim(); }
            set { textBox.Text = value ?? string.Empty; }
        }

        public abstract string ValidationError();

        /// <summary>A message for the INI error list, headed by the control's caption.</summary>
        public string FormatINIErrorString(string message)
        {
            return string.Format("{0}: {1}{2}", Caption(), message, Environment.NewLine);
        }

        protected string Caption()
        {
            Label label = ErrorProviderBuddy as Label;
            if (label == null && Parent != null)
            {
                label = Parent.Controls.OfType<LabelControl>().FirstOrDefault(l => l.BuddyControl == this);
            }
            return label != null ? label.Text.TrimEnd(':', ' ') : Name;
        }

        protected string RangeError(double value, double min, double max, bool minInclusive, bool maxInclusive, double dummy)
        {
            bool low = min != dummy && (minInclusive ? value < min : value <= min);
            bool high = max != dummy && (maxInclusive ? value > max : value >= max);
            if (!low && !high)
            {
                return null;
            }
            string lower = min != dummy ? string.Format(CultureInfo.InvariantCulture, "{0} {1}", minInclusive ? ">=" : ">", min) : null;
            string upper = max != dummy ? string.Format(CultureInfo.InvariantCulture, "{0} {1}", maxInclusive ? "<=" : "<", max) : null;
            return Caption() + ": the value must be " + string.Join(" and ", new[] { lower, upper }.Where(s => s != null));
        }
    }

    /// <summary>An integer box with an optional range; a value is required.</summary>
    public class EditIntControl : TextBoxControl
    {
        public EditIntControl()
        {
            DefaultValue = CSYS.iDUMMY;
            MaximumValue = CSYS.iDUMMY;
            MinimumValue = CSYS.iDUMMY;
            MaximumValueInclusive = true;
            MinimumValueInclusive = true;
        }

        public int DefaultValue { get; set; }

        public long MaximumLength
        {
            get { return textBox.MaxLength; }
            set { textBox.MaxLength = (int)Math.Min(value, int.MaxValue); }
        }

        public int MaximumValue { get; set; }

        public int MinimumValue { get; set; }

        public bool MaximumValueInclusive { get; set; }

        public bool MinimumValueInclusive { get; set; }

        public void SetValue(int value)
        {
            ParameterValue = ParameterText.FormatInt(value);
        }

        /// <summary>The value, or the integer dummy.</summary>
        public int CurrentValue()
        {
            int value;
            return int.TryParse(ParameterValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : CSYS.iDUMMY;
        }

        public override string ValidationError()
        {
            int value;
            if (!int.TryParse(ParameterValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return Caption() + ": an integer value is required";
            }
            return RangeError(value, MinimumValue, MaximumValue, MinimumValueInclusive, MaximumValueInclusive, CSYS.iDUMMY);
        }
    }

    /// <summary>A real number box with an optional range and unit label.</summary>
    public class EditRealControl : TextBoxControl
    {
        private readonly Label unitLabel = new Label();

        public EditRealControl()
        {
            DefaultValue = CSYS.rDUMMY;
            MaximumValue = CSYS.rDUMMY;
            MinimumValue = CSYS.rDUMMY;
            Required = true;
            unitLabel.Dock = DockStyle.Right;
            unitLabel.AutoSize = true;
            Controls.Add(unitLabel);
        }

        public double DefaultValue { get; set; }

        public double MaximumValue { get; set; }

        public double MinimumValue { get; set; }

        public long MaximumLength
        {
            get { return textBox.MaxLength; }
            set { textBox.MaxLength = (int)Math.Min(value, int.MaxValue); }
        }

        public Image ButtonImage { get; set; }

        /// <summary>The unit shown beside the value.</summary>
        public string Units
        {
            get { return unitLabel.Text; }
            set { unitLabel.Text = value ?? string.Empty; }
        }

        public bool Required { get; set; }

        /// <summary>The value, or the real dummy.</summary>
        public double CurrentValue()
        {
            double value;
            return double.TryParse(ParameterValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : CSYS.rDUMMY;
        }

        public double dGetValue()
        {
            return CurrentValue();
        }

        public void SetValue(double value)
        {
            ParameterValue = ParameterText.FormatReal(value);
        }

        public override string ValidationError()
        {
            if (ParameterValue.Length == 0)
            {
                return Required ? Caption() + ": a value is required" : null;
            }
            double value = CurrentValue();
            if (value == CSYS.rDUMMY)
            {
                return Caption() + ": a number is required";
            }
            return RangeError(value, MinimumValue, MaximumValue, true, true, CSYS.rDUMMY);
        }
    }

    /// <summary>A text box.</summary>
    public class EditStringControl : TextBoxControl
    {
        public EditStringControl()
        {
            DefaultValue = "Value";
        }

        public string DefaultValue { get; set; }

        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        public bool UsePasswordChars
        {
            get { return textBox.UseSystemPasswordChar; }
            set { textBox.UseSystemPasswordChar = value; }
        }

        public string CurrentValue()
        {
            return ParameterValue;
        }

        public override string ValidationError()
        {
            return null;
        }
    }

    /// <summary>
    /// A file name box with a browse button and the file rules: required, must exist, must be
    /// writeable. Several files are '|'-separated.
    /// </summary>
    public class FileEditControl : TextBoxControl
    {
        private readonly Button browse = new Button();

        private string committed = string.Empty;

        private bool held;

        private bool typing;

        public FileEditControl()
        {
            Required = true;
            FileMustExist = FileMustExistEnum.NoCheck;
            FileMustBeWriteable = FileMustBeWriteableEnum.ChoseToOverwrite;
            BrowseQuery = "Select File";
            browse.Text = "...";
            browse.Dock = DockStyle.Right;
            browse.Width = 30;
            browse.Click += Browse;
            Controls.Add(browse);
            textBox.KeyDown += (sender, e) => typing = true;
            textBox.TextChanged += (sender, e) =>
            {
                if (!held && !typing)
                {
                    Commit();
                }
            };
            textBox.Leave += (sender, e) =>
            {
                typing = false;
                Commit();
            };
        }

        /// <summary>
        /// Fires, before TextChanged, when a changed path is committed: set from code, the store or
        /// browse, or typed and the box left.
        /// </summary>
        public event EventHandler FileTextChanged;

        /// <summary>While true, a path set from code waits; false commits what changed meanwhile.</summary>
        internal bool Held
        {
            get { return held; }
            set
            {
                held = value;
                if (!held)
                {
                    Commit();
                }
            }
        }

        private void Commit()
        {
            if (textBox.Text != committed)
            {
                committed = textBox.Text;
                OnFileTextChanged(EventArgs.Empty);
                OnTextChanged(EventArgs.Empty);
            }
        }

        public FileMustExistEnum FileMustExist { get; set; }

        public FileMustBeWriteableEnum FileMustBeWriteable { get; set; }

        public FileOpenSaveEnum FileOpenSave { get; set; }

        public FileFilters[] Filters { get; set; }

        public bool Required { get; set; }

        public bool MultipleFiles { get; set; }

        public string BrowseQuery { get; set; }

        public DisplayOverwritePromptDuringValidationEnum DisplayOverwritePromptgDuringValidation { get; set; }

        /// <summary>The path as typed, qualifiers included.</summary>
        public string CurrentValue()
        {
            return ParameterValue;
        }

        /// <summary>The path without qualifiers; several paths stay '|'-separated.</summary>
        public string strFilePath()
        {
            return string.Join("|", Paths());
        }

        public void GetFilePath(ref string path)
        {
            path = strFilePath();
        }

        private string[] Paths()
        {
            string[] parts = MultipleFiles ? ParameterValue.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) : new[] { ParameterValue };
            return parts.Select(p => CSYS.StripQualifiers(p)).Where(p => p.Length > 0).ToArray();
        }

        protected virtual void OnFileTextChanged(EventArgs e)
        {
            EventHandler handler = FileTextChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public override string ValidationError()
        {
            string[] paths = Paths();
            if (paths.Length == 0)
            {
                return Required ? Caption() + ": a file name is required" : null;
            }
            foreach (string path in paths)
            {
                string local = CSYS.LocalPath(path);
                if ((FileMustExist == FileMustExistEnum.Yes || FileMustExist == FileMustExistEnum.True) && !File.Exists(local))
                {
                    return string.Format("{0}: the file \"{1}\" does not exist", Caption(), path);
                }
                if (FileMustBeWriteable != FileMustBeWriteableEnum.ChoseToOverwrite && !Writeable(local))
                {
                    return string.Format("{0}: the file \"{1}\" cannot be written", Caption(), path);
                }
            }
            return null;
        }

        private static bool Writeable(string path)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(directory))
            {
                return false;
            }
            return !File.Exists(path) || (File.GetAttributes(path) & FileAttributes.ReadOnly) == 0;
        }

        private void Browse(object sender, EventArgs e)
        {
            using (FileDialog dialog = FileOpenSave != FileOpenSaveEnum.Open ? (FileDialog)new SaveFileDialog() : new OpenFileDialog { Multiselect = MultipleFiles })
            {
                dialog.Title = BrowseQuery;
                dialog.Filter = Helpers.Filters.DialogFilter(Filters);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ParameterValue = string.Join("|", dialog.FileNames);
                }
            }
        }
    }

    /// <summary>A drop-down list; Required needs a selection.</summary>
    public class ComboBoxControl : ComboBox, IParameterControl, IValidatedControl
    {
        public Control ErrorProviderBuddy { get; set; }

        public string DefaultValue { get; set; }

        public bool Force { get; set; }

        public bool Required { get; set; }

        public ListItemEnum NameOrAlias { get; set; }

        public void AddItem(string item)
        {
            Items.Add(item);
        }

        /// <summary>The selected item's text, or the typed text.</summary>
        public string CurrentValue()
        {
            return SelectedItem != null ? SelectedItem.ToString() : Text;
        }

        public string ParameterValue
        {
            get { return CurrentValue(); }
            set
            {
                int i = FindStringExact(value ?? string.Empty);
                if (i >= 0)
                {
                    SelectedIndex = i;
                }
                else
                {
                    Text = value;
                }
            }
        }

        public string ValidationError()
        {
            return Required && string.IsNullOrEmpty(CurrentValue()) ? Name + ": a selection is required" : null;
        }
    }

    /// <summary>A list box whose items are dragged to another DragDropListBox.</summary>
    public class DragDropListBox : ListBox
    {
        public DragDropListBox()
        {
            AllowDrop = true;
            MouseDown += (sender, e) =>
            {
                if (SelectedItems.Count > 0)
                {
                    DoDragDrop(new DataObject(typeof(DragDropListBox).FullName, this), DragDropEffects.Move);
                }
            };
            DragEnter += (sender, e) =>
            {
                e.Effect = e.Data.GetDataPresent(typeof(DragDropListBox).FullName) ? DragDropEffects.Move : DragDropEffects.None;
            };
            DragDrop += (sender, e) =>
            {
                DragDropListBox source = e.Data.GetData(typeof(DragDropListBox).FullName) as DragDropListBox;
                if (source != null && source != this)
                {
                    source.MoveSelectedTo(this);
                }
            };
        }

        public bool AllowItemEditing { get; set; }

        internal void MoveSelectedTo(ListBox target)
        {
            object[] moved = SelectedItems.Cast<object>().ToArray();
            foreach (object item in moved)
            {
                Items.Remove(item);
                target.Items.Add(item);
            }
        }
    }

    /// <summary>Buttons that move the selected items between two lists.</summary>
    public class DragDropListBoxSelectionSpecifierControl : UserControl
    {
        public DragDropListBoxSelectionSpecifierControl()
        {
            // Placed, not docked: docked buttons give an auto-sized control no size.
            Button add = new Button { Text = ">", Bounds = new Rectangle(0, 0, 75, 23) };
            Button remove = new Button { Text = "<", Bounds = new Rectangle(0, 27, 75, 23) };
            add.Click += (sender, e) =>
            {
                if (InputListBox != null && OutputListBox != null)
                {
                    InputListBox.MoveSelectedTo(OutputListBox);
                }
            };
            remove.Click += (sender, e) =>
            {
                if (InputListBox != null && OutputListBox != null)
                {
                    OutputListBox.MoveSelectedTo(InputListBox);
                }
            };
            Controls.Add(remove);
            Controls.Add(add);
        }

        public DragDropListBox InputListBox { get; set; }

        public DragDropListBox OutputListBox { get; set; }
    }
}
