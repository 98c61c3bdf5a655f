/*
 * Renders the control. OnResize rebuilds an offscreen bitmap and splits its height into a curve
 * area and a difference strip below it. The curve setters turn raw samples into pixel points with
 * GetPoints and GetDifferences. OnPaint clears the bitmap and runs the pre-decorators. It then
 * draws the separator, the curves and the difference strip, runs the decorators and
 * post-decorators, and copies the finished bitmap to the screen. All drawing goes to the Bitmap
 * and Graphics held in the shared state, which OnResize replaces on every size change. The
 * region-box helpers turn stored curve locations into pixel positions and record the peak point
 * before handing off to CurveImageState.
 */
using System.Drawing.Drawing2D;
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
    public partial class CurveImage : Control, IDecorator
    {
        private void OnResize(object o, EventArgs e)
        {
            // we check if the height or width is less than 0 which can happen
            // when the app is in the process of closing or seems to happen
            // in some race condition that hasn't been figured out.
            //
            if (Height <= 0 || Width <= 0)
                return;

            // throw away our old bitmap and create a new one for the new size.
            // resizing and old bitmap breaks down the image.
            //
            if (state.Bitmap != null)
                state.Bitmap.Dispose();
            if (state.Graphics != null)
                state.Graphics.Dispose();

            // The new bitmap matches the control's Width and Height, so OnPaint can copy it at 0,0
            // and every pixel calculation below works in this size.
            state.Bitmap = new Bitmap(Width, Height);
            state.Graphics = Graphics.FromImage(state.Bitmap);

            // Fonts are sized from the whole control size before the height is split into curve
            // area and difference strip.
            state.Fonts.AutoSize(Size);

            // must occur after the font overload because the font loads based the actual height
            // partial resizes of the graphic don't auto size the fonts
            // this may be overkill but its effective
            //
            state.DifferenceHeight = (int)(DifferencePercentage * Height + 0.5f);
            // Example: Height 400 gives DifferenceHeight (int)(60 + 0.5) = 60 and ActualHeight
            // 340, so curves use the top 340 rows and the difference strip the bottom 60.
            state.ActualHeight = Height - state.DifferenceHeight;

            // Assigning each curve to itself reruns its setter, which rebuilds the points,
            // difference polygon and region boxes for the new size. LearnCurve goes first because
            // the RunCurve setter reads the learn length and learn points that it produces.
            LearnCurve = LearnCurve;
            RunCurve = RunCurve;
        }

        /// <summary>
        /// Left empty. OnPaint clears the whole bitmap itself and copies it over the full control,
        /// so the base background painting is not needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // prevent automatic bg redrawing and flickering
            //
        }
        
        private void OnPaint(object o, PaintEventArgs e)
        {
            CurveImageState s = state;
            
            bool ignore = CfmChannel.IgnoreDraw;

            // Basic mode is taken from the CurveImage that the channel exposes, not from this
            // instance's own setting.
            s.BasicMode = CfmChannel.CurveImage.state.BasicMode;

            // While refresh is paused, the background is cleared only on the first paint after
            // pausing, because the PauseRefresh setter resets _bgdrawn. No decorators run in that
            // state, but the separator, curves and difference strip are still drawn over whatever
            // the bitmap held.
            if (_pauseRefresh)
            {
                if (!_bgdrawn)
                {
                    s.Graphics.Clear(s.Colors.Background);
                    _bgdrawn = true;
                }
            }
            else
            {
                // We keep track if we are learning so that we can not bother drawing
                // some things under certain circumstances.
                s.IsLearning = false; // just (reset it first) in case somwthing changes in our decorator list
                // Skipped when no decorator is attached. Learning counts as active while
                // DrawLearnText is in the list.
                if (Decorators != null)
                    foreach (Delegate i in Decorators.GetInvocationList())
                        s.IsLearning |= i.Equals(CurveDecorators.DrawLearnText);

                // A just-learned state gets the learn background, like learning. The normal branch
                // also resets _clearOnce, so the next learning phase again starts by skipping the
                // curves.
                if (s.IsLearning || s.IsJustLearned)
                    s.Graphics.Clear(s.Colors.LearnBackground);
                else
                {
                    s.Graphics.Clear(s.Colors.Background);
                    _clearOnce = false;
                }
            }

            // One args object carries the shared state to all three decorator groups during this
            // paint.
            DecoratorEventArgs decoratorState = new DecoratorEventArgs(s);

            if (!_pauseRefresh)
                DrawPreDecorators(decoratorState);

                // no need to setup the pen here because all of the pens property
                // values are set each time just before use
                //
            using (Pen pen = new Pen(Color.Empty))
            {

                // The separator is drawn on every paint, paused or not.
                DrawSeperator(s, pen);
                // Curves are drawn outside learning, or whenever the ignore flag is set. During
                // learning, the first paint instead zeroes the run points (keeping the array
                // length) and sets _clearOnce, and each later learning paint draws the curves.
                // Example: the first paint after learning starts shows no curves, and the second
                // draws them.
                if (((!s.IsLearning && !s.IsJustLearned) || _clearOnce) || ignore)
                    DrawCurves(s, pen);
		        else
		        {
		                if ((s.RunData.Points != null && !ignore))
						System.Array.Clear(s.RunData.Points,0,s.RunData.Points.Length);
			        _clearOnce = true;
		        }

                DrawDifferences(s, pen);
            }

            if (!_pauseRefresh)
            {
                DrawDecorators(decoratorState);

                DrawPostDecorators(decoratorState);
            }

            // The frame is composed entirely off screen, and only this call touches the control's
            // surface.
            e.Graphics.DrawImage(s.Bitmap, 0, 0);
        }


        /// <summary>
        /// Draws the strip background, then the filled polygon, then its outline, so the outline
        /// ends up on top.
        /// </summary>
        private void DrawDifferences(CurveImageState s, Pen pen)
        {
            if (s.Difference != null && s.Difference.Length > 1)
            {
                using (SolidBrush brush = new SolidBrush(s.Colors.DifferenceBackground))
                    s.Graphics.FillRectangle(brush, new Rectangle(0, state.ActualHeight, Width, state.DifferenceHeight));

                using (SolidBrush brush = new SolidBrush(s.Colors.DifferenceFill))
                    s.Graphics.FillPolygon(brush, s.Difference);

                pen.DashStyle = DashStyle.Solid;
                pen.Color = s.Colors.DifferenceOutline;
                pen.Width = DifferenceWidth;

                s.Graphics.DrawLines(pen, s.Difference);
            }
        }

        private void DrawSeperator(CurveImageState s, Pen pen)
        {
            pen.DashStyle = DashStyle.Dash;
            pen.Width = SeperatorWidth;
            pen.Color = s.Colors.Seperator;

            // The dashed line lies on the boundary row between the curve area and the difference
            // strip.
            s.Graphics.DrawLine(pen, 0, state.ActualHeight, s.Bitmap.Width, state.ActualHeight);
        }

        private void DrawCurves(CurveImageState s, Pen pen)
        {
            // since IsLearning is a single state, when we set a learn curve we need to
            // make sure IsLearning is false, so we can draw it
            //
            if (!s.IsLearning && !s.IsJustLearned && s.LearnData.Points != null)
            {
                pen.Color = s.Colors.LearnCurve;
                pen.DashStyle = LearnDashStyle;
                pen.Width = PenLearnWidth;

                // DrawLines needs at least two points. Any drawing exception is swallowed, so a
                // bad point set only loses this one curve.
                if (s.LearnData.Points.Length > 1)
                    try { s.Graphics.DrawLines(pen, s.LearnData.Points); } catch { }
            }

            if (s.RunData.Points != null)
            {
                // An empty run array during learning is filled with a copy of the learn points.
                // Cloning keeps a later change to one array from touching the other.
                if (s.RunData.Points.Length == 0 && (s.LearnData.Points != null && s.LearnData.Points.Length != 0 && s.IsLearning))
                {
                    s.RunData.Points = (Point[])s.LearnData.Points.Clone();
                }

                // The colour is chosen by searching the result's text. Gross is checked first,
                // then Sigma, then Insulation, so text containing both Gross and Sigma gets the
                // gross colour. Anything else uses the normal run colour.
                string result = s.RunData.Curve.TestResult.ToString();

                if (result.IndexOf("Gross") > -1)
                {
                    pen.Color = s.Colors.RunCurveGrossFail;
                }
                else if (result.IndexOf("Sigma") > -1)
                {
                    pen.Color = s.Colors.RunCurveSigmaFail;
                }
                else if (result.IndexOf("Insulation") > -1)
                {
                    pen.Color = s.Colors.RunCurveInsulationFail;
                }
                else
                {
                    pen.Color = s.Colors.RunCurve;
                }

                pen.DashStyle = RunDashStyle;
                pen.Width = PenRunWidth;

                if (s.RunData.Points.Length > 1)
                    try { s.Graphics.DrawLines(pen, s.RunData.Points); } catch { }
            }
        }

        /// <summary>
        /// The invocation list is reversed, so the most recently added decorator draws first and
        /// the earliest-added one ends up on top. Each call is wrapped, so a decorator that throws
        /// stops neither the others nor the paint.
        /// </summary>
        private void DrawDecorators(DecoratorEventArgs e)
        {
            if (this.Decorators != null)
            {
                Delegate[] d = Decorators.GetInvocationList();
                Array.Reverse(d);

                foreach (EventHandler<DecoratorEventArgs> decorator in d)
                    try { decorator.Invoke(this, e); }
                    catch { }
            }
        }

        /// <summary>
        /// Runs in subscription order, before the separator and curves, so whatever it draws sits
        /// under them. Exceptions are swallowed per decorator.
        /// </summary>
        private void DrawPreDecorators(DecoratorEventArgs e)
        {
            if (this.PreDecorators != null)
                foreach (EventHandler<DecoratorEventArgs> decorator in PreDecorators.GetInvocationList())
                    try { decorator.Invoke(this, e); }
                    catch { }
        }

        /// <summary>
        /// Runs in subscription order after the decorators, so its drawing lands on top of
        /// everything else.
        /// </summary>
        private void DrawPostDecorators(DecoratorEventArgs e)
        {
            if (this.PostDecorators != null)
                foreach (EventHandler<DecoratorEventArgs> decorator in PostDecorators.GetInvocationList())
                    try { decorator.Invoke(this, e); }
                    catch { }
        }

        /// <summary>
        /// Builds a closed polygon for the difference strip from one point per learn sample, plus
        /// an anchor at each end on the strip's middle line.
        /// </summary>
        private Point[] GetDifferences(Point[] lc, Point[] rc, int offset)
        {
            if (lc == null || rc == null)
                return null;

            int diffHeight = state.DifferenceHeight;
            int actHeight = state.ActualHeight;
            // Example: ActualHeight 340 and DifferenceHeight 60 give baseline 340 + (int)(30.5) =
            // 370, the middle of the strip.
            int baseline = actHeight + (int)(diffHeight / 2f + .5f);

            // The array is sized from the learn array, so run points beyond that length are
            // ignored. The first and last slots are the baseline anchors at x 0 and x Width.
            Point[] diffs = new Point[lc.Length+2];

            diffs[0].X = 0;
            diffs[0].Y = baseline;

            diffs[diffs.Length - 1].X = Width;
            diffs[diffs.Length - 1].Y = baseline;

            int l = 0, r = 0;
            // A positive offset skips that many learn points and a negative one skips run points,
            // which pairs up the samples that line up after alignment.
            if (offset > 0)
                l = offset;
            else if (offset < 0)
                r = -offset;

            int i = 1, x = 0, y;
            for (; l < lc.Length && r < rc.Length; l++, r++, i++)
            {
                // Screen Y grows downward, so a run point higher on screen than its learn point
                // lifts the difference above the baseline by the same number of pixels. Example:
                // run Y 100 and learn Y 120 give 370 + 100 - 120 = 350.
                y = baseline + rc[r].Y - lc[l].Y;

                // Clamped to the strip, so a large difference never draws into the curve area or
                // below the bottom.
                if (y < actHeight)
                    y = actHeight;
                else if (y > actHeight + diffHeight)
                    y = actHeight + diffHeight;

                // The x comes from whichever array the offset shifted.
                x = l > r ? lc[l].X : rc[r].X;
                diffs[i].X = x;
                diffs[i].Y = y;
            }

            // Slots left over because of the offset or a shorter run array sit on the baseline at
            // the last x used, or at 0 if no pair was compared, so the polygon closes flat.
            while (i < diffs.Length - 1)
            {
                diffs[i].X = x;
                diffs[i].Y = baseline;
                i++;
            }

            return diffs;
        }

        private Point[] GetPoints(ICurveResponse curve, int offset)
        {
            Point[] points;

            int curveLen, testLen;
            curveLen = curve.Data.Length;

            // Once a learn curve is set, every curve is sampled to its length. A shorter curve is
            // padded with zero values, which land on the separator line, and a longer one is cut.
            if (_learnCurveLen > 0)
                testLen = _learnCurveLen;
            else
                testLen = curveLen;

            points = new Point[testLen];


            float stepx, stepy;
            // Example: a 500-pixel bitmap and 250 points give stepx 2, so sample 10 with offset 3
            // lands at (int)(26 + 0.5) = 26.
            stepx = (float)state.Bitmap.Width / points.Length;
            int actHeight = ActualHeight(curve);
            int height = state.ActualHeight;

            for (int x = 0; x < testLen; x++)
            {
                float y = 0;
                // Samples are scaled so that ActualHeight(curve) maps to the top of the curve
                // area. Example: value 2048, scale 4096 and area 340 give y 170 and screen Y 170,
                // while value 0 gives Y 340.
                if (x < curveLen)
                    y = curve.Data[x] / (float)actHeight * height;

                points[x] = new Point((int)(stepx * (x + offset) + .5f), (int)(height - y + .5f));

                // Points are clamped into the curve area, so shifted or over-range samples sit on
                // its edges.
                if (points[x].X < 0)
                    points[x].X = 0;

                if (points[x].X > state.Bitmap.Width)
                    points[x].X = state.Bitmap.Width;

                if (points[x].Y < 0)
                    points[x].Y = 0;

                if (points[x].Y > height)
                    points[x].Y = height;
            }

            return points;
        }

        /// <summary>
        /// Converts the curve's two VR locations from sample indices to pixel x positions and
        /// records the peak sample.
        /// </summary>
        private void ResetVRegionBox(CurveData data){

            // convert the xs into points
            // determine top and bottom y value/ data index.
            float stepx = Width / (float)data.Points.Length;

            int vr1, vr2;
            // Example: Width 500 and 250 points give stepx 2, so location 40 becomes x 80.
            vr1 = (int)(stepx * data.Curve.VrLoc1_COLoc1 + 0.5f);
            vr2 = (int)(stepx * data.Curve.VrLoc2_COLoc2 + 0.5f);

            // The peak is the point with the smallest Y, which is the highest on screen. On ties
            // the first such index is kept.
            int peakTemp = int.MaxValue;
            for (ushort i = 0; i < data.Points.Length; i++)
            {
                Point p = data.Points[i];
                if (p.Y < peakTemp)
                {
                    peakTemp = p.Y;
                    data.PeakIndex = i;
                }
            }

            // Pixel x values, not sample indices, are passed on here.
            CurveImageState.FindVIndexes(data, vr1, vr2);
        }

        private void ResetHRegionBox(CurveData data)
        {
            // convert the xs into points
            // determine top and bottom y value/ data index.

            int actHeight = ActualHeight(data.Curve);
            int height = state.ActualHeight;

            // HR locations are raw values, scaled exactly as GetPoints scales samples. Example:
            // 1024 with scale 4096 and area 340 gives (int)(85 + 0.5) = 85.
            int hr1 = (int)((float)data.Curve.HrLoc1_COLoc3 / actHeight * height + 0.5f);
            int hr2 = (int)((float)data.Curve.HrLoc2_COLoc4 / actHeight * height + 0.5f);

            int peakTemp = int.MaxValue;
            for (ushort i = 0; i < data.Points.Length; i++)
            {
                Point p = data.Points[i];
                if (p.Y < peakTemp)
                {
                    peakTemp = p.Y;
                    data.PeakIndex = i;
                }
            }

            // Subtracting from the area height turns the scaled values into screen Y, matching the
            // flipped axis of the points. The example above is passed on as 340 - 85 = 255.
            CurveImageState.FindHIndexes(data, height - hr1, height - hr2);
        }

        private void ResetRRegionBox(CurveData data)
        {
            // convert the xs into points
            // determine top and bottom y value/ data index.
            float stepx = Width / (float)data.Points.Length;
            // In this style both locations are sample indices turned into x positions, so the
            // second region is a horizontal span from VR2 to HR2 instead of a band of heights.
            int vr2 = (int)(stepx * data.Curve.VrLoc2_COLoc2 + 0.5f);
            int hr2 = (int)(stepx * data.Curve.HrLoc2_COLoc4 + 0.5f);

            int peakTemp = int.MaxValue;
            for (ushort i = 0; i < data.Points.Length; i++)
            {
                Point p = data.Points[i];
                if (p.Y < peakTemp)
                {
                    peakTemp = p.Y;
                    data.PeakIndex = i;
                }
            }
            CurveImageState.FindR2Indexes(data, vr2, hr2);
        }

        /// <summary>
        /// Gives the raw value that maps to the top of the curve area. With auto scale it is 120%
        /// of the target peak in integer math (1000 gives 1200), and a result of 0 falls back to
        /// 4095. Otherwise the curve's FullScaleAdc is used.
        /// </summary>
        public static int ActualHeight(ICurveResponse c)
        {
            if (CfmSettings.Instance.AutoScaleHeight)
            {
                int t = c.TargPeakRaw * 120 / 100;
                if (t == 0)
                    return 4095;
                return t;
            }

            return c.FullScaleAdc;
        }
    }
}
