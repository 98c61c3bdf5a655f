/*
 * Binds a settings page's WinForms controls to channel, hardware and device settings. A derived
 * controller fills its controls from settings in LoadValues, writes them back in UpdateValues and
 * flattens them to label/value rows in Export, while ResetDefaults reuses LoadValues with the
 * default settings objects. Setup takes a device model, records its board id, lets the derived
 * class adapt through the virtual Setup hooks, then tags labels with resource keys and translates
 * them. Derived classes report caught errors through the ExceptionThrown event instead of letting
 * them escape.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Utilities;
using Talrenix.Cfm.Imaging;

namespace Talrenix.Cfm.Controller
{
    public abstract class ControllerBase : Talrenix.Utilities.ITranslatable
    {

        #region fields

        /// <summary>
        /// Container the controller was built over; exposed read-only through ParentControl.
        /// </summary>
        protected Control parent;
        private BoardId _boardid;

        #endregion

        #region events

        public event TypedEventHandler<Exception> ExceptionThrown;

        #endregion

        #region properties

        protected BoardId BoardId { get { return _boardid; } }

        public bool IsBoardID_CFM1000 { get; set; }

        public Control ParentControl { get { return parent; } }

        #endregion

        protected ControllerBase(Control parent)
        {
            // Must run first: derived constructors use their control fields as soon as
            // base(parent) returns and never assign them themselves.
            ReflectionCache.SetFields(this, parent);

            this.parent = parent;
        }

        /// <summary>
        /// Raises ExceptionThrown only when a handler is attached; with no subscriber the exception
        /// is dropped.
        /// </summary>
        protected void TriggerExceptionThrownException(Exception e)
        {
            if (ExceptionThrown != null)
                ExceptionThrown(this, e);
        }

        #region methods

        #region abstract

        public abstract void LoadValues(
            IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds
            );
            

        /// <summary>
        /// Loading the shared default instances through the derived LoadValues brings every control
        /// back to its default value.
        /// </summary>
        public void ResetDefaults()
        {
            LoadValues(
                ChannelSettings.Default, 
                HardwareSettings.Default, 
                DeviceSettings.Default
                );
        }

        public abstract void UpdateValues(
            IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds
            );

        protected abstract void SetLabelTags();

        public abstract string[,] Export();

        #endregion

        /// <summary>
        /// Only the increment is clamped, to at least 1: 0.5 becomes 1, while 5 stays 5. Minimum
        /// and maximum are taken as given.
        /// </summary>
        protected void SetNumbericUpDown(NumericUpDown num, decimal increment, decimal minimum, decimal maximum, int decimalplaces)
        {
            if (num == null)
                return;
            num.Increment = increment < 1M ? 1M : increment;
            num.Minimum = minimum;
            num.Maximum = maximum;
            num.DecimalPlaces = decimalplaces;
        }

        /// <summary>
        /// Clamps into the control's current range before assigning. With Minimum 1 and Maximum 20,
        /// a value of 25 is stored as 20 and 0 as 1. The range must already be set when this is
        /// called.
        /// </summary>
        protected static void SetValue(NumericUpDown num, decimal value, decimal defaultvalue = 0M, decimal increment = 1M)
        {
            if (num == null)
                return;
            num.Increment = increment;
            if (value < num.Minimum)
                value = num.Minimum;
            else if (value > num.Maximum)
                value = num.Maximum;
            num.Value = value;
        }

        /// <summary>
        /// The order matters: the type hook runs before the style and device hooks, and label tags
        /// are set after all hooks and just before translation.
        /// </summary>
        public void Setup(CfmDeviceModel model)
        {
            // With no memory id the board id keeps its earlier value and IsBoardID_CFM1000 is not
            // changed.
            if (model.Memory.Id != null)
            {
                _boardid = model.Memory.Id.BoardID;
                IsBoardID_CFM1000 = _boardid == BoardId.NT_35089_05;
            }
            Setup(model.CfmType);

            if (model.CfmType != CfmType.Cfm2000)
            {
                // The analysis-style and device hooks run only for these two device-settings types
                // and never for a Cfm2000.
                if (model.Memory.DeviceSettings is DeviceSettings || model.Memory.DeviceSettings is DeviceSettingsNT)
                {
                    Setup(model.AnalysisStyle);
                    Setup();
                }
            }           
            SetLabelTags();
            // Relies on SetLabelTags having just run, since only tagged controls get text.
            TranslateLabels(CfmOps.RM);
        }

        protected virtual void Setup(AnalysisStyle analysis)
        { }

        protected virtual void Setup(CfmType type)
        { }

        protected virtual void Setup()
        { }

        public virtual void Translate(Talrenix.Utilities.ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            TranslateLabels(resources);
        }

        private void TranslateLabels(Talrenix.Utilities.ResourceManager resources)
        {
            TranslateLabels(resources, this);
        }

        /// <summary>
        /// Walks the object's private instance fields and, for each one holding a Control with a
        /// Tag, sets its Text to the resource string keyed by that Tag. Fields that are null, not
        /// controls or untagged are skipped. Internal and static so other classes can translate
        /// their own control fields the same way.
        /// </summary>
        internal static void TranslateLabels(Talrenix.Utilities.ResourceManager resources, object o)
        {
            foreach (var field in ReflectionCache.GetPrivateInstanceFields(o.GetType()))
            {
                var control = field.GetValue(o) as Control;
                if (control == null || control.Tag == null)
                    continue;
                control.Text = resources.GetString(control.Tag.ToString());
            }
        }

        #endregion
    }
}
