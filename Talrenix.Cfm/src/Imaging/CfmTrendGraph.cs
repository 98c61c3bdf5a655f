using System.Drawing;
using System.Drawing.Drawing2D;

using Talrenix.Cfm.Library;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>Which of a channel's trends a state belongs to.</summary>
    public enum CfmTrendGraphType
    {
        Peak,
        HRegion,
        VRegion,
        Cfm,
    }

    /// <summary>
    /// State of one of a channel's trends: its kind and the channel's latest responses, which
    /// the decorators draw the tolerances from.
    /// </summary>
    public class CfmTrendGraphState : TrendGraphState
    {
        public CfmTrendGraphState(CfmTrendGraphType type)
            : base(new CfmTrendGraphColors())
        {
            GraphType = type;
        }

        public CfmTrendGraphType GraphType { get; private set; }

        public IChannelResponses ChannelResponses { get; set; }

        protected override TrendGraphPens CreatePens(TrendGraphColors colors)
        {
            return new CfmTrendGraphPens((CfmTrendGraphColors)colors);
        }

        protected override TrendGraphBrushes CreateBrushes(TrendGraphColors colors)
        {
            return new CfmTrendGraphBrushes((CfmTrendGraphColors)colors);
        }
    }

    /// <summary>Trend colours with the sigma and insulation colours; every public field is saved.</summary>
    public class CfmTrendGraphColors : TrendGraphColors
    {
        public Color SigmaTolerance = Color.DarkOrange;
        public Color SigmaFail = Color.Orange;
        public Color InsulationFail = Color.Purple;
    }

    public class CfmTrendGraphPens : TrendGraphPens
    {
        public Pen SigmaTolerance;
        public Pen SigmaFail;
        public Pen InsulationFail;

        public CfmTrendGraphPens(CfmTrendGraphColors colors)
            : base(colors)
        {
            SigmaTolerance = new Pen(colors.SigmaTolerance) { DashStyle = DashStyle.Dot };
            SigmaFail = new Pen(colors.SigmaFail, 2);
            InsulationFail = new Pen(colors.InsulationFail, 2);
        }
    }

    public class CfmTrendGraphBrushes : TrendGraphBrushes
    {
        public SolidBrush SigmaTolerance;

        public CfmTrendGraphBrushes(CfmTrendGraphColors colors)
            : base(colors)
        {
            SigmaTolerance = new SolidBrush(colors.SigmaTolerance);
        }
    }

    /// <summary>The classification colours as a group the colour file saves.</summary>
    public class CfmTrendClassColors : ClassificationColors
    {
    }
}
