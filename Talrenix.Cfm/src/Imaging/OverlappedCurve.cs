/*
 * Keeps a bitmap that Draw paints curves onto and OnPaint copies to the screen, so a repaint does
 * not redraw the curves. Draw recomputes the scale from the groups it is given and adds lines over
 * what the bitmap already holds, so a fresh picture needs ClearSurface first. Mouse moves search
 * the SetCurves groups and, when the nearest curve changes, clear the bitmap and replay the last
 * DrawParameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Talrenix.Cfm.Imaging
{
    public enum Calculation
    {
        None,
        AllCurves,
    }

    /// <summary>What Draw draws: with AllCurves, every curve of every group.</summary>
    public struct DrawParameters
    {
        public CurveGroup[] CurveGroups;
        public Calculation Calculations;
    }

    /// <summary>
    /// Draws curve groups over one another from the left edge, each in its group's colour and pen
    /// width, scaled to the longest curve and the highest group, on a surface kept between paints.
    /// With HighlightEnabled the curve of the groups given to SetCurves nearest the mouse is
    /// highlighted, and a click removes it from its group and raises CurveRemoved.
    /// </summary>
    public class OverlappedCurve : Control
    {
        private Bitmap _surface;
        private CurveGroup[] _groups;
        private DrawParameters _dp;
        private IList<int> _highlight;
        /// <summary>
        /// Both start at 1 and never fall below it, so DrawCurve and Y never divide by zero, even
        /// with no curves.
        /// </summary>
        private int _length = 1, _height = 1;

        public event EventHandler CurveRemoved;

        public bool HighlightEnabled { get; set; }

        public OverlappedCurve()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Each int is cast to ushort; unchecked, only the low 16 bits survive, so 70000 becomes
        /// 4464 and -1 becomes 65535.
        /// </summary>
        public static IList<ushort> IntToUShort(List<int> values)
        {
            return values.ConvertAll(v => (ushort)v);
        }

        public void SetCurves(CurveGroup[] groups)
        {
            _groups = groups;
            _highlight = null;
        }

        /// <summary>Clears the surface, made anew at the control's size.</summary>
        public void ClearSurface(bool invalidate)
        {
            if (_surface == null || _surface.Size != ClientSize)
            {
                if (_surface != null)
                    _surface.Dispose();
                // Bitmap rejects a zero width or height, hence the minimum of 1 for a control with
                // no client area.
                _surface = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
            }
            using (Graphics g = Graphics.FromImage(_surface))
                g.Clear(Color.White);
            if (invalidate)
                Invalidate();
        }

        public void Draw(DrawParameters dp)
        {
            _dp = dp;
            if (_surface == null)
                ClearSurface(false);
            // With None or no groups, the scale and bitmap stay unchanged and Invalidate only
            // repaints the existing picture.
            if (dp.Calculations == Calculation.AllCurves && dp.CurveGroups != null)
            {
                _length = 1;
                _height = 1;
                foreach (CurveGroup group in dp.CurveGroups)
                {
                    // The height comes from MaxHeight, not from the values: curves of 100 and 250
                    // points in groups of heights 800 and 1200 give _length 250 and _height 1200.
                    _height = Math.Max(_height, group.MaxHeight);
                    foreach (IList<int> curve in group.Curves)
                        _length = Math.Max(_length, curve.Count);
                }
                using (Graphics g = Graphics.FromImage(_surface))
                using (var highlight = new Pen(SystemColors.Highlight, 3))
                {
                    foreach (CurveGroup group in dp.CurveGroups)
                        using (var pen = new Pen(group.Color, group.PenWidth))
                            foreach (IList<int> curve in group.Curves)
                                DrawCurve(g, HighlightEnabled && curve == _highlight ? highlight : pen, curve);
                }
            }
            Invalidate();
        }

        private void DrawCurve(Graphics g, Pen pen, IList<int> curve)
        {
            // DrawLines needs at least two points, so shorter curves are skipped.
            if (curve.Count < 2)
                return;
            var line = new PointF[curve.Count];
            for (int i = 0; i < line.Length; i++)
                line[i] = new PointF(i * (float)_surface.Width / _length, Y(curve[i]));
            g.DrawLines(pen, line);
        }

        private float Y(int value)
        {
            // Flips the axis: 0 maps to the bottom row and _height to row 0; with a height of 101
            // and _height 1200, the value 600 maps to row 50.
            return _surface.Height - 1 - (_surface.Height - 1) * (float)value / _height;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_surface != null)
                e.Graphics.DrawImage(_surface, 0, 0);
            else
                e.Graphics.Clear(Color.White);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!HighlightEnabled || _groups == null || _surface == null)
                return;
            IList<int> nearest = null;
            float distance = 5;
            // Inverts the x mapping of DrawCurve; the long product keeps e.X times _length from
            // overflowing.
            int index = (int)((long)e.X * _length / _surface.Width);
            // A point within 5 pixels vertically qualifies; because the test is <=, an equally
            // near later curve replaces an earlier one, and curves shorter than index are skipped.
            foreach (CurveGroup group in _groups)
                foreach (IList<int> curve in group.Curves)
                    if (index < curve.Count && Math.Abs(Y(curve[index]) - e.Y) <= distance)
                    {
                        distance = Math.Abs(Y(curve[index]) - e.Y);
                        nearest = curve;
                    }
            if (nearest != _highlight)
            {
                _highlight = nearest;
                ClearSurface(false);
                Draw(_dp);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!HighlightEnabled || _highlight == null)
                return;
            foreach (CurveGroup group in _groups)
                group.Curves.Remove(_highlight);
            // Nothing is redrawn here, so the bitmap still shows the removed curve until the next
            // Draw; clearing _highlight stops a second click from removing more.
            _highlight = null;
            if (CurveRemoved != null)
                CurveRemoved(this, EventArgs.Empty);
        }
    }
}
