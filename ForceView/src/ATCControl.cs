using System;
using System.Globalization;
using System.Windows.Forms;
using Talrenix.Utilities;

namespace ForceView
{
    /// <summary>
    /// Shown on a channel while an automatic tolerance calculation batch runs: the samples taken
    /// of the batch, a button that drops the last kept sample and one that stops the batch.
    /// </summary>
    public class ATCControl : UserControl, ITranslatable
    {
        private readonly ChannelControl _owner;
        private readonly Label _lblSamples = new Label { AutoSize = true, Dock = DockStyle.Top };
        private readonly Button _btnDelete = new Button { AutoSize = true };
        private readonly Button _btnStop = new Button { AutoSize = true };

        public ATCControl(ChannelControl owner)
        {
            _owner = owner;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
            buttons.Controls.Add(_btnDelete);
            buttons.Controls.Add(_btnStop);
            Controls.Add(buttons);
            Controls.Add(_lblSamples);
            _btnDelete.Click += OnDelete;
            _btnStop.Click += (sender, e) => _owner.OnATCCancel(true);
            Translate(Program.RM, ResourceManager.CultureInfo);
        }

        /// <summary>Every sample taken in the batch, the deleted ones included.</summary>
        public int SampleCount { get; private set; }

        public int DeletedCount { get; private set; }

        internal void UpdateSamples()
        {
            SampleCount = _owner.CfmChannel.AtcSampleCount + DeletedCount;
            _lblSamples.Text = string.Format("{0} = {1} / {2}", Program.RM.GetString("ATC_SampleCount"),
                _owner.CfmChannel.AtcSampleCount, _owner.CfmChannel.BatchValue);
        }

        private void OnDelete(object sender, EventArgs e)
        {
            for (int i = SampleCount - 1; i >= 0; i--)
            {
                if (_owner.CfmChannel.DeleteATCCurveSample(i))
                {
                    DeletedCount++;
                    break;
                }
            }
            UpdateSamples();
        }

        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            _btnDelete.Text = resources.GetString("UM_Remove", culture);
            _btnStop.Text = resources.GetString("ATC_Stop", culture);
            UpdateSamples();
        }
    }
}
