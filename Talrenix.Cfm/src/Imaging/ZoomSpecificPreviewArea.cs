using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>
    /// The span Index..Index + Count of the capture with the trigger lines: pulse, start and end
    /// are sample indices, the trigger is a level. Pressing or dragging the left button places the
    /// line of the active tool (TriggerLines; ToolIndex 0, 1, 2 picks pulse, start or end).
    /// </summary>
    public class ZoomSpecificPreviewArea : ZoomPreviewArea
    {
        private static readonly Pen[] LinePens = { Pens.Purple, Pens.Green, Pens.Red, Pens.Orange };
        private static readonly Pen[] ConfigPens = { Pens.LightGray, Pens.LightGray, Pens.LightGray, Pens.LightGray };

        private RealtimeIndices _lines;
        private List<RealtimeIndices> _configs;
        private uint _adcFsv;

        public TriggerLine TriggerLines { get; set; }

        public int ToolIndex { get; set; }

        public RealtimeIndices CurrentIndices
        {
            get { return _lines; }
        }

        /// <summary>The lines placed so far; a line at 0 counts as not placed.</summary>
        public TriggerLine SelectedTriggerLines
        {
            get
            {
                TriggerLine lines = TriggerLine.None;
                if (_lines.Pulse != 0) lines |= TriggerLine.Pulse;
                if (_lines.Start != 0) lines |= TriggerLine.Start;
                if (_lines.End != 0) lines |= TriggerLine.End;
                if (_lines.Trigger != 0) lines |= TriggerLine.Trigger;
                return lines;
            }
        }

        public void Initialize(ushort[] data, int adcScale, uint adcFsv, ulong samplingPeriodUs)
        {
            this.data = data;
            this.adcScale = adcScale;
            _adcFsv = adcFsv;
            samplingPeriod = samplingPeriodUs;
        }

        /// <summary>Makes the configuration the current lines.</summary>
        public void Load(RealtimeIndices indices)
        {
            _lines = indices;
            _configs = null;
        }

        /// <summary>Shows every configuration in grey behind the current lines.</summary>
        public void Load(List<RealtimeIndices> configs)
        {
            _configs = configs;
        }

        public void ResetLines()
        {
            _lines.Clear();
            Invalidate();
        }

        /// <summary>
        /// The trigger level in percent of the ADC full scale and, in samples, the pre-trigger
        /// (start to the first sample at the trigger level), the duration (that sample to the end)
        /// and the timeout (pulse to end).
        /// </summary>
        public void ExtractValues(out double triggerLevel, out int pretrigger, out int duration, out int timeout)
        {
            int trigger = _lines.Start;
            while (trigger < _lines.End && (data[trigger] & 8191) < _lines.Trigger)
                trigger++;
            triggerLevel = 100.0 * _lines.Trigger / _adcFsv;
            pretrigger = trigger - _lines.Start;
            duration = _lines.End - trigger;
            timeout = _lines.End - _lines.Pulse;
        }

        protected override void PaintData(Graphics g)
        {
            int first, count;
            Span(out first, out count);
            DrawSamples(g, first, count);
            if (_configs != null)
                foreach (RealtimeIndices config in _configs)
                    DrawLines(g, config, first, count, ConfigPens);
            DrawLines(g, _lines, first, count, LinePens);
        }

        private void DrawLines(Graphics g, RealtimeIndices lines, int first, int count, Pen[] pens)
        {
            int[] samples = { lines.Pulse, lines.Start, lines.End };
            for (int i = 0; i < samples.Length; i++)
            {
                if (samples[i] == 0)
                    continue;
                float x = XOf(samples[i], first, count);
                g.DrawLine(pens[i], x, 0, x, Height);
            }
            if (lines.Trigger != 0)
                g.DrawLine(pens[3], 0, YOf(lines.Trigger), Width, YOf(lines.Trigger));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Place(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Place(e);
            base.OnMouseMove(e);
        }

        private void Place(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || Freeze || data == null || TriggerLines == TriggerLine.None)
                return;
            if (TriggerLines == TriggerLine.Trigger)
            {
                _lines.Trigger = Math.Max(0, (int)((long)(Height - 1 - e.Y) * adcScale / Math.Max(1, Height - 1)));
            }
            else
            {
                int first, count;
                Span(out first, out count);
                int sample = Math.Max(0, Math.Min(data.Length - 1, SampleAt(e.X, first, count)));
                if (ToolIndex == 0)
                    _lines.Pulse = sample;
                else if (ToolIndex == 1)
                    _lines.Start = sample;
                else
                    _lines.End = sample;
            }
            Invalidate();
        }
    }
}
