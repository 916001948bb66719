// Stand-in for the forms framework's base form: loads its INI groups into the controls, validates
// the controls and carries the GX handle, help key and error provider.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;
using Ixritra.GX.Controls.Helpers;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// The base of the GX dialogs.
    /// </summary>
    public class BaseForm : TranslateForm
    {
        private readonly List<INI> inis = new List<INI>();
        private readonly ErrorProvider errorProvider = new ErrorProvider();
        private readonly int geo;

        public BaseForm()
        {
            errorProvider.ContainerControl = this;
        }

        /// <summary>A form built by the GX host, which passes its handle.</summary>
        public BaseForm(int iGeo) : this()
        {
            geo = iGeo;
        }

        public string HelpTopicID { get; set; }

        public ErrorProvider ControlErrorProvider
        {
            get { return errorProvider; }
        }

        internal void Register(INI ini)
        {
            if (!inis.Contains(ini))
            {
                inis.Add(ini);
            }
        }

        /// <summary>Loads every INI group's stored values, or defaults, into the controls.</summary>
        protected virtual void InitializeForm()
        {
            // Paths are committed once every group is loaded, so that a later group bound to the
            // same controls does not overwrite what the path's handlers set.
            List<FileEditControl> files = Descendants(this).OfType<FileEditControl>().ToList();
            files.ForEach(f => f.Held = true);
            try
            {
                foreach (INI ini in inis)
                {
                    ini.RefreshControls();
                }
            }
            finally
            {
                files.ForEach(f => f.Held = false);
            }
        }

        /// <summary>
        /// Validates the framework controls of the form; appends their messages to
        /// <paramref name="strINIError"/>. True when all are valid.
        /// </summary>
        public virtual bool bValidateDialog(ref string strINIError, bool bUseErrorProvider)
        {
            bool valid = true;
            foreach (Control control in Descendants(this))
            {
                IValidatedControl checkedControl = control as IValidatedControl;
                if (checkedControl == null)
                {
                    continue;
                }
                string error = checkedControl.ValidationError();
                if (bUseErrorProvider)
                {
                    errorProvider.SetError(checkedControl.ErrorProviderBuddy ?? control, error ?? string.Empty);
                }
                if (error != null)
                {
                    valid = false;
                    strINIError += error + Environment.NewLine;
                }
            }
            return valid;
        }

        /// <summary>Validates with the error provider and shows the errors; false keeps the dialog open.</summary>
        public bool bValidateDialog()
        {
            string errors = string.Empty;
            if (bValidateDialog(ref errors, true))
            {
                return true;
            }
            CSYS.DisplayMessage(Text, errors);
            return false;
        }

        protected void StartGrowFormDuringTranslation()
        {
        }

        /// <summary>Translates the caption and the controls' text (unchanged by the stand-in).</summary>
        protected void TranslateControls()
        {
            Text = _(Text);
            foreach (Control control in Descendants(this))
            {
                if (control is Label || control is ButtonBase || control is GroupBox)
                {
                    control.Text = _(control.Text);
                }
            }
        }

        protected void EndGrowFormDuringTranslation()
        {
        }

        public string CreateGXFailureMessage(string message)
        {
            return string.Format("Failure in the \"{0}\" GX.NET form ({1})", Name, message);
        }

        /// <summary>Translates user text: returned unchanged.</summary>
        protected string _(string s)
        {
            return Ixritra.Desktop.GXNet.LanguageUtil.Translate(s, GetType());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                errorProvider.Dispose();
            }
            base.Dispose(disposing);
        }

        internal static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
