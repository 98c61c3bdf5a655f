// Stand-in for the maker's Talrenix.Imaging library: what a TrendGraph draws from (colours, tools, layout, limits and readings).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Talrenix.Imaging
{
    public class TrendGraphState : State, IDisposable
    {
        public readonly TrendGraphFonts Fonts = new TrendGraphFonts();
        public readonly TrendGraphParameters Parameters = new TrendGraphParameters();
        public readonly TrendGraphPositions Positions = new TrendGraphPositions();
        public readonly TrendGraphValues Values = new TrendGraphValues();
        public readonly List<TrendGraphReading> Readings = new List<TrendGraphReading>();
        /// <summary>The classes of the visible readings, by the same index.</summary>
        public List<DataClass> DataClassification;

        public event EventHandler ColorsChanged;

        private TrendGraphColors _colors;
        private bool _isJustLearned;

        public TrendGraphState(TrendGraphColors colors)
        {
            Colors = colors;
        }

        /// <summary>
        /// Setting Colors disposes the old pens and brushes, builds new ones and raises ColorsChanged.
        /// </summary>
        public TrendGraphColors Colors
        {
            get { return _colors; }
            set
            {
                _colors = value;
                Pens?.Dispose();
                Pens = CreatePens(value);
                Brushes?.Dispose();
                Brushes = CreateBrushes(value);
                ColorsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public TrendGraphPens Pens { get; private set; }
        public TrendGraphBrushes Brushes { get; private set; }

        public bool IsLearning { get; set; }
        /// <summary>Reading it clears it, so the learn background shows for one paint.</summary>
        public bool IsJustLearned { get { var b = _isJustLearned; _isJustLearned = false; return b; } set { _isJustLearned = value; } }
        public bool IsLogAnalysis { get; set; }
        public bool IsLogViewMode { get; set; }
        public bool TrendDisabled { get; set; }

        protected virtual TrendGraphPens CreatePens(TrendGraphColors colors)
        {
            return new TrendGraphPens(colors);
        }

        protected virtual TrendGraphBrushes CreateBrushes(TrendGraphColors colors)
        {
            return new TrendGraphBrushes(colors);
        }

        public void Dispose()
        {
            ImagingOps.Disposer(this);
        }
    }

    /// <summary>The colour scheme of a trend; every public field is a Color, saved by reflection.</summary>
    public class TrendGraphColors
    {
        public Color Background = Color.White;
        public Color LearnBackground = Color.FromArgb(255, 255, 128);
        public Color TitleText = Color.White;
        public Color YAxisColor = Color.Black;
        public Color TargetLine = Color.Blue;
        public Color ToleranceLine = Color.Red;
        public Color Readings = Color.Green;
        public Color Readings2 = Color.LightSteelBlue;
        public Color FailReadings = Color.Red;
        public Color LearnReadings = Color.Goldenrod;
        public Color LogLine = Color.DarkBlue;
    }

    public class TrendGraphFonts : IDisposable
    {
        public Font YAxis = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Regular);
        public Font Title = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);

        public void Dispose()
        {
            ImagingOps.Disposer(this);
        }
    }

    public class TrendGraphPens : IDisposable
    {
        public Pen Target;
        public Pen Tolerance;
        public Pen YAxis;
        public Pen LogLine;

        public TrendGraphPens(TrendGraphColors colors)
        {
            Target = new Pen(colors.TargetLine, 2);
            Tolerance = new Pen(colors.ToleranceLine, 2);
            Tolerance.DashStyle = DashStyle.Dash;
            YAxis = new Pen(colors.YAxisColor);
            LogLine = new Pen(colors.LogLine, 2);
        }

        public void Dispose()
        {
            ImagingOps.Disposer(this);
        }
    }

    public class TrendGraphBrushes : IDisposable
    {
        public SolidBrush YAxis;
        public SolidBrush TitleText;
        public SolidBrush Readings;
        public SolidBrush Readings2;
        public SolidBrush FailReadings;
        public SolidBrush LearnReadings;

        public TrendGraphBrushes(TrendGraphColors colors)
        {
            YAxis = new SolidBrush(colors.YAxisColor);
            TitleText = new SolidBrush(colors.TitleText);
            Readings = new SolidBrush(colors.Readings);
            Readings2 = new SolidBrush(colors.Readings2);
            FailReadings = new SolidBrush(colors.FailReadings);
            LearnReadings = new SolidBrush(colors.LearnReadings);
        }

        public void Dispose()
        {
            ImagingOps.Disposer(this);
        }
    }

    public class TrendGraphParameters
    {
        /// <summary>Readings in the window; the log view and the channel memory hold 20.</summary>
        public int ReadingCount = 20;
        /// <summary>Bar width as a fraction of the space per reading.</summary>
        public float BarRatio = 0.6f;
        /// <summary>Width of the title strip at the left.</summary>
        public int SeperatorSpace = 16;
    }

    /// <summary>The layout in bitmap pixels, worked out by the graph at each paint.</summary>
    public class TrendGraphPositions
    {
        /// <summary>The slot of the log entry shown in the log view.</summary>
        public int LogLineReading;
        /// <summary>Right edge of the title strip, where the Y axis labels start.</summary>
        public int TitlePosition;
        /// <summary>The Y axis, where the readings start.</summary>
        public int SeperatorPosition;
        public int TargetPosition;
        /// <summary>Pixels from the target line to the upper and lower tolerance lines.</summary>
        public float UpperPixelCount;
        public float LowerPixelCount;
        /// <summary>Space per reading and the bar width in it.</summary>
        public float XInterval;
        public float BarWidth;
    }

    /// <summary>The target and the tolerance offsets from it, in the units of the readings.</summary>
    public class TrendGraphValues
    {
        public int Target;
        public int LowerLimit;
        public int UpperLimit;
    }
}
