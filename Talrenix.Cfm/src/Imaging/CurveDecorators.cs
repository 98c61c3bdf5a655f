/*
 * Paints overlays onto a curve image: shading outside the sample range, region boxes and lines,
 * the alignment line, axis grids and labels, mode and poll-status captions, and run result text.
 * Each handler casts e.State to CurveImageState and draws through its Graphics, Bitmap, Pens,
 * Brushes, Fonts and Colors, and most return early when LearnData or RunData holds no data.
 * Several handlers also cast sender to CurveImage to read the channel's GrossAnaEnabled flags and
 * the model's AnalysisStyle, and these decide which regions and texts appear. ExtractSampleData
 * turns the curve's VR_0 and VR_100 into clamped point indices and pixel X values, which the
 * shading, X grid and X label handlers share.
 */
using System;
using System.Text;
using Talrenix.Utilities;
using Talrenix.Imaging;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>
    /// Implements a standard set of decorator delegates used to render
    /// additional information on the <see cref="CurveImage"/>.
    /// </summary>
    public static class CurveDecorators
    {
        private static bool _init = false;

        /// <summary>
        /// Extracts the sample data from the selected curve.
        /// </summary>
        /// <param name="d">The <see cref="CurveData"/></param>
        /// <param name="x1">First point as an X value.</param>
        /// <param name="x2">Final point as an X value.</param>
        public static void ExtractSampleData(CurveData d, out int x1, out int x2)
        {
            // The index results of the longer overload are thrown away here, so callers get only
            // the two pixel X values.
            int unused1, unused2;
            ExtractSampleData(d, out unused1, out unused2, out x1, out x2);
        }

        /// <summary>
        /// Extracts the sample data from the selected curve.
        /// </summary>
        /// <param name="d">The <see cref="CurveData"/></param>
        /// <param name="index1">First index.</param>
        /// <param name="index2">Final index.</param>
        /// <param name="x1">First point as an X value.</param>
        /// <param name="x2">Final point as an X value.</param>
        public static void ExtractSampleData(CurveData d, out int index1, out int index2, out int x1, out int x2)
        {
            // VR_0 and VR_100 are used as one-based positions, so subtracting 1 gives zero-based
            // indices into Points; for example, VR_0 = 1 gives index 0.
            index1 = d.Curve.VR_0 - 1;
            index2 = d.Curve.VR_100 - 1;

            // Each index is clamped into the range 0 to Points.Length - 1 before the lookups
            // below; for example, VR_100 = 500 with 300 points gives index2 = 299.
            if (index1 < 0) { index1 = 0; }
            if (index2 < 0) { index2 = 0; }
            if (index1 >= d.Points.Length) { index1 = d.Points.Length - 1; }
            if (index2 >= d.Points.Length) { index2 = d.Points.Length - 1; }

            // The results are the pixel columns of the already-scaled points at those indices, not
            // sample positions.
            x1 = d.Points[index1].X;
            x2 = d.Points[index2].X;
        }


        /// <summary>
        /// Draws the caption centred on the bitmap twice, first as a shadow offset 3 pixels right
        /// and down, then at the origin on top of it, so the second draw must come last.
        /// </summary>
        private static void DrawModeText(string text, DecoratorEventArgs e)
        {
            CurveImageState state = e.State as CurveImageState;

            // The using statement covers only the first DrawString, so the shadow brush is
            // disposed before the main text is drawn with the state's shared Learn brush.
            using (System.Drawing.SolidBrush shadow = new System.Drawing.SolidBrush(state.Colors.ModeText.Invert()))
            state.Graphics.DrawString(text,
                state.Fonts.Mode, shadow,
                new System.Drawing.RectangleF(3f, 3f, state.Bitmap.Width, state.Bitmap.Height),
                ImagingOps.MiddleCenter);
            state.Graphics.DrawString(text,
                state.Fonts.Mode, state.Brushes.Learn,
                new System.Drawing.RectangleF(0f, 0f, state.Bitmap.Width, state.Bitmap.Height),
                ImagingOps.MiddleCenter);
        }

        /// <summary>
        /// Maps the poll status to a localized resource string. Any status without a case leaves
        /// text empty, and an empty string is then drawn.
        /// </summary>
        private static void DrawPollStatus(PollStatus status, DecoratorEventArgs e)
        {
            CurveImageState state = e.State as CurveImageState;
            var text = "";

            switch (status)
            {
                case PollStatus.ConnectFail:
                    text = CfmOps.RM.GetString("DF_ConnectAttemptFail");
                    break;
                case PollStatus.Offline:
                    text = CfmOps.RM.GetString("CI_Offline");
                    break;
                case PollStatus.PollFail:
                    text = CfmOps.RM.GetString("DF_PollFailed");
                    break;
            }

            // Same shadow-then-text technique as DrawModeText, but with a 2 pixel offset and the
            // text anchored bottom centre in the CommStatus font.
            using (System.Drawing.SolidBrush shadow = new System.Drawing.SolidBrush(state.Colors.CommStatus.Invert()))
            state.Graphics.DrawString(text,
                state.Fonts.CommStatus, shadow,
                new System.Drawing.RectangleF(2f, 2f, state.Bitmap.Width, state.Bitmap.Height),
                ImagingOps.BottomCenter);
            state.Graphics.DrawString(text,
                state.Fonts.CommStatus, state.Brushes.CommStatus,
                new System.Drawing.RectangleF(0f, 0f, state.Bitmap.Width, state.Bitmap.Height),
                ImagingOps.BottomCenter);
        }

        /// <summary>
        /// Shades the area before the sample start and after the sample stop.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawSampleStartStopLines = (sender, e) =>
        {
            // The shading reads learned data only. It is skipped while learning, even if earlier
            // learned data is present.
            CurveImageState state = e.State as CurveImageState;
            if (state.LearnData.ContainsData)
            {
                if (state.IsLearning) { return; }

                System.Drawing.Color fill = state.Colors.SampleFill;

                int x1, x2;
                // x1 and x2 come from the learned points at the clamped VR_0 and VR_100 indices.
                ExtractSampleData(state.LearnData, out x1, out x2);
                
                using (System.Drawing.SolidBrush shade = new System.Drawing.SolidBrush(fill))
                {
                    // Shades from the left edge up to x1 and from x2 to the right edge, at full
                    // height. With a width of 400, x1 = 50 and x2 = 350, both strips are 50 pixels
                    // wide.
                    state.Graphics.FillRectangle(shade, 0, 0, x1, state.Bitmap.Height);
                    state.Graphics.FillRectangle(shade, x2, 0, state.Bitmap.Width - x2, state.Bitmap.Height);
                }
            }
        };

        /// <summary>
        /// Draws the signal detection regions on the graph
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawRegionIndicators = (sender, e) =>
        {
            // Both flags default to true, so when sender is not a CurveImage or the channel has no
            // settings, both kinds of region are treated as enabled.
            bool Area = true;
            bool AreaFac = true;
            CurveImage img = sender as CurveImage;

            if (img != null && img.CfmChannel.Memory.ChannelSettings != null)
            {
                var mask = img.CfmChannel.Memory.ChannelSettings.GrossAnaEnabled;
                Area = mask.HasFlag(Protocol.GrossAnalysis.Area);
                AreaFac = mask.HasFlag(Protocol.GrossAnalysis.AreaFactor);
            }

            //Signal detection regions
            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                using (System.Drawing.Pen pen = new System.Drawing.Pen(state.Colors.HRegion))
                {
                    // The horizontal bounds of the H region box come from the learned points at
                    // HIndex1 and HIndex2. The R1_R2_Peak case replaces them below.
                    int index1 = state.LearnData.HIndex1;
                    int index2 = state.LearnData.HIndex2;

                    int x1 = state.LearnData.Points[index1].X;
                    int x2 = state.LearnData.Points[index2].X;

                    // The boxes sit in the difference strip that starts at ActualHeight. They are
                    // inset by 10% of its height top and bottom for VR_HR_PEAK and by 20%
                    // otherwise. With diffHeight 50, modifierT is 5 and modifierB is 10, giving
                    // boxes 40 and 30 pixels tall.
                    int diffHeight = state.DifferenceHeight;
                    int graphHeight = state.ActualHeight;

                    int modifierT = (int)((float)diffHeight * 0.1f);
                    int modifierB = (int)((float)diffHeight * 0.2f);

                    // Maps a sample position in Curve.Data to a pixel column. With a width of 400
                    // and 200 samples, scaleX is 2.0, so a location of 75 rounds to (int)(150.5) =
                    // 150.
                    float scaleX = (float)state.Bitmap.Width / (float)state.LearnData.Curve.Data.Length;

                    // The H box depends on the analysis style. VR_HR_PEAK uses the point-based x1
                    // and x2, R1_R2_Peak spans VrLoc2_COLoc2 to HrLoc2_COLoc4, and any other style
                    // draws nothing.
                    if (!state.BasicMode & Area)
                        switch (img.CfmChannel.CfmModel.AnalysisStyle)
                        {
                            case Talrenix.Cfm.Protocol.AnalysisStyle.VR_HR_PEAK:
                                state.Graphics.DrawRectangle(pen,
                                    x1, graphHeight + modifierT,
                                    x2 - x1, diffHeight - modifierT - modifierT);
                                break;
                            case Talrenix.Cfm.Protocol.AnalysisStyle.R1_R2_Peak:

                                x1 = (int)(scaleX * state.LearnData.Curve.VrLoc2_COLoc2 + 0.5f);
                                x2 = (int)(scaleX * state.LearnData.Curve.HrLoc2_COLoc4 + 0.5f);

                                state.Graphics.DrawRectangle(pen,
                                    x1, graphHeight + modifierB,
                                    x2 - x1, diffHeight - modifierB - modifierB);
                                break;
                            default:
                                break;
                        }

                    // Basic mode draws the V box whatever the AreaFactor flag says. The same pen
                    // is reused, so its colour is switched to VRegion first.
                    if (state.BasicMode || AreaFac)
                    {
                        x1 = (int)(scaleX * state.LearnData.Curve.VrLoc1_COLoc1 + 0.5f);
                        x2 = (int)(scaleX * state.LearnData.Curve.VrLoc2_COLoc2 + 0.5f);
                        pen.Color = state.Colors.VRegion;
                        state.Graphics.DrawRectangle(pen,
                            x1, graphHeight + modifierB,
                            x2 - x1, diffHeight - modifierB - modifierB);
                    }
                }
            }
        };

        /// <summary>
        /// Draws the horizontal region lines.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawHRegionLines = (sender, e) =>
        {
            CurveImage img = sender as CurveImage;

            // Returns early when the Area flag is off or the style is R1_R2_Peak. Without settings
            // or a CurveImage sender, the lines are still drawn.
            if (img != null && img.CfmChannel.Memory.ChannelSettings != null)
            {
                if((img.CfmChannel.Memory.ChannelSettings.GrossAnaEnabled & 
                    Talrenix.Cfm.Protocol.GrossAnalysis.Area) == 0 ||
                    img.CfmChannel.CfmModel.AnalysisStyle == 
                    Talrenix.Cfm.Protocol.AnalysisStyle.R1_R2_Peak)
                    return;
            }

            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                int height = state.ActualHeight;
                // Converts a curve value to a pixel height as a share of the curve's full height,
                // then flips it because screen Y grows downward. With actualHeight 1000, height
                // 200 and HrLoc1_COLoc3 250, h1 = (int)(50.5) = 50 and y1 = 150.
                int actualHeight = CurveImage.ActualHeight(state.LearnData.Curve);

                int h1 = (int)((float)state.LearnData.Curve.HrLoc1_COLoc3 / (float)actualHeight * height + 0.5f);
                int h2 = (int)((float)state.LearnData.Curve.HrLoc2_COLoc4 / (float)actualHeight * height + 0.5f);
                int y1 = height - h1;
                int y2 = height - h2;


                // Sets the width of the shared pen from the global line thickness on every call,
                // before any mode check.
                state.Pens.HRegionLine.Width = CfmSettings.Instance.LineThickness;

                // Basic mode shows no horizontal lines. The pen width is still updated above.
                if (!state.BasicMode)
                {
                    state.Graphics.DrawLine(state.Pens.HRegionLine, 0, y2, state.Bitmap.Width, y2);
                    state.Graphics.DrawLine(state.Pens.HRegionLine, 0, y1, state.Bitmap.Width, y1);
                }
            }
        };

        /// <summary>
        /// Draws the vertical region lines.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawVRegionLines = (sender, e) =>
        {
            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                int height = state.ActualHeight;

                float scaleX = (float)state.Bitmap.Width / (float)state.LearnData.Curve.Data.Length;
                int x1 = (int)(scaleX * state.LearnData.Curve.VrLoc1_COLoc1 + 0.5f);
                int x2 = (int)(scaleX * state.LearnData.Curve.VrLoc2_COLoc2 + 0.5f);

                state.Pens.VRegionLine.Width = CfmSettings.Instance.LineThickness;

                // Despite its name, this flag holds the AreaFactor bit. It defaults to true when
                // the settings cannot be read.
                var Area = true;
                CurveImage img = sender as CurveImage;

                if (img != null && img.CfmChannel.Memory.ChannelSettings != null)
                {
                    Area = img.CfmChannel.Memory.ChannelSettings.GrossAnaEnabled.HasFlag(
                        Talrenix.Cfm.Protocol.GrossAnalysis.AreaFactor);
                }

                // img is read here without a null check.
                if(!state.BasicMode & Area && 
                    img.CfmChannel.CfmModel.AnalysisStyle == Talrenix.Cfm.Protocol.AnalysisStyle.VR_HR_PEAK)
                {
                    // Non-basic VR_HR_PEAK with AreaFactor enabled draws two full-height vertical
                    // lines at the VrLoc1 and VrLoc2 positions.
                    state.Graphics.DrawLine(state.Pens.VRegionLine, x1, 0, x1, height);
                    state.Graphics.DrawLine(state.Pens.VRegionLine, x2, 0, x2, height);
                } 
                else if (!state.BasicMode &&
                    img.CfmChannel.CfmModel.AnalysisStyle == 
                    Talrenix.Cfm.Protocol.AnalysisStyle.R1_R2_Peak)
                {
                    // In the R1_R2_Peak branch, AreaFactor controls only the V part: an outlined
                    // and tinted band from x1 to x2. The H band to its right is decided separately
                    // below.
                    if (Area)
                {

                    state.Graphics.DrawRectangle(state.Pens.VRegionLine,
                        x1, 0, x2 - x1, //I use subtraction for the x value because DrawRectangle
                        height); //takes a width not an x2

                    // FromArgb(75, c) keeps c's RGB and sets alpha to 75 of 255, so the fill is
                    // translucent over the curve.
                    System.Drawing.Color c = img.BgVrColor;

                    using (System.Drawing.Brush brush =
                        new System.Drawing.SolidBrush(
                            System.Drawing.Color.FromArgb(75, c)))
                    {
                        state.Graphics.FillRectangle(brush,
                        x1, 0, x2 - x1, //I use subtraction for the x value because FillRectangle
                        height); //takes a width not an x2
                    }

                }

                    // Unlike the checks above, missing settings count here as Area being enabled.
                    if (img.CfmChannel.Memory.ChannelSettings == null ||
                        img.CfmChannel.Memory.ChannelSettings.GrossAnaEnabled.HasFlag(
                        Talrenix.Cfm.Protocol.GrossAnalysis.Area))
                    {
                        // x3 uses the same sample-to-pixel scale, so the H band runs from the end
                        // of the V band at x2 to the HrLoc2_COLoc4 position.
                        int x3 = (int)(scaleX * state.LearnData.Curve.HrLoc2_COLoc4 + 0.5f);

                        state.Graphics.DrawRectangle(state.Pens.HRegionLine,
                            x2, 0, x3 - x2, //I use subtraction for the x value because DrawRectangle
                            height); //takes a width not an x2

                        System.Drawing.Color c = img.BgHrColor;

                        using (System.Drawing.Brush brush =
                            new System.Drawing.SolidBrush(
                                System.Drawing.Color.FromArgb(75, c)))
                        {
                            state.Graphics.FillRectangle(brush,
                            x2, 0, x3 - x2, //I use subtraction for the x value because FillRectangle
                            height); //takes a width not an x2
                        }
                        
                        
                    }
                
                }
                else if (state.BasicMode)
                {
                    // Basic mode draws one box from x1 to x2. Its bottom edge sits at the same
                    // height the HrLoc1_COLoc3 line would have in DrawHRegionLines.
                    int actualHeight = CurveImage.ActualHeight(state.LearnData.Curve);
                    int h1 = (int)((float)state.LearnData.Curve.HrLoc1_COLoc3 / (float)actualHeight * height + 0.5f);
                    int nHeight = height - h1; //helps to write it cleaner
                    int boxPad = 20;

                    // boxPad becomes 20 - 10 = 10. With height 200 and h1 50, nHeight is 150 and
                    // the box spans y = 10 to 150.
                    boxPad -= (int)((float)boxPad * 0.5); //this draws the box small enough so the axes are not covered

                    state.Graphics.DrawRectangle(state.Pens.VRegionLine, x1, boxPad, x2 - x1,
                        nHeight - boxPad);
                }
            }            
        };

        /// <summary>
        /// Draws the alignment height line on the graph.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawAlignmentHeight = (sender, e) =>
        {
            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                int height = state.ActualHeight;

                // scaleY is the alignment height as a fraction of the raw target peak, applied to
                // the peak's pixel rise above the bottom. With height 200, peak Y 40 and a ratio
                // of 0.5, y = 200 - (int)(80.5) = 120.
                float scaleY = (float)state.LearnData.Curve.AlignHeight / state.LearnData.Curve.TargPeakRaw;
                System.Drawing.Point peakPoint = state.LearnData.Points[state.LearnData.PeakIndex];
                int y = height - (int)((height - peakPoint.Y) * scaleY + 0.5f);

                int x1 = 0;
                int x2 = 0;
                System.Drawing.Point[] points = state.LearnData.Points;

                // Rising scans from the first point for the first one above the line (smaller Y)
                // and draws from the left edge to it. Otherwise the scan starts at the peak, looks
                // for the first point below the line and draws from there to the right edge. If no
                // point matches, x1 and x2 stay 0 and the line has no length.
                if (state.AlignmentSlope == AlignmentSlope.Rising)
                {
                    for (int i = 0; i < points.Length; i++)
                        if (points[i].Y < y)
                        {
                            x2 = points[i].X;
                            x1 = 0;
                            break;
                        }
                }
                else
                {
                    for (int i = state.LearnData.PeakIndex; i < points.Length; i++)
                        if (points[i].Y > y)
                        {
                            x1 = points[i].X;
                            x2 = state.Bitmap.Width;
                            break;
                        }
                }

                state.Pens.Alignment.Width = CfmSettings.Instance.LineThickness;
                state.Graphics.DrawLine(state.Pens.Alignment, x1, y, x2, y);
            }
        };


        /// <summary>
        /// Draws the Y values along the right side of the graph. This only draws
        /// values for the grids.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawYAxes = (sender, e) =>
        {
            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                int height = state.ActualHeight;

                // Grid rows span from the peak's Y down to ActualHeight in YGridCount equal steps,
                // and the labels fall from TargPeakConv by stepC per row, so zero is never
                // labelled. With height 200, peak Y 40, 4 rows and TargPeakConv 1000, the labels
                // are 1000, 750, 500 and 250, 40 pixels apart.
                int peakY = state.LearnData.Points[state.LearnData.PeakIndex].Y;
                int targetPeakConv = state.LearnData.Curve.TargPeakConv;
                float stepY = (float)(height - peakY) / (float)state.YGridCount;
                float stepC = (float)targetPeakConv / (float)state.YGridCount;
                // Each label is lifted a sixth of a step above its grid line. In the example
                // above, the first label's top is at 40 + 0.5 - 6.67, about 33.8.
                float offsetY = stepY / 6.0f;

                for (int i = 0; i < state.YGridCount; i++)
                {
                    // The layout rectangle runs from yPos to the bottom, and TopRight alignment
                    // puts each label against the right edge.
                    float yPos = peakY + (stepY * i + 0.5f) - offsetY;

                    state.Graphics.DrawString((int)(targetPeakConv - (i * stepC)) + "",
                        state.Fonts.Axis, state.Brushes.YAxis,
                        new System.Drawing.RectangleF(0f, yPos, state.Bitmap.Width, state.Bitmap.Height - yPos),
                        ImagingOps.TopRight);
                }
            }
        };

        /// <summary>
        /// Draws the Y percent values along the right side of the graph. This only draws
        /// values for the grids.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawYPercentAxes = (sender, e) =>
        {
            CurveImageState state = e.State as CurveImageState;

            if (!state.LearnData.ContainsData)
                return;

            // Uses the same row spacing and label offset as DrawYAxes but writes percentages of
            // the peak. With 4 rows that is 100%, 75%, 50% and 25%, and with 3 rows the float
            // string of 66.66667 appears.
            int peakY = state.LearnData.Points[state.LearnData.PeakIndex].Y;
            float stepY = (float)(state.ActualHeight - peakY) / (float)state.YGridCount;
            float offsetY = stepY / 6.0f;

            for (int i = 0; i < state.YGridCount; i++)
            {
                float yPos = peakY + (stepY * i + 0.5f) - offsetY;

                state.Graphics.DrawString((100.0f - 100.0f * i / state.YGridCount) + "%",
                    state.Fonts.Axis, state.Brushes.YAxis,
                    new System.Drawing.RectangleF(0f, yPos, state.Bitmap.Width, state.Bitmap.Height - yPos),
                    ImagingOps.TopRight);
            }
        };


        /// <summary>
        /// Draws the "Learning" mode text on the graph
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawLearnText = (sender, e) =>
        {
            // Each mode-text handler passes an uppercased localized resource string to
            // DrawModeText, which centres it with a shadow.
            DrawModeText(CfmOps.RM.GetString("CI_Learning").ToUpper(), e);
        };

        /// <summary>
        /// Draws the "Shutting Down" message.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawShutDownText = (sender, e) =>
        {
            DrawModeText(CfmOps.RM.GetString("IO_RelayFunctionShutdown").ToUpper(), e);
        };

        /// <summary>
        /// Draws the "No Learn" text
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawNoLearnText = (sender, e) =>
        {
            DrawModeText(CfmOps.RM.GetString("CI_NoLearn").ToUpper(), e);
        };

        /// <summary>
        /// Draws the "Learn Failure" text.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawLearnFailText = (sender, e) =>
        {
            DrawModeText(CfmOps.RM.GetString("CI_LearnFail").ToUpper(), e);
        };

        /// <summary>
        /// Draw the grid.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawYGrid = (sender, e) =>
        {
            // Grid rows use the same step as the Y labels but truncate instead of rounding, so a
            // line and its label can differ by a pixel.
            CurveImageState state = e.State as CurveImageState;

            if (!state.LearnData.ContainsData)
                return;

            int peakY = state.LearnData.Points[state.LearnData.PeakIndex].Y;
            float stepY = (float)(state.ActualHeight - peakY) / (float)state.YGridCount;
            int yPos;
            // Stops the lines short of the right edge by four times the axis font size to leave
            // room for the labels. A width of 400 with a 10-point font ends the lines at 360.
            int width = (int)(state.Bitmap.Width - 4 * state.Fonts.Axis.Size);

            for (int i = 0; i < state.YGridCount; i++)
            {
                yPos = peakY + (int)(stepY * i);
                state.Graphics.DrawLine(state.Pens.Grid, 0, yPos, width, yPos);
            }
        };

        /// <summary>
        /// Draws the bottom X axis grid lines.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawXGrid = (sender, e) =>
        {

            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                int x1, x2;

                ExtractSampleData(state.LearnData, out x1, out x2);

                float step = (x2 - x1) / state.XSampleCount;

                // The loop is inclusive, so XSampleCount + 1 vertical lines are drawn, the first
                // at x1.
                for (int i = 0; i <= state.XSampleCount; i++)
                {
                    int x = (int)(i * step + x1 + 0.5f);
                    state.Graphics.DrawLine(state.Pens.Grid, x, 0, x, state.ActualHeight);
                }
            }
        };

        /// <summary>
        /// Draws the bottom X axis values.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawXSamples = (sender, e) =>
        {
            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                int x1, x2;
                int x11, x22;
                // Label values come from the clamped indices, while label positions come from the
                // pixel X values.
                ExtractSampleData(state.LearnData, out x11, out x22, out x1, out x2);

                int step = (x22 - x11) / state.XSampleCount;
                float stepP = (x2 - x1) / state.XSampleCount;
                // The numbering starts at VR_0, which matches the one-based index. With VR_0 = 1,
                // VR_100 = 101 and 4 samples, step is 25 and the labels read 1, 26, 51, 76 and
                // 101.
                float start = state.LearnData.Curve.VR_0;

                for (int i = 0; i <= state.XSampleCount; i++)
                {
                    // Labels sit 1.5 axis font sizes above ActualHeight, with their left edge at
                    // each step's pixel position.
                    state.Graphics.DrawString((int)(start + i * step + 0.5f) + "", state.Fonts.Axis, state.Brushes.XAxis,
                                                (i * stepP) + x1,
                                                state.ActualHeight - state.Fonts.Axis.Size * 1.5f);
                }
            }
        };

        /// <summary>
        /// Draws the bottom x axis values but shows the percentage.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawXPercent = (sender, e) =>
        {

            CurveImageState state = e.State as CurveImageState;

            if (state.LearnData.ContainsData)
            {
                int x1, x2;

                ExtractSampleData(state.LearnData, out x1, out x2);

                // Positions are spaced evenly from x1 to x2, and the labels run from 0% to 100%.
                // With 4 samples that is 0%, 25%, 50%, 75% and 100%, drawn 2 font sizes above
                // ActualHeight.
                float step = (float)(x2 - x1) / state.XSampleCount;

                for (int i = 0; i <= state.XSampleCount; i++)
                {
                    state.Graphics.DrawString((int)(100.0f * i / state.XSampleCount + 0.5f) + "%", state.Fonts.Axis, state.Brushes.XAxis,
                        i * step + x1,
                        state.ActualHeight - state.Fonts.Axis.Size * 2.0f);
                }
            }
        };

        /// <summary>
        /// Draws the error message
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawErrorMessage = (sender, e) =>
        {
            CurveImageState state = e.State as CurveImageState;

            // Error text is tied to the run curve and is suppressed while learning.
            if (!state.RunData.ContainsData || state.IsLearning)
                return;

            // Messages start one tenth of the width in from the left and a quarter of the height
            // down.
            float x = state.Bitmap.Width / 10.0f;
            float y = state.Bitmap.Height / 4.0f;
            Protocol.TestResult status = state.RunData.Curve.TestResult;

            for (int i = 0; i < state.ErrorMessages.Count; i++)
            {
                // A Good result draws no message. The brush depends on where the status falls
                // against the ordered thresholds: below Status_Sigma uses GrossFail, below
                // Status_Insul uses SigmaFail, and the rest use InsulationFail.
                if (status != Protocol.TestResult.Good)
                {
                    if (status < Protocol.TestResult.Status_Sigma)
                        state.Graphics.DrawString(state.ErrorMessages[i], state.Fonts.Error, state.Brushes.GrossFail, x, y);
                    else if (status < Protocol.TestResult.Status_Insul)
                        state.Graphics.DrawString(state.ErrorMessages[i], state.Fonts.Error, state.Brushes.SigmaFail, x, y);
                    else if (status >= Protocol.TestResult.Status_Insul)
                        state.Graphics.DrawString(state.ErrorMessages[i], state.Fonts.Error, state.Brushes.InsulationFail, x, y);

                    // Each message goes on its own line, advanced by 1.5 times the error font
                    // size, rounded; a 12-point font gives 18.
                    y += (int)(state.Fonts.Error.Size * 1.5f + 0.5f);
                }
            }
        };

        /// <summary>
        /// Draws the Holding Action
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawHolding = (sender, e) =>
        {
            // The Holding caption goes top right in the Mode font, with a brush built from a fixed
            // colour passed through Invert.
            System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(
                System.Drawing.Color.FromArgb(125, 255, 255, 0).Invert()
                );

            CurveImageState state = e.State as CurveImageState;
            state.Graphics.DrawString(CfmOps.RM.GetString("CI_Holding"),
                state.Fonts.Mode, brush, new System.Drawing.RectangleF(0f, 0f, state.Bitmap.Width, state.Bitmap.Height),
                ImagingOps.TopRight);
        };

        /// <summary>
        /// Draws the peak text
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawPeakText = (sender, e) =>
        {

            // Peak defaults to true, so the text shows when the settings cannot be read.
            bool Peak = true;
            CurveImage img = sender as CurveImage;

            if (img != null && img.CfmChannel.Memory.ChannelSettings != null)
            {
                Peak = img.CfmChannel.Memory.ChannelSettings.GrossAnaEnabled.HasFlag(
                    Talrenix.Cfm.Protocol.GrossAnalysis.Peak);
            }

            CurveImageState state = e.State as CurveImageState;

            if (state.RunData.Curve != null && !state.IsLearning)
            {

                string text = "";

                // Reads as localized label, ": ", ActPeak, a space, then the registry's range
                // units. When Peak is off outside basic mode, the empty string is still drawn.
                if (Peak || state.BasicMode)
                    text = CfmOps.RM.GetString("set_GT_Peak") + ": " + state.RunData.Curve.ActPeak + " " +
                        img.CfmChannel.CfmModel.Registry.RangeUnits;

                state.Graphics.DrawString(text, state.Fonts.Tolerance, state.Brushes.Peak,
                    new System.Drawing.RectangleF(0f, 0f, state.Bitmap.Width, state.Bitmap.Height),
                    ImagingOps.TopLeft);
            }
        };

        /// <summary>
        /// Draws the HR text - Also shows HR Cda Lower limits.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawHRText = (sender, e) =>
        {
            // Area defaults to true when the channel settings are unavailable.
            bool Area = true;
            CurveImage img = sender as CurveImage;

            if (img != null && img.CfmChannel.Memory.ChannelSettings != null)
            {
                Area = img.CfmChannel.Memory.ChannelSettings.GrossAnaEnabled.HasFlag(
                    Talrenix.Cfm.Protocol.GrossAnalysis.Area);
            }

            CurveImageState state = e.State as CurveImageState;

            if (state.RunData.Curve != null && !state.IsLearning)
            {
                // The values are divided by 10 and rounded to one decimal, so 1234 shows as 123.4%
                // and a lower value of 125 shows as 12.5%.
                string cdaLwr = System.Math.Round(state.RunData.Curve.ActAreaCDALwr / 10.0, 1) + "%";
                string actual = System.Math.Round(state.RunData.Curve.ActArea / 10.0, 1) + "%";
                string text = "-";
                
                // In basic mode the label stays "-", so only the values show, for example "-12.5%
                // / +123.4%". Otherwise the label reads as an R1 "2" or HR prefix, depending on
                // AnalysisStyle.
                if (!state.BasicMode & Area)
                {
                    if (img.CfmChannel.CfmModel.AnalysisStyle ==
                        Talrenix.Cfm.Protocol.AnalysisStyle.R1_R2_Peak)
                        text = CfmOps.RM.GetString("CI_R1") + "2: -";
                    else text = CfmOps.RM.GetString("CI_HR") + ": -";
                }

                // The leading newline puts this text on the second line, under the peak text drawn
                // at the same top-left anchor.
                if (state.BasicMode || Area)
                    state.Graphics.DrawString(
                        "\n" + text + cdaLwr + " / +" + actual,
                        state.Fonts.Tolerance, state.Brushes.HRegion,
                        new System.Drawing.RectangleF(0f, 0f, state.Bitmap.Width, state.Bitmap.Height),
                        ImagingOps.TopLeft);
            }
        };

        /// <summary>
        /// Draws the V/R text - Also shows VR Cda Lower limits.
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawVRText = (sender, e) =>
        {
            // Factor holds the AreaFactor bit and defaults to true when the settings cannot be
            // read.
            bool Factor = true;
            CurveImage img = sender as CurveImage;

            if (img != null && img.CfmChannel.Memory.ChannelSettings != null)
            {
                Factor = img.CfmChannel.Memory.ChannelSettings.GrossAnaEnabled.HasFlag(
                    Talrenix.Cfm.Protocol.GrossAnalysis.AreaFactor);
            }

            CurveImageState state = e.State as CurveImageState;

            if(state.RunData.Curve != null && !state.IsLearning)
            {
                // Scaled like the HR values, so each raw value is divided by 10 and rounded to one
                // decimal before "%" is appended.
                string cdaLwr = System.Math.Round(state.RunData.Curve.ActAFactCDALwr / 10.0, 1) + "%";
                string actual = System.Math.Round(state.RunData.Curve.ActAFact / 10.0, 1) + "%";
                string text = "";

                // Only non-basic mode builds a label, using an R1 "1" or VR prefix. In basic mode
                // text stays empty and only the two newlines are drawn.
                if (!state.BasicMode & Factor)
                {
                    if (img.CfmChannel.CfmModel.AnalysisStyle == Talrenix.Cfm.Protocol.AnalysisStyle.R1_R2_Peak)
                        text = CfmOps.RM.GetString("CI_R1") + "1: -" + cdaLwr + "/" + actual;
                    else text = CfmOps.RM.GetString("CI_VR") + ": -" + cdaLwr + "/" + actual;
                }

                // Two leading newlines place this on the third line, below the peak and HR text.
                if (state.BasicMode || Factor)
                    state.Graphics.DrawString("\n\n" +
                        text,
                        state.Fonts.Tolerance, state.Brushes.VRegion,
                        new System.Drawing.RectangleF(0f, 0f, state.Bitmap.Width, state.Bitmap.Height),
                        ImagingOps.TopLeft);
            }
        };

        /// <summary>
        /// Draws the "Offline" connection status message at the bottom of the graph
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawPollStatusOffline = (sender, e) =>
        {
            // Each poll-status handler passes a fixed PollStatus to DrawPollStatus, which looks up
            // the localized message and draws it bottom centre.
            DrawPollStatus(PollStatus.Offline, e);
        };

        /// <summary>
        /// Draws the "Connect Attempt Failed" connection status message at the bottom of the graph
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawPollStatusConnectFail = (sender, e) =>
        {
            DrawPollStatus(PollStatus.ConnectFail, e);
        };

        /// <summary>
        /// Draws the "Communication Failure at Poll" connection status message at the bottom of the graph
        /// </summary>
        public readonly static EventHandler<DecoratorEventArgs> DrawPollStatusPollFail = (sender, e) =>
        {
            DrawPollStatus(PollStatus.PollFail, e);
        };
    }
}
