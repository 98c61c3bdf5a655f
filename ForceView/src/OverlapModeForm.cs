/*
 * Collects CR and VR curve responses from the channel's parse event, keeps at most
 * CfmChannel.MemoryCount of them, and repaints on each new one. Painting copies the runs, adds the
 * learn curve last, and scales every curve to the window by the largest sample among them. Runs
 * are drawn in lime and the learn curve in white.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

namespace ForceView
{
    /// <summary>
    /// Overlap view of a channel: its last run curves drawn over one another and over the learn
    /// curve, scaled to the largest sample.
    /// </summary>
    public class OverlapModeForm : Form
    {
        private readonly CfmChannel _channel;
        private readonly List<ushort[]> _runs = new List<ushort[]>();

        public OverlapModeForm(CfmChannel channel)
        {
            _channel = channel;
            Text = Program.RM.GetString("DF_Overlap") + " - " + Program.NameOf(channel);
            ClientSize = new Size(600, 400);
            BackColor = Color.Black;
            DoubleBuffered = true;
            ResizeRedraw = true;
            channel.ObjectParsedInvoked += OnObjectParsedInvoked;
            // Closing unsubscribes the handler, so the channel stops calling into a closed form.
            FormClosed += (sender, e) => channel.ObjectParsedInvoked -= OnObjectParsedInvoked;
        }

        private void OnObjectParsedInvoked(object sender, object value)
        {
            var curve = value as ICurveResponse;
            // At least two samples are needed, because the x step divides by the length minus one.
            if (curve != null && (curve.Command == "CR" || curve.Command == "VR") && curve.Data.Length > 1)
            {
                _runs.Add(curve.Data);
                // Once the count passes the limit, the oldest run is dropped first.
                if (_runs.Count > CfmChannel.MemoryCount)
                {
                    _runs.RemoveAt(0);
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var curves = new List<ushort[]>(_runs);
            ICurveResponse learn = _channel.Memory.LearnCurve;
            if (learn != null && learn.Data.Length > 1)
            {
                curves.Add(learn.Data);
            }
            // Starting at 1 keeps the divisor nonzero when every sample is 0.
            int max = 1;
            foreach (ushort[] data in curves)
            {
                foreach (ushort v in data)
                {
                    max = Math.Max(max, v);
                }
            }
            for (int c = 0; c < curves.Count; c++)
            {
                ushort[] data = curves[c];
                var points = new PointF[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    // Example: width 600, 300 samples, height 400 and max 1000 put sample 299 at x
                    // 599, and a value of 500 at y 399 - 199.5 = 199.5.
                    points[i] = new PointF(i * (ClientSize.Width - 1f) / (data.Length - 1), ClientSize.Height - 1 - data[i] * (ClientSize.Height - 1f) / max);
                }
                // Only the learn curve, added after the runs, has an index at or past _runs.Count.
                e.Graphics.DrawLines(c < _runs.Count ? Pens.Lime : Pens.White, points);
            }
        }
    }
}
