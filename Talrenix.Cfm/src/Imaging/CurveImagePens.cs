/*
 * Turns a CurveImageColors into pens for region lines, dashed region rectangles, a dashed
 * alignment line, the Y axis and a dashed grid. CurveImageState replaces the whole set whenever
 * its colors change.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
    public class CurveImagePens : IDisposable
    {
        public Pen HRegionLine;
        public Pen VRegionLine;
        public Pen HRegionRect;
        public Pen VRegionRect;
        public Pen Alignment;
        public Pen YAxis;
        public Pen Grid;

        public CurveImagePens(CurveImageColors colors)
        {
            // Each region color gets two pens, solid for its line and dashed for its rectangle,
            // because a pen's DashStyle applies to everything drawn with it.
            HRegionLine = new Pen(colors.HRegion);
            VRegionLine = new Pen(colors.VRegion);
            HRegionRect = new Pen(colors.HRegion);
            HRegionRect.DashStyle = DashStyle.Dash;
            VRegionRect = new Pen(colors.VRegion);
            VRegionRect.DashStyle = DashStyle.Dash;
            Alignment = new Pen(colors.LearnCurve);
            Alignment.DashStyle = DashStyle.Dash;
            YAxis = new Pen(colors.YAxis);
            Grid = new Pen(colors.Grid);
            Grid.DashStyle = DashStyle.Dash;
        }
        public void Dispose()
        {
          ImagingOps.Disposer(this);
        }
    }
}
