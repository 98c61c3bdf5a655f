// Stand-in for the maker's Talrenix.Imaging library: the standard decorators of a TrendGraph.
using System;
using System.Drawing;

namespace Talrenix.Imaging
{
    public static class TrendGraphDecorators
    {
        private const int TickLength = 4;
        private static readonly StringFormat LabelFormat = new StringFormat
        {
            Alignment = StringAlignment.Far,
            LineAlignment = StringAlignment.Center
        };

        public static readonly EventHandler<DecoratorEventArgs> DrawToleranceLines = (sender, e) =>
        {
            TrendGraphState s = e.State as TrendGraphState;
            TrendGraphPositions p = s.Positions;
            float upper = p.TargetPosition - p.UpperPixelCount;
            float lower = p.TargetPosition + p.LowerPixelCount;
            s.Graphics.DrawLine(s.Pens.Tolerance, p.SeperatorPosition, upper, s.Bitmap.Width, upper);
            s.Graphics.DrawLine(s.Pens.Tolerance, p.SeperatorPosition, lower, s.Bitmap.Width, lower);
        };

        /// <summary>Ticks on the Y axis at each quarter of the lower tolerance.</summary>
        public static readonly EventHandler<DecoratorEventArgs> DrawLowerTicks = (sender, e) =>
        {
            TrendGraphState s = e.State as TrendGraphState;
            DrawTicks(s, s.Positions.LowerPixelCount / 4);
        };

        /// <summary>Ticks on the Y axis at each quarter of the upper tolerance.</summary>
        public static readonly EventHandler<DecoratorEventArgs> DrawUpperTicks = (sender, e) =>
        {
            TrendGraphState s = e.State as TrendGraphState;
            DrawTicks(s, -s.Positions.UpperPixelCount / 4);
        };

        /// <summary>In log view, a line through the reading of the current log entry.</summary>
        public static readonly EventHandler<DecoratorEventArgs> DrawLogLine = (sender, e) =>
        {
            TrendGraphState s = e.State as TrendGraphState;
            if (!s.IsLogViewMode)
                return;
            TrendGraphPositions p = s.Positions;
            float x = p.SeperatorPosition + p.XInterval * p.LogLineReading + p.BarWidth / 2;
            s.Graphics.DrawLine(s.Pens.LogLine, x, 0, x, s.Bitmap.Height);
        };

        /// <summary>
        /// Writes the number and value of each reading up its slot, ending at the top: a peak trend shows the peak
        /// (target plus deviation), normalised data a percentage.
        /// </summary>
        public static readonly EventHandler<DecoratorEventArgs> DrawReadingLabels = (sender, e) =>
        {
            TrendGraph g = sender as TrendGraph;
            TrendGraphState s = e.State as TrendGraphState;
            TrendGraphPositions p = s.Positions;
            for (int i = 0; i < s.Readings.Count; i++)
            {
                int v = s.Readings[i].Value1;
                string value = g.IsDataNormalised ? Math.Round(v / 10d, 1) + "%" : (g.IsPeakTrend ? s.Values.Target + v : v).ToString();
                RectangleF r = new RectangleF(p.SeperatorPosition + p.XInterval * i, 0, p.XInterval, s.Bitmap.Height);
                ImagingOps.DrawUpwards(s.Graphics, (g.FirstNumber + i) + ": " + value, s.Fonts.YAxis, s.Brushes.YAxis, r, LabelFormat);
            }
        };

        private static void DrawTicks(TrendGraphState s, float step)
        {
            TrendGraphPositions p = s.Positions;
            for (int k = 1; k <= 4; k++)
            {
                float y = p.TargetPosition + step * k;
                s.Graphics.DrawLine(s.Pens.YAxis, p.SeperatorPosition - TickLength, y, p.SeperatorPosition, y);
            }
        }
    }
}
