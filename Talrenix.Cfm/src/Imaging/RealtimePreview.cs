using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>
    /// Live preview of the realtime points: the latest points scroll in from the right, one per
    /// pixel, scaled to MaxValue. While waiting for the trigger (orange) or retrieving the capture
    /// (green) a spinner turns one step on every Rotate.
    /// </summary>
    public class RealtimePreview : Control
    {
        private readonly List<int> _points = new List<int>();
        private int _angle;

        public bool WaitingForTrigger { get; set; }

        public bool Retrieving { get; set; }

        public uint MaxValue { get; set; }

        public RealtimePreview()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void AddPoint(RealtimePointResponse point)
        {
            _points.Add(point.Point & 8191);
            if (_points.Count > Width)
                _points.RemoveRange(0, _points.Count - Width);
        }

        public void Rotate()
        {
            _angle = (_angle + 30) % 360;
            Invalidate();
        }

        public void ClearPoints()
        {
            _points.Clear();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            if (_points.Count > 1 && MaxValue > 0)
            {
                var line = new PointF[_points.Count];
                int x = Width - _points.Count;
                for (int i = 0; i < line.Length; i++)
                    line[i] = new PointF(x + i, Height - 1 - (Height - 1) * (float)_points[i] / MaxValue);
                e.Graphics.DrawLines(Pens.Blue, line);
            }
            if (WaitingForTrigger || Retrieving)
            {
                using (var pen = new Pen(WaitingForTrigger ? Color.Orange : Color.Green, 3))
                    e.Graphics.DrawArc(pen, 4, 4, 16, 16, _angle, 270);
            }
        }
    }
}
