using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Controller;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>
    /// Base of the realtime zoom areas. Each draws a capture of raw samples (13 bits of amplitude,
    /// the input bits above them) around the span Index..Index + Count, and raises PositionChanged
    /// when the user moves that span.
    /// </summary>
    public abstract class ZoomPreviewArea : Control
    {
        protected ushort[] data;
        protected int adcScale = 1;
        protected ulong samplingPeriod;

        public event EventHandler<HightlightEventArgs> PositionChanged;

        public int Index { get; set; }

        public int Count { get; set; }

        /// <summary>A frozen area ignores the mouse.</summary>
        public bool Freeze { get; set; }

        protected ZoomPreviewArea()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected abstract void PaintData(Graphics g);

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            if (data != null && data.Length > 1)
                PaintData(e.Graphics);
        }

        /// <summary>Raises PositionChanged for a span of count samples kept inside the capture.</summary>
        protected void MoveSpan(int index, int count)
        {
            index = Math.Max(0, Math.Min(index, data.Length - count));
            if (PositionChanged != null)
                PositionChanged(this, new HightlightEventArgs(index, count));
        }

        /// <summary>Index and Count clipped to the capture.</summary>
        protected void Span(out int first, out int count)
        {
            first = Math.Max(0, Math.Min(Index, data.Length - 2));
            count = Math.Max(2, Math.Min(Count, data.Length - first));
        }

        protected int SampleAt(int x, int first, int count)
        {
            return first + (int)((long)x * count / Math.Max(1, Width));
        }

        protected float XOf(int sample, int first, int count)
        {
            return (sample - first) * (float)Width / count;
        }

        protected float YOf(int level)
        {
            return Height - 1 - (Height - 1) * (float)level / adcScale;
        }

        /// <summary>Draws y(sample) across the width, at most about one point per pixel.</summary>
        protected void DrawTrace(Graphics g, Pen pen, int first, int count, Func<int, float> y)
        {
            int step = Math.Max(1, count / Math.Max(1, Width));
            var line = new List<PointF>();
            for (int i = first; i < first + count; i += step)
                line.Add(new PointF(XOf(i, first, count), y(i)));
            if (line.Count > 1)
                g.DrawLines(pen, line.ToArray());
        }

        /// <summary>Draws the amplitude of the samples and the times of both ends in ms.</summary>
        protected void DrawSamples(Graphics g, int first, int count)
        {
            DrawTrace(g, Pens.Blue, first, count, i => YOf(data[i] & 8191));
            string end = RealtimeController.SampleToMilliseconds(first + count, samplingPeriod) + " ms";
            g.DrawString(RealtimeController.SampleToMilliseconds(first, samplingPeriod) + " ms", Font, Brushes.Black, 0, Height - Font.Height);
            g.DrawString(end, Font, Brushes.Black, Width - g.MeasureString(end, Font).Width, Height - Font.Height);
        }
    }
}
