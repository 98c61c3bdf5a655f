/*
 * Moves the signature capture values between a channel's settings and the page's controls:
 * LoadValues fills the controls, the user edits them within the ranges set in the constructor, and
 * UpdateValues casts them back. Both methods hand any exception to TriggerExceptionThrownException
 * instead of throwing it. Export reads only the controls, so it shows the last load or edit, not
 * the settings themselves.
 */
using System;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Controller
{
    /// <summary>
    /// Signature capture page: pre-trigger, duration and start level of the capture, the start
    /// filter, and the edge and timeout of the external trigger. Filter, edge and timeout are read
    /// and written only for ChannelSettings and hidden on a Cfm2100, whose NT settings lack the
    /// first two and show the timeout on the interface page.
    /// </summary>
    public class SignatureCaptureController : ControllerBase
    {
        private ComboBox _cbEdge;
        private Label _lblTimeout, _lblEdge, _lblFilter, _lblStartLevel, _lblDuration, _lblPreTrigger;
        private NumericUpDown _numPreTrigger, _numDuration, _numStartLevel, _numTimeout, _numFilter;
        private GroupBox _grpExternal;
        private Panel _pnl3g;

        public SignatureCaptureController(Control parent)
            : base(parent)
        {
            // Times are four hex digits in ms, the start level is a percentage.
            SetNumbericUpDown(_numPreTrigger, 1, 0, 65535, 0);
            SetNumbericUpDown(_numDuration, 1, 0, 65535, 0);
            SetNumbericUpDown(_numFilter, 1, 0, 65535, 0);
            SetNumbericUpDown(_numTimeout, 1, 0, 65535, 0);
            // 100 is a full percentage; the 65535 above is 0xFFFF, the largest value four hex
            // digits hold.
            SetNumbericUpDown(_numStartLevel, 1, 0, 100, 0);

            // Only these two edges are offered; LoadValues selects by the boxed enum value, so a
            // stored edge other than these matches neither item.
            _cbEdge.Items.Add(TriggerEdge.Disabled);
            _cbEdge.Items.Add(TriggerEdge.RisingEdge);
        }

        public override string ToString()
        {
            return CfmOps.RM.GetString("set_SignatureCapture");
        }

        public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            // If a SetValue throws, the remaining steps are skipped: controls set before it show
            // the new channel, and the rest still show the previous one. Other IChannelSettings
            // types leave timeout, filter and edge as they were.
            try
            {
                SetValue(_numPreTrigger, cs.TrigPreTrigTime);
                SetValue(_numDuration, cs.TrigDurationTime);
                SetValue(_numStartLevel, cs.TrigIntStartLevel);
                ChannelSettings settings = cs as ChannelSettings;
                if (settings != null)
                {
                    SetValue(_numTimeout, settings.TrigExtTimeout);
                    SetValue(_numFilter, settings.TrigIntFilter);
                    _cbEdge.SelectedItem = settings.TrigExtEdge;
                }
            }
            catch (Exception e)
            {
                TriggerExceptionThrownException(e);
            }
        }

        protected override void Setup(CfmType type)
        {
            // The aliases Cfm1500, CfmIo, SRS01 and HT equal Cfm2100, so they hide the same
            // controls; any other type makes them visible again.
            _pnl3g.Visible = type != CfmType.Cfm2100;
            _grpExternal.Visible = type != CfmType.Cfm2100;
        }

        protected override void SetLabelTags()
        {
            _lblPreTrigger.Tag = "RT_PreTrigger";
            _lblDuration.Tag = "set_MI_Duration";
            _lblStartLevel.Tag = "set_SC_StartLevel";
            _lblFilter.Tag = "set_SC_Filter";
            _grpExternal.Tag = "set_SC_External";
            _lblEdge.Tag = "set_SC_Edge";
            _lblTimeout.Tag = "set_SC_Timeout";
        }

        public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // Each explicit conversion from decimal drops any fraction and throws
                // OverflowException for a value outside the target type; the catch then leaves
                // every later field unwritten.
                cs.TrigPreTrigTime = (uint)_numPreTrigger.Value;
                cs.TrigDurationTime = (uint)_numDuration.Value;
                cs.TrigIntStartLevel = (ushort)_numStartLevel.Value;
                ChannelSettings settings = cs as ChannelSettings;
                if (settings != null)
                {
                    settings.TrigExtTimeout = (uint)_numTimeout.Value;
                    settings.TrigIntFilter = (uint)_numFilter.Value;
                    // With no edge selected, the stored edge is kept rather than overwritten.
                    if (_cbEdge.SelectedItem != null)
                        settings.TrigExtEdge = (TriggerEdge)_cbEdge.SelectedItem;
                }
            }
            catch (Exception e)
            {
                TriggerExceptionThrownException(e);
            }
        }

        public override string[,] Export()
        {
            // Filter, edge and timeout rows are exported for every device type, even when Setup
            // hid them on a Cfm2100; an unselected edge exports as an empty string.
            string[,] str =
            {
                { _lblPreTrigger.Text, _numPreTrigger.Value.ToString() },
                { _lblDuration.Text, _numDuration.Value.ToString() },
                { _lblStartLevel.Text, _numStartLevel.Value.ToString() },
                { _lblFilter.Text, _numFilter.Value.ToString() },
                { _lblEdge.Text, _cbEdge.SelectedItem == null ? "" : _cbEdge.SelectedItem.ToString() },
                { _lblTimeout.Text, _numTimeout.Value.ToString() }
            };
            return str;
        }
    }
}
