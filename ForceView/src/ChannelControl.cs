using System;
using System.Globalization;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Imaging;
using Talrenix.PcControls;
using Talrenix.Utilities;

namespace ForceView
{
    /// <summary>
    /// A channel's page in the device window: its curve image, the three trends and the
    /// counters, and the batch of an automatic tolerance calculation while one runs.
    /// </summary>
    public class ChannelControl : UserControl, ITranslatable
    {
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Margin = Padding.Empty };
        private readonly CounterControl _counterControl = new CounterControl { Dock = DockStyle.Fill };
        private ATCControl _atcControl;

        public ChannelControl(DeviceForm deviceForm, CfmChannel channel)
        {
            DeviceForm = deviceForm;
            CfmChannel = channel;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            for (int i = 0; i < 3; i++)
            {
                _table.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33F));
            }
            _table.RowStyles.Add(new RowStyle(SizeType.Absolute, 100F));
            Controls.Add(_table);
            RestoreParentControls();
            channel.ObjectParsedInvoked += OnObjectParsedInvoked;
            Disposed += (sender, e) => channel.ObjectParsedInvoked -= OnObjectParsedInvoked;
        }

        public event Action RaiseEvent_ATCComplete;
        public event Action<bool> RaiseEvent_CancelATC;

        public CfmChannel CfmChannel { get; private set; }

        public DeviceForm DeviceForm { get; private set; }

        public PopupForm PopupForm { get; set; }

        public CounterControl CounterControl
        {
            get { return _counterControl; }
        }

        /// <summary>Null while no batch runs on the channel.</summary>
        public ATCControl ATCControl
        {
            get { return _atcControl; }
        }

        /// <summary>The samples kept of the last batch, for its report.</summary>
        public int ATCSampleCount { get; set; }

        public void OnPopupDisposed(object sender, EventArgs e)
        {
            PopupForm = null;
        }

        /// <summary>Takes the channel's curve image, trends and counters back from a tile or the zoom view.</summary>
        public void RestoreParentControls()
        {
            CfmChannel.CurveImage.Dock = DockStyle.Fill;
            _table.Controls.Add(CfmChannel.CurveImage, 0, 0);
            _table.SetRowSpan(CfmChannel.CurveImage, 3);
            for (int t = 0; t < CfmChannel.Trends.Count; t++)
            {
                CfmChannel.Trends[t].Dock = DockStyle.Fill;
                _table.Controls.Add(CfmChannel.Trends[t], 1, t);
            }
            _table.Controls.Add(_counterControl, 0, 3);
        }

        /// <summary>A new log shows the reading labels on the trends.</summary>
        public void StartLogMode()
        {
            foreach (TrendGraph t in CfmChannel.Trends)
            {
                t.Decorators -= TrendGraphDecorators.DrawReadingLabels;
                t.Decorators += TrendGraphDecorators.DrawReadingLabels;
                t.Invalidate();
            }
        }

        /// <summary>
        /// A log started with a batch size on the model starts the channel's batch; a log that
        /// stops while the batch runs cancels it with a report.
        /// </summary>
        public void SetLogMode(CfmLogState state)
        {
            var model = CfmChannel.CfmModel;
            if (state == CfmLogState.On && model.BatchValue > 0 && _atcControl == null)
            {
                CfmChannel.ATC_Reset();
                CfmChannel.BatchValue = model.BatchValue;
                ATCControlShow(true);
            }
            else if (state == CfmLogState.Off && _atcControl != null)
            {
                OnATCCancel(true);
            }
        }

        public void ATCControlShow(bool show)
        {
            if (show && _atcControl == null)
            {
                _atcControl = new ATCControl(this) { Dock = DockStyle.Fill };
                _table.Controls.Add(_atcControl, 1, 3);
            }
            else if (!show && _atcControl != null)
            {
                _atcControl.Dispose();
                _atcControl = null;
            }
        }

        /// <summary>After the report has reset the channel's batch.</summary>
        public void ResetModeATC()
        {
            ATCControlShow(false);
        }

        /// <summary>Ends the batch before it is full: the device form works out what was taken, then logging stops.</summary>
        public void OnATCCancel(bool generateReport)
        {
            if (RaiseEvent_CancelATC != null)
            {
                RaiseEvent_CancelATC(generateReport);
            }
            if (!generateReport)
            {
                CfmChannel.ATC_Reset();
            }
            StopBatchLog();
        }

        private void OnObjectParsedInvoked(object sender, object value)
        {
            var curve = value as ICurveResponse;
            if (curve == null)
            {
                return;
            }
            _counterControl.UpdateCounters(curve);
            if (_atcControl != null)
            {
                // The channel adds the sample after this event, so the batch is looked at afterwards.
                BeginInvoke((MethodInvoker)OnATCSample);
            }
        }

        /// <summary>The batch completes when every channel of the model running one has all its samples.</summary>
        private void OnATCSample()
        {
            if (_atcControl == null)
            {
                return;
            }
            _atcControl.UpdateSamples();
            bool complete = DeviceForm.ChannelControls.TrueForAll(cc => cc.ATCControl == null
                || cc.CfmChannel.CfmModel != CfmChannel.CfmModel
                || cc.CfmChannel.AtcSampleCount >= cc.CfmChannel.BatchValue);
            if (complete)
            {
                if (RaiseEvent_ATCComplete != null)
                {
                    RaiseEvent_ATCComplete();
                }
                StopBatchLog();
            }
        }

        private void StopBatchLog()
        {
            var model = CfmChannel.CfmModel;
            model.BatchValue = 0;
            if (model.State.LogState == CfmLogState.On)
            {
                model.LogStop(true);
            }
        }

        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            _counterControl.Translate(resources, culture);
            if (_atcControl != null)
            {
                _atcControl.Translate(resources, culture);
            }
        }
    }
}
