/*
 * Draws overlays onto a trend graph bitmap, taking the CfmTrendGraphState from the
 * DecoratorEventArgs: limit labels, sigma tolerance labels and polylines, vertical fail markers,
 * and a blank fill. Limits come from s.Values or from the run curve in s.ChannelResponses. Text
 * goes in the rectangle to the right of Positions.TitlePosition, aligned top, middle or bottom.
 * Values kept in tenths are divided by 10 and passed through GetPadded. Fail lines and sigma
 * polylines place each reading at its bar centre using SeperatorPosition, ReadingCount and
 * BarRatio.
 */
using System;
using System.Drawing;

using Talrenix.Cfm.Protocol;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
	public static class CfmTrendGraphDecorators
	{
		/// <summary>
		/// While dragging, or when no drag is committed, the labels come from s.Values. Otherwise,
		/// with a run curve present, the bounds come from the curve: area bounds for HRegion and
		/// factor bounds for VRegion. Any other graph type then draws nothing. The T label is 0 in
		/// every branch.
		/// </summary>
		public static readonly EventHandler<DecoratorEventArgs> DrawYRegionAxis = delegate(object sender, DecoratorEventArgs e)
			{
				TrendGraph g = sender as TrendGraph;
				CfmTrendGraphState s = e.State as CfmTrendGraphState;
				if (s != null)
				{
					if (g != null && g.IsDragging)
					{
						DrawYAxis(s, 0, s.Values.LowerLimit, s.Values.UpperLimit);
					}
					else if (g != null && !g.IsDragging && !g.IsDraggingCommitted)
					{
						DrawYAxis(s, 0, s.Values.LowerLimit, s.Values.UpperLimit);
					}
					else if (s.ChannelResponses != null && s.ChannelResponses.RunCurve != null)
					{
						ICurveResponse c = s.ChannelResponses.RunCurve;
						if (s.GraphType == CfmTrendGraphType.HRegion)
						{
							DrawYAxis(s, 0, c.TolGAreaCoL, c.TolGAreaCoU);
						}
						else if (s.GraphType == CfmTrendGraphType.VRegion)
						{
							DrawYAxis(s, 0, c.TolGAFactCoL, c.TolGAFactCoU);
						}
					}
					else
					{
						DrawYAxis(s, 0, s.Values.LowerLimit, s.Values.UpperLimit);
					}
				}
			};

		/// <summary>
		/// Labels are absolute values in range units: target peak plus UpperLimit and target peak
		/// minus LowerLimit. For example, target 500 with UpperLimit 25 gives "G+ 525". Without a
		/// run curve both labels read 0 and no T label is drawn.
		/// </summary>
		public static readonly EventHandler<DecoratorEventArgs> DrawPeakRegionAxis = delegate(object sender, DecoratorEventArgs e)
			{
				CfmTrendGraphState s = e.State as CfmTrendGraphState;
				int target = 0;
				if (s != null)
				{
					RectangleF r = new RectangleF(s.Positions.TitlePosition, 0, s.Bitmap.Width - s.Positions.TitlePosition, s.Bitmap.Height);
					ICurveResponse c = null;
					string unit = "LB";
					TrendGraph g = sender as TrendGraph;
					if (g != null)
					{
						unit = g.RangeUnits;
					}
					int upper = 0;
					int lower = 0;
					if (s.ChannelResponses != null && s.ChannelResponses.RunCurve != null)
					{
						c = s.ChannelResponses.RunCurve;
						target = c.TargPeakConv;
						upper = target + s.Values.UpperLimit;
						lower = target - s.Values.LowerLimit;
					}

					s.Graphics.DrawString(string.Format("G+ {0} {1}", upper, unit), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.TopLeft);
					s.Graphics.DrawString(string.Format("G- {0} {1}", lower, unit), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.BottomLeft);
					if (c != null)
					{
						s.Graphics.DrawString(string.Format("T: {0} {1}", c.TargPeakConv, unit), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.MiddleLeft);
					}
					// The target != 0 test prevents division by zero. With target 500 and
					// UpperLimit 25, (525 / 500) * 100 - 100 = 5, so the label shows "( 5.0%)".
					if (s.IsLogAnalysis && target != 0)
					{
						// The rectangle moves down by 2.5% of the graph width for the top
						// percentage. It then moves up by 5%, a net 2.5% upward, so the bottom
						// percentage sits above the G- label.
						r.Offset(0, g.Width * 0.025f);

						double nupper = ((double) (target + s.Values.UpperLimit) / target) * 100;
						nupper -= 100;

						s.Graphics.DrawString(string.Format("( {0}%)", GetPadded(Math.Round(nupper, 1))), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.TopLeft);
						r.Offset(0, -(g.Width * 0.05f));

						double nlower = ((double) (target - s.Values.LowerLimit) / target) * 100;
						nlower -= 100;
						s.Graphics.DrawString(string.Format("( {0}%)", GetPadded(Math.Round(nlower, 1))), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.BottomLeft);
					}
				}
			};

		/// <summary>
		/// Limits here are tenths of a percent: UpperLimit 35 becomes "G+ 3.5%". Nothing is drawn
		/// unless there is a run curve with a nonzero target peak.
		/// </summary>
		public static readonly EventHandler<DecoratorEventArgs> DrawPeakYRegionAxis = delegate(object sender, DecoratorEventArgs e)
			{
				CfmTrendGraphState s = e.State as CfmTrendGraphState;
				if (s != null)
				{
					RectangleF r = new RectangleF(s.Positions.TitlePosition, 0, s.Bitmap.Width - s.Positions.TitlePosition, s.Bitmap.Height);
					ICurveResponse c = null;
					string unit = "LB";
					TrendGraph g = sender as TrendGraph;
					if (g != null)
					{
						unit = g.RangeUnits;
					}
					double upper = 0.0;
					double lower = 0.0;
					if (s.ChannelResponses != null && s.ChannelResponses.RunCurve != null)
					{
						c = s.ChannelResponses.RunCurve;
						if (c.TargPeakConv != 0)
						{
							upper = (double)s.Values.UpperLimit / 10.0;
							lower = (double)s.Values.LowerLimit / 10.0;
							s.Graphics.DrawString(string.Format("G+ {0}%", GetPadded(Math.Round(upper, 1))), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.TopLeft);
							s.Graphics.DrawString(string.Format("G- {0}%", GetPadded(Math.Round(lower, 1))), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.BottomLeft);
							if (c != null)
							{
								s.Graphics.DrawString(string.Format("T: {0} {1}", c.TargPeakConv, unit), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.MiddleLeft);
							}
						}
					}
				}
			};

		/// <summary>
		/// Returns without drawing when there are no readings. A Cfm graph with a run curve labels
		/// the curve's sigma peak tolerances in range units and centres the polylines on the curve
		/// target. Otherwise the labels take the last reading's Other[0] and Other[1] as tenths of
		/// a percent, around s.Values.Target. The leading "\n" and trailing "\n " place each label
		/// one text line in from its edge.
		/// </summary>
		public static readonly EventHandler<DecoratorEventArgs> DrawSigmaRegion = delegate(object sender, DecoratorEventArgs e)
			{
				CfmTrendGraphState s = e.State as CfmTrendGraphState;
				if (s.Readings.Count < 1)
				{
					return;
				}
				string unit = "lb";
				TrendGraph g = sender as TrendGraph;
				if (g != null)
				{
					unit = g.RangeUnits;
				}
				RectangleF r = new RectangleF(s.Positions.TitlePosition, 0, s.Bitmap.Width - s.Positions.TitlePosition, s.Bitmap.Height);
				Brush b = (s.Brushes as CfmTrendGraphBrushes).SigmaTolerance;
				if (s.GraphType == CfmTrendGraphType.Cfm && s.ChannelResponses != null && s.ChannelResponses.RunCurve != null)
				{
					ICurveResponse c = s.ChannelResponses.RunCurve;
					s.Graphics.DrawString(string.Format("\nS+ {0}{1}", c.TolSPeakCoU, unit), s.Fonts.YAxis, b, r, ImagingOps.TopLeft);
					s.Graphics.DrawString(string.Format("S- {0}{1}\n ", c.TolSPeakCoL, unit), s.Fonts.YAxis, b, r, ImagingOps.BottomLeft);
					DrawSigmaTolerances(s, c.TargPeakConv, s.Values.LowerLimit, s.Values.UpperLimit);
				}
				else
				{
					int upper = s.Readings[s.Readings.Count - 1].Other[0];
					int lower = s.Readings[s.Readings.Count - 1].Other[1];
					s.Graphics.DrawString(string.Format("\nS+ {0}%", GetPadded(Math.Round((upper / 10d), 1))), s.Fonts.YAxis, b, r, ImagingOps.TopLeft);
					s.Graphics.DrawString(string.Format("S- {0}%\n ", GetPadded(Math.Round((lower / 10d), 1))), s.Fonts.YAxis, b, r, ImagingOps.BottomLeft);
					DrawSigmaTolerances(s, s.Values.Target, s.Values.LowerLimit, s.Values.UpperLimit);
				}
			};
		/// <summary>
		/// Draws a full-height line at a reading's bar centre when Other[2] exists and is not 1.
		/// For example, width 600, separator 100 and ReadingCount 50 give barWidth 10. With
		/// BarRatio 0.8, reading 3 sits at x = 100 + 30 + 4 = 134.
		/// </summary>
		public static readonly EventHandler<DecoratorEventArgs> DrawSigmaFailLines = delegate(object sender, DecoratorEventArgs e)
			{
				CfmTrendGraphState s = e.State as CfmTrendGraphState;
				float barWidth = (float)(s.Bitmap.Width - s.Positions.SeperatorPosition) / (float)s.Parameters.ReadingCount;
				for (int i = 0; i < s.Readings.Count; i++)
				{
					int x = s.Positions.SeperatorPosition + (int)((barWidth * i) + 0.5f) + (int)((barWidth * s.Parameters.BarRatio / 2) + 0.5f);
					if (s.Readings[i].Other != null && s.Readings[i].Other.Length > 2 && s.Readings[i].Other[2] != 1)
					{
						s.Graphics.DrawLine((s.Pens as CfmTrendGraphPens).SigmaFail, x, 0, x, s.Bitmap.Height);
					}
				}
			};

		/// <summary>
		/// Uses the same placement as the sigma fail lines but tests Other[3] and draws with the
		/// InsulationFail pen.
		/// </summary>
		public static readonly EventHandler<DecoratorEventArgs> DrawInsulationFailLines = delegate(object sender, DecoratorEventArgs e)
			{
				CfmTrendGraphState s = e.State as CfmTrendGraphState;
				float barWidth = (float)(s.Bitmap.Width - s.Positions.SeperatorPosition) / (float)s.Parameters.ReadingCount;
				for (int i = 0; i < s.Readings.Count; i++)
				{
					int x = s.Positions.SeperatorPosition + (int)((barWidth * i) + 0.5f) + (int)((barWidth * s.Parameters.BarRatio / 2) + 0.5f);
					if (s.Readings[i].Other != null && s.Readings[i].Other.Length > 3 && s.Readings[i].Other[3] != 1)
					{
						s.Graphics.DrawLine((s.Pens as CfmTrendGraphPens).InsulationFail, x, 0, x, s.Bitmap.Height);
					}
				}
			};

		/// <summary>
		/// Fills the whole bitmap with silver and draws no text.
		/// </summary>
		public static readonly EventHandler<DecoratorEventArgs> DrawDisabledText = delegate(object sender, DecoratorEventArgs e)
			{
				CfmTrendGraphState s = e.State as CfmTrendGraphState;
				s.Graphics.Clear(Color.Silver);
			};

		/// <summary>
		/// Whole values get ".0" appended, so 3 becomes "3.0" and 3.5 stays "3.5". Callers round to
		/// one decimal first.
		/// </summary>
		public static string GetPadded(double value)
		{
			if (value == (int)value)
			{
				return value.ToString() + ".0";
			}
			return value.ToString();
		}

		/// <summary>
		/// lower and upper are tenths of a percent; target is printed unscaled.
		/// </summary>
		private static void DrawYAxis(CfmTrendGraphState s, int target, int lower, int upper)
		{
			RectangleF r = new RectangleF(s.Positions.TitlePosition, 0, s.Bitmap.Width - s.Positions.TitlePosition, s.Bitmap.Height);
			s.Graphics.DrawString(string.Format("G+ {0}%", GetPadded(Math.Round(upper / 10d, 1))), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.TopLeft);
			s.Graphics.DrawString(string.Format("G- {0}%", GetPadded(Math.Round(lower / 10d, 1))), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.BottomLeft);
			s.Graphics.DrawString(string.Format("T: {0}", target), s.Fonts.YAxis, s.Brushes.YAxis, r, ImagingOps.MiddleLeft);
		}

		/// <summary>
		/// A zero span returns early, which also avoids the divisions below. Each reading's
		/// Other[0] and Other[1] distance from target is scaled by its span against the upper or
		/// lower pixel count. For example, target 500, Other[0] 510, upperDiff 20 and
		/// UpperPixelCount 80 give 40.5, so y = TargetPosition - 40. Every reading needs at least
		/// two Other entries.
		/// </summary>
		private static void DrawSigmaTolerances(CfmTrendGraphState s, float target, float lowerDiff, float upperDiff)
		{
			if (lowerDiff == 0 || upperDiff == 0)
			{
				return;
			}
			float barWidth = (float)(s.Bitmap.Width - s.Positions.SeperatorPosition) / (float)s.Parameters.ReadingCount;
			float pixelsPer;
			Point[] up = new Point[s.Readings.Count];
			Point[] down = new Point[s.Readings.Count];
			float adjuster = s.Parameters.BarRatio / 2;
			for (int i = 0; i < s.Readings.Count; i++)
			{
				pixelsPer = (Math.Abs(target - s.Readings[i].Other[0]) / upperDiff) * s.Positions.UpperPixelCount + 0.5f;
				// X rounds barWidth * (i + adjuster) once, so it can land one pixel away from the
				// fail lines, which round their two terms separately.
				up[i] = new Point((int)(s.Positions.SeperatorPosition + ((barWidth * (i + adjuster)) + 0.5)), (int)(s.Positions.TargetPosition - pixelsPer));

				pixelsPer = (Math.Abs(target - s.Readings[i].Other[1]) / lowerDiff) * s.Positions.LowerPixelCount + 0.5f;
				down[i] = new Point((int)(s.Positions.SeperatorPosition + ((barWidth * (i + adjuster)) + 0.5)), (int)(s.Positions.TargetPosition + pixelsPer));
			}
			Pen p = (s.Pens as CfmTrendGraphPens).SigmaTolerance;
			// DrawLines needs two or more points, so a single reading draws no polyline.
			if (up.Length > 1)
			{
				s.Graphics.DrawLines(p, up);
			}
			if (down.Length > 1)
			{
				s.Graphics.DrawLines(p, down);
			}
		}
	}
}
