// Stand-in for the forms framework's INI component: binds a group of the parameter store to the
// controls of a form.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using GeoEngine.Core.GXNet;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A parameter of an INI group: its key, default and the control showing it (null = none).
    /// </summary>
    public abstract class Parameter
    {
        public Control BuddyControl { get; set; }

        public string HelpDescription { get; set; }

        public string Name { get; set; }

        /// <summary>The stored value as text, or null when unset or dummy.</summary>
        internal abstract string Stored(string group);

        internal abstract string DefaultText { get; }

        /// <summary>Stores a value given as text; text that is not a value stores a blank.</summary>
        internal abstract void Store(string group, string text);
    }

    public class IntParameter : Parameter
    {
        public IntParameter()
        {
            DefaultValue = CSYS.iDUMMY;
        }

        public int DefaultValue { get; set; }

        internal override string DefaultText
        {
            get { return ParameterText.FormatInt(DefaultValue); }
        }

        internal override string Stored(string group)
        {
            return CSYS.iExistInt(group, Name) == 1 && CSYS.iGetInt(group, Name) != CSYS.iDUMMY ? ParameterText.FormatInt(CSYS.iGetInt(group, Name)) : null;
        }

        internal override void Store(string group, string text)
        {
            int value;
            if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                CSYS.SetInt(group, Name, value);
            }
            else
            {
                CSYS.SetString(group, Name, string.Empty);
            }
        }
    }

    public class RealParameter : Parameter
    {
        public RealParameter()
        {
            DefaultValue = CSYS.rDUMMY;
        }

        public double DefaultValue { get; set; }

        internal override string DefaultText
        {
            get { return ParameterText.FormatReal(DefaultValue); }
        }

        internal override string Stored(string group)
        {
            return CSYS.iExistReal(group, Name) == 1 && CSYS.rGetReal(group, Name) != CSYS.rDUMMY ? ParameterText.FormatReal(CSYS.rGetReal(group, Name)) : null;
        }

        internal override void Store(string group, string text)
        {
            double value;
            if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                CSYS.SetReal(group, Name, value);
            }
            else
            {
                CSYS.SetString(group, Name, string.Empty);
            }
        }
    }

    public class StringParameter : Parameter
    {
        public StringParameter()
        {
            DefaultValue = string.Empty;
        }

        public string DefaultValue { get; set; }

        internal override string DefaultText
        {
            get { return DefaultValue ?? string.Empty; }
        }

        internal override string Stored(string group)
        {
            string value = string.Empty;
            CSYS.GtString(group, Name, ref value);
            return CSYS.iExistString(group, Name) == 1 && value.Length > 0 ? value : null;
        }

        internal override void Store(string group, string text)
        {
            CSYS.SetString(group, Name, text);
        }
    }

    /// <summary>A colour parameter; no form uses one.</summary>
    public class GSColorParameter
    {
    }

    /// <summary>
    /// Binds the parameters of one group to their buddy controls.
    /// </summary>
    public class INI : Component
    {
        private ContainerControl containerControl;

        public INI(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
            IntParameters = new IntParameter[0];
            RealParameters = new RealParameter[0];
            StringParameters = new StringParameter[0];
            GSColorParameters = new GSColorParameter[0];
        }

        /// <summary>The form; a BaseForm loads the INI's values in InitializeForm.</summary>
        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set
            {
                containerControl = value;
                BaseForm form = value as BaseForm;
                if (form != null)
                {
                    form.Register(this);
                }
            }
        }

        public string GroupName { get; set; }

        public IntParameter[] IntParameters { get; set; }

        public RealParameter[] RealParameters { get; set; }

        public StringParameter[] StringParameters { get; set; }

        public GSColorParameter[] GSColorParameters { get; set; }

        private Parameter[] All()
        {
            Parameter[] all = new Parameter[IntParameters.Length + RealParameters.Length + StringParameters.Length];
            IntParameters.CopyTo(all, 0);
            RealParameters.CopyTo(all, IntParameters.Length);
            StringParameters.CopyTo(all, IntParameters.Length + RealParameters.Length);
            return all;
        }

        /// <summary>Stored values, or defaults where unset, into the buddy controls.</summary>
        public void RefreshControls()
        {
            foreach (Parameter p in All())
            {
                if (p.BuddyControl != null)
                {
                    ParameterText.Set(p.BuddyControl, p.Stored(GroupName) ?? p.DefaultText);
                }
            }
        }

        /// <summary>
        /// As RefreshControls, and the default is also stored where the stored value is unset or
        /// dummy, for parameters with or without a buddy.
        /// </summary>
        public void SyncCurrentControlsToMatchDiskUseDefaultIfValueIsDummy()
        {
            foreach (Parameter p in All())
            {
                string value = p.Stored(GroupName);
                if (value == null)
                {
                    value = p.DefaultText;
                    p.Store(GroupName, value);
                }
                if (p.BuddyControl != null)
                {
                    ParameterText.Set(p.BuddyControl, value);
                }
            }
        }

        /// <summary>The buddy controls' values into the store; parameters without a buddy are left alone.</summary>
        public void SyncDiskToMatchCurrentControls()
        {
            foreach (Parameter p in All())
            {
                if (p.BuddyControl != null)
                {
                    p.Store(GroupName, ParameterText.Get(p.BuddyControl));
                }
            }
        }
    }

    /// <summary>
    /// A control that shows a parameter's value as text.
    /// </summary>
    internal interface IParameterControl
    {
        string ParameterValue { get; set; }
    }

    /// <summary>
    /// A control that checks its own value.
    /// </summary>
    internal interface IValidatedControl
    {
        /// <summary>The error, or null when the value is valid.</summary>
        string ValidationError();

        Control ErrorProviderBuddy { get; }
    }

    internal static class ParameterText
    {
        public static string FormatInt(int value)
        {
            return value == CSYS.iDUMMY ? string.Empty : value.ToString(CultureInfo.InvariantCulture);
        }

        public static string FormatReal(double value)
        {
            return value == CSYS.rDUMMY ? string.Empty : value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void Set(Control control, string text)
        {
            IParameterControl p = control as IParameterControl;
            if (p != null)
            {
                p.ParameterValue = text;
            }
            else
            {
                control.Text = text;
            }
        }

        public static string Get(Control control)
        {
            IParameterControl p = control as IParameterControl;
            return p != null ? p.ParameterValue : control.Text;
        }
    }
}
