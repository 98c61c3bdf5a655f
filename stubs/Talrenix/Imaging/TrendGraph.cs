// Stand-in for the maker's Talrenix.Imaging library: a strip chart of a channel's last readings around its target and tolerance band.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talrenix.Imaging
{
    /// <summary>
    /// Draws into its state's bitmap, runs the decorators on it and copies it to the screen. The target
    /// line is in the middle and the tolerance lines a fixed share of the height above and below it, so
    /// each reading is scaled by the tolerance on its side. Either tolerance line can be dragged.
    /// </summary>
    public class TrendGraph : Control, IDecorator
    {
        private const float BandRatio = 0.3f;
        private const int PixelThreshold = 5;
        private const int ClassMarkHeight = 4;
        private const string AxisSample = "T: 00000 LB";

        private readonly TrendGraphState _state;
        private Color _titleBackground;
        private int _lowerMin, _lowerMax, _upperMin, _upperMax;
        private bool _dragUpper;
        private int _startLower, _startUpper;

        public TrendGraph(TrendGraphState state, string title)
        {
            _state = state;
            Title = title;
            CanDrag = true;

            Resize += OnResize;
            Paint += OnPaint;
            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
        }

        public event EventHandler<DecoratorEventArgs> Decorators;
        /// <summary>Raised when a drag ends with new limits; a handler that cancels reverts them.</summary>
        public event EventHandler<DragEventArgs> Dragged;

        public State State { get { return _state; } }
        public string Title { get; set; }
        public TrendGraphType TrendGraphType { get; set; }
        /// <summary>True when the readings are tenths of a percent, false when they are in EU.</summary>
        public bool IsDataNormalised { get; set; }
        /// <summary>True when the readings are deviations from a peak target.</summary>
        public bool IsPeakTrend { get; set; }
        /// <summary>Basic mode leaves out the title strip.</summary>
        public bool BasicMode { get; set; }
        public bool CanDrag { get; set; }
        public string RangeUnits { get; set; }
        /// <summary>With UseGrossChgLimit, the percentage by which one drag may change a limit.</summary>
        public int GrossChgLimit { get; set; }
        public bool UseGrossChgLimit { get; set; }
        public bool IsDragging { get; private set; }
        /// <summary>Set when a drag was accepted, until the next SetTarget.</summary>
        public bool IsDraggingCommitted { get; private set; }
        /// <summary>The 1-based number of the first reading in the window.</summary>
        internal int FirstNumber { get; private set; } = 1;

        public void SetTitleBackgroundColour(Color colour)
        {
            _titleBackground = colour;
        }

        public void SetDragLimits(int lowerMin, int lowerMax, int upperMin, int upperMax)
        {
            _lowerMin = lowerMin;
            _lowerMax = lowerMax;
            _upperMin = upperMin;
            _upperMax = upperMax;
        }

        public void SetTarget(int target, int lowerDelta, int upperDelta)
        {
            _state.Values.Target = target;
            _state.Values.LowerLimit = lowerDelta;
            _state.Values.UpperLimit = upperDelta;
            IsDraggingCommitted = false;
        }

        /// <summary>Appends a reading; once the window is full the oldest one scrolls out.</summary>
        public void AddReading(TrendGraphReading reading)
        {
            _state.Readings.Add(reading);
            while (_state.Readings.Count > _state.Parameters.ReadingCount)
            {
                _state.Readings.RemoveAt(0);
                FirstNumber++;
            }
        }

        /// <summary>Replaces the window; maxNumber is the number of the last log entry it may show.</summary>
        public void SetRange(List<TrendGraphReading> readings, int maxNumber)
        {
            _state.Readings.Clear();
            _state.Readings.AddRange(readings);
            FirstNumber = Math.Max(maxNumber - _state.Parameters.ReadingCount, 0) + 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _state.Dispose();
            base.Dispose(disposing);
        }

        private void OnResize(object o, EventArgs e)
        {
            if (Height <= 0 || Width <= 0)
                return;

            _state.Bitmap?.Dispose();
            _state.Graphics?.Dispose();
            _state.Bitmap = new Bitmap(Width, Height);
            _state.Graphics = Graphics.FromImage(_state.Bitmap);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        private void OnPaint(object o, PaintEventArgs e)
        {
            TrendGraphState s = _state;
            if (s.Bitmap == null)
                return;
            SetPositions(s);
            TrendGraphPositions p = s.Positions;

            if (s.TrendDisabled)
                s.Graphics.Clear(SystemColors.Control);
            else if (s.IsLearning || s.IsJustLearned)
                s.Graphics.Clear(s.Colors.LearnBackground);
            else
                s.Graphics.Clear(s.Colors.Background);

            if (p.TitlePosition > 0)
            {
                using (SolidBrush brush = new SolidBrush(_titleBackground))
                    s.Graphics.FillRectangle(brush, 0, 0, p.TitlePosition, s.Bitmap.Height);
                ImagingOps.DrawUpwards(s.Graphics, Title, s.Fonts.Title, s.Brushes.TitleText, new RectangleF(0, 0, p.TitlePosition, s.Bitmap.Height), ImagingOps.MiddleCenter);
            }

            if (!s.TrendDisabled)
            {
                DrawReadings(s);
                s.Graphics.DrawLine(s.Pens.Target, p.SeperatorPosition, p.TargetPosition, s.Bitmap.Width, p.TargetPosition);
                s.Graphics.DrawLine(s.Pens.YAxis, p.SeperatorPosition, 0, p.SeperatorPosition, s.Bitmap.Height);
                DrawDecorators(new DecoratorEventArgs(s));
            }

            e.Graphics.DrawImage(s.Bitmap, 0, 0);
        }

        /// <summary>
        /// While a line is dragged its pixel count follows the dragged limit, so the readings keep
        /// their scale and only the line moves.
        /// </summary>
        private void SetPositions(TrendGraphState s)
        {
            TrendGraphPositions p = s.Positions;
            p.TitlePosition = BasicMode ? 0 : s.Parameters.SeperatorSpace;
            p.SeperatorPosition = p.TitlePosition + (int)(s.Graphics.MeasureString(AxisSample, s.Fonts.YAxis).Width + 0.5f);
            p.XInterval = (float)(s.Bitmap.Width - p.SeperatorPosition) / s.Parameters.ReadingCount;
            p.BarWidth = p.XInterval * s.Parameters.BarRatio;
            p.TargetPosition = s.Bitmap.Height / 2;
            float band = s.Bitmap.Height * BandRatio;
            p.UpperPixelCount = IsDragging ? band * s.Values.UpperLimit / _startUpper : band;
            p.LowerPixelCount = IsDragging ? band * s.Values.LowerLimit / _startLower : band;
        }

        private void DrawReadings(TrendGraphState s)
        {
            TrendGraphPositions p = s.Positions;
            for (int i = 0; i < s.Readings.Count; i++)
            {
                TrendGraphReading r = s.Readings[i];
                float x = p.SeperatorPosition + p.XInterval * i;
                Brush brush = !r.Pass ? s.Brushes.FailReadings : r.Learning ? s.Brushes.LearnReadings : s.Brushes.Readings;
                DrawBar(s, brush, x, r.Value1);
                if (TrendGraphType == TrendGraphType.WaveForm)
                    DrawBar(s, brush == s.Brushes.Readings ? s.Brushes.Readings2 : brush, x, r.Value2);

                if (s.DataClassification != null && i < s.DataClassification.Count && !string.IsNullOrEmpty(s.DataClassification[i].ClassName))
                    using (SolidBrush mark = new SolidBrush(s.DataClassification[i].ClassColour))
                        s.Graphics.FillRectangle(mark, x, s.Bitmap.Height - ClassMarkHeight, p.BarWidth, ClassMarkHeight);
            }
        }

        /// <summary>A bar from the target line to the value, at least one pixel high.</summary>
        private static void DrawBar(TrendGraphState s, Brush brush, float x, int value)
        {
            TrendGraphPositions p = s.Positions;
            float y;
            if (value >= 0)
                y = p.TargetPosition - value * p.UpperPixelCount / Math.Max(1, s.Values.UpperLimit);
            else
                y = p.TargetPosition - value * p.LowerPixelCount / Math.Max(1, s.Values.LowerLimit);
            y = Math.Max(0, Math.Min(s.Bitmap.Height, y));
            s.Graphics.FillRectangle(brush, x, Math.Min(y, p.TargetPosition), p.BarWidth, Math.Max(1, Math.Abs(y - p.TargetPosition)));
        }

        /// <summary>
        /// Like the curve image, decorators run in the reverse order of subscription and a throwing
        /// one is skipped.
        /// </summary>
        private void DrawDecorators(DecoratorEventArgs e)
        {
            if (Decorators == null)
                return;
            Delegate[] d = Decorators.GetInvocationList();
            Array.Reverse(d);
            foreach (EventHandler<DecoratorEventArgs> decorator in d)
                try { decorator.Invoke(this, e); }
                catch { }
        }

        /// <summary>1 near the upper tolerance line, -1 near the lower one, else 0.</summary>
        private int HitLine(int y)
        {
            TrendGraphPositions p = _state.Positions;
            if (!CanDrag || _state.Values.LowerLimit == 0 || _state.Values.UpperLimit == 0)
                return 0;
            if (Math.Abs(y - (p.TargetPosition - p.UpperPixelCount)) <= PixelThreshold)
                return 1;
            if (Math.Abs(y - (p.TargetPosition + p.LowerPixelCount)) <= PixelThreshold)
                return -1;
            return 0;
        }

        private void OnMouseDown(object o, MouseEventArgs e)
        {
            int line = HitLine(e.Y);
            if (e.Button != MouseButtons.Left || line == 0)
                return;
            _dragUpper = line > 0;
            _startLower = _state.Values.LowerLimit;
            _startUpper = _state.Values.UpperLimit;
            IsDragging = true;
        }

        private void OnMouseMove(object o, MouseEventArgs e)
        {
            if (!IsDragging)
            {
                Cursor = HitLine(e.Y) != 0 ? Cursors.HSplit : Cursors.Default;
                return;
            }
            float band = _state.Bitmap.Height * BandRatio;
            int offset = e.Y - _state.Positions.TargetPosition;
            if (_dragUpper)
                _state.Values.UpperLimit = Limit(-offset / band * _startUpper, _startUpper, _upperMin, _upperMax);
            else
                _state.Values.LowerLimit = Limit(offset / band * _startLower, _startLower, _lowerMin, _lowerMax);
            Invalidate();
        }

        /// <summary>
        /// Keeps a dragged limit within the drag limits and, with UseGrossChgLimit, within GrossChgLimit
        /// percent of its value before the drag.
        /// </summary>
        private int Limit(float value, int start, int min, int max)
        {
            if (UseGrossChgLimit)
            {
                min = Math.Max(min, start * (100 - GrossChgLimit) / 100);
                max = Math.Min(max, start * (100 + GrossChgLimit) / 100);
            }
            return (int)Math.Max(min, Math.Min(max, value + 0.5f));
        }

        private void OnMouseUp(object o, MouseEventArgs e)
        {
            if (!IsDragging)
                return;
            IsDragging = false;
            TrendGraphValues v = _state.Values;
            if (v.LowerLimit != _startLower || v.UpperLimit != _startUpper)
            {
                DragEventArgs args = new DragEventArgs(v.LowerLimit, v.UpperLimit);
                Dragged?.Invoke(this, args);
                if (args.Cancel)
                {
                    v.LowerLimit = _startLower;
                    v.UpperLimit = _startUpper;
                }
                else
                    IsDraggingCommitted = true;
            }
            Invalidate();
        }
    }
}
