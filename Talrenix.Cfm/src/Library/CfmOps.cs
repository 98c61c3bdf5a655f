/*
 * Holds static helpers that turn CFM curve responses into trend graph readings and targets. They
 * also toggle graph decorators from settings and map dragged limits and rectangles into channel
 * setting values. Trend lists are indexed by position: 0 is peak, 1 is H region and 2 is V region.
 * The drag and rectangle helpers put their results in out values or cloned settings rather than
 * the channel's stored settings, except for the wrappers that write to a passed IChannelSettings.
 * Convert flattens realtime packets into one sample array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Talrenix.Utilities;
using Talrenix.Communications;
using Talrenix.Imaging;
using Talrenix.Cfm.Protocol;
using DragEventArgs = Talrenix.Imaging.DragEventArgs;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Imaging;

namespace Talrenix.Cfm.Library
{
	/// <summary>
	/// CFM operations that are CFM specific or static.
	/// </summary>
	public static class CfmOps
	{
		#region Construction
		/// <summary>
		/// Runs once before any member is first used: it sets the cycle counter to -1 and gives
		/// CommOps a Windows-1252 encoding.
		/// </summary>
		static CfmOps()
		{
			_cycleCntr = -1;
			// create a Win1252 encoder.
			CommOps.Encoding = Encoding.GetEncoding(1252);
		}

		/// <summary>
		/// Global resource manager used by the cfm library.
		/// </summary>
		public static ResourceManager RM;

		/// <summary>
		/// control to invoke closures in.
		/// </summary>
		public static Control Control;
		#endregion
		internal static long _cycleCntr;


		/// <summary>
		/// Determines if the test result has failures.
		/// </summary>		
		/// <param name="result">The TestResult value to check.</param>
		private static bool GetTestResult(TestResult result, TestResult complete)
		{
			// True when none of the bits in complete are set in result, meaning the listed checks
			// did not fail.
			return (result & complete) == 0;
		}

		/// <summary>
		/// Evaluates a GrossAnalysis enum, returning a value indicating whether the target GrossAnalysis 
		/// is analyzed in the outer GrossAnalysis.
		/// </summary>
		public static bool Contains(GrossAnalysis value, GrossAnalysis instance)
		{
			// ANDing never gives more than value, so this is true only when every bit of value is
			// also set in instance. A zero value is always contained.
			return ((byte) value & (byte) instance) >= (byte) value;
		}

		public static List<string> GetErrorMessages(TestResult testResult)
		{
			List<string> list = new List<string>();
			// None gives an empty list; otherwise the list holds the strings EnumKeyReader returns
			// for the flags.
			if (testResult != TestResult.None)
				list.AddRange(EnumKeyReader.ValuesOf(testResult));

			return list;
		}

		public static List<string> GetErrorMessages(TestResultRegions testResult)
		{
			List<string> list = new List<string>();
			if (testResult != TestResultRegions.None)
				list.AddRange(EnumKeyReader.ValuesOf(testResult));

			return list;
		}

		public static List<string> GetErrorMessages(TestResultCfm1000 testResult)
		{
			List<string> list = new List<string>();
			if (testResult != TestResultCfm1000.None)
				list.AddRange(EnumKeyReader.ValuesOf(testResult));

			return list;
		}

		internal static List<TrendGraphReading> GetHRTrendRange(List<CfmLogEntry> entries, int index, int count)
		{
			List<TrendGraphReading> list = new List<TrendGraphReading>();
			// Stops at index + count or at the end of entries, whichever comes first, so an
			// overlong count gives a shorter list.
			for (int i = index; i < index + count && i < entries.Count; i++)
				list.Add(GetHRReading(entries[i]));

			return list;
		}

		internal static List<TrendGraphReading> GetVRTrendRange(List<CfmLogEntry> entries, int index, int count)
		{
			List<TrendGraphReading> list = new List<TrendGraphReading>();
			for (int i = index; i < index + count && i < entries.Count; i++)
				list.Add(GetVRReading(entries[i]));

			return list;
		}

		internal static List<TrendGraphReading> GetPeakTrendRange(List<CfmLogEntry> entries, int index, int count)
		{
			List<TrendGraphReading> list = new List<TrendGraphReading>();
			for (int i = index; i < index + count && i < entries.Count; i++)
				list.Add(GetPeakReading(entries[i]));

			return list;
		}
		
		/// <summary>
		/// Pass holds when neither gross H region bit is set. Other holds the upper and lower
		/// tolerances, then 1 if the sigma checks passed, then 1 if the HighInsulation bit is
		/// clear.
		/// </summary>
		internal static TrendGraphReading GetHRReading(IChannelResponses responses)
		{
			ICurveResponse curveResponse = responses.RunCurve;
			TrendGraphReading reading = new TrendGraphReading();
			reading.Other = new int[4];
			reading.Pass = GetTestResult(curveResponse.TestResult, TestResult.GrossHRegionUT | TestResult.GrossHRegionLT);
			reading.Value1 = curveResponse.ActArea;
			reading.Value2 = -curveResponse.ActAreaCDALwr;
			reading.Other[0] = curveResponse.TolSAreaCoU;
			reading.Other[1] = curveResponse.TolSAreaCoL;
			reading.Other[2] = GetTestResult(curveResponse.TestResult, TestResult.SigmaHRegionUT | TestResult.SigmaHRegionLT) ? 1 : 0;
			reading.Other[3] = (GetTestResult(curveResponse.TestResult, TestResult.HighInsulation)) ? 1 : 0;
			reading.Learning = responses.Mode.Mode == Mode.Learn;
			return reading;
		}
		
		internal static TrendGraphReading GetVRReading(IChannelResponses responses)
		{
			ICurveResponse curveResponse = responses.RunCurve;
			TrendGraphReading reading = new TrendGraphReading();
			reading.Other = new int[4];
			reading.Pass = GetTestResult(curveResponse.TestResult, TestResult.GrossVRegionUT | TestResult.GrossVRegionLT);
			reading.Value1 = curveResponse.ActAFact;
			reading.Value2 = -curveResponse.ActAFactCDALwr;
			reading.Other[0] = curveResponse.TolSAFactCoU;
			reading.Other[1] = curveResponse.TolSAFactCoL;
			reading.Other[2] = GetTestResult(curveResponse.TestResult, TestResult.SigmaVRegionUT | TestResult.SigmaVRegionLT) ? 1 : 0;
			reading.Other[3] = (GetTestResult(curveResponse.TestResult, TestResult.HighInsulation)) ? 1 : 0;
			reading.Learning = responses.Mode.Mode == Mode.Learn;
			return reading;
		}
		
		/// <summary>
		/// Same layout as the H region reading, except that Value1 is the actual peak minus the
		/// target and Value2 is left unset.
		/// </summary>
		internal static TrendGraphReading GetPeakReading(IChannelResponses responses)
		{
			TrendGraphReading reading = new TrendGraphReading();
			ICurveResponse curveResponse = responses.RunCurve;
			reading.Other = new int[4];
			reading.Pass = GetTestResult(curveResponse.TestResult, TestResult.GrossPeakUT | TestResult.GrossPeakLT);
			reading.Value1 = curveResponse.ActPeak - curveResponse.TargPeakConv;
			reading.Other[0] = curveResponse.TolSPeakCoU;
			reading.Other[1] = curveResponse.TolSPeakCoL;
			reading.Other[2] = GetTestResult(curveResponse.TestResult, TestResult.SigmaPeakUT | TestResult.SigmaPeakLT) ? 1 : 0;
			reading.Other[3] = (GetTestResult(curveResponse.TestResult, TestResult.HighInsulation)) ? 1 : 0;
			reading.Learning = responses.Mode.Mode == Mode.Learn;
			return reading;
		}

		/// <summary>
		/// Takes a value in EU, and calculates the appropriate percentage value for the tolerance.
		/// </summary>		
		internal static uint ConvertPeakEuToPercent(uint tolerance, int target)
		{
			// Result is in tenths of a percent. With tolerance 50 and target 1000, the calculation
			// gives 50.5, which truncates to 50, i.e. 5.0%. A non-positive target gives 0.
			if (target > 0)
				return (uint) ((double) tolerance / (double) target * 1000.0 + 0.5);

			return 0;
		}

		internal static uint ConvertPeakPercentToEu(uint percent, int target)
		{
			// Inverse of the conversion above: 50 tenths of a percent of a 1000 target gives 50.5,
			// which truncates to 50.
			if (target > 0)
				return (uint) ((percent / 1000.0 * target) + 0.5);

			return 0;
		}


		internal static void SetPeakTargets(TrendGraph peakGraph, IChannelResponses responses)
		{
			ICurveResponse curveResponse = responses.RunCurve;
			IChannelSettings settings = responses.ChannelSettings;
			if (curveResponse != null)
				peakGraph.SetTarget((int) curveResponse.TargPeakConv, Math.Abs(curveResponse.TargPeakConv - curveResponse.TolGPeakCoL), Math.Abs(curveResponse.TargPeakConv - curveResponse.TolGPeakCoU));
		}

		internal static void SetHRTargets(TrendGraph hrGraph, IChannelResponses responses)
		{
			var rc = responses.RunCurve;
			if (rc != null)
				hrGraph.SetTarget(0, (int) rc.TolGAreaCoL, (int) rc.TolGAreaCoU);
		}

		internal static void SetVRTargets(TrendGraph vrGraph, IChannelResponses responses)
		{
			ICurveResponse curveResponse = responses.RunCurve;
			if (curveResponse != null)
				vrGraph.SetTarget(0, (int) curveResponse.TolGAFactCoL, (int) curveResponse.TolGAFactCoU);
		}

		internal static void AppendReading(IChannelResponses responses, IList<TrendGraph> trends)
		{
			// Needs at least three trends in peak, H region, V region order. Targets are set
			// before each reading is added.
			SetPeakTargets(trends[0], responses);
			SetHRTargets(trends[1], responses);
			SetVRTargets(trends[2], responses);

			trends[0].AddReading(GetPeakReading(responses));
			trends[1].AddReading(GetHRReading(responses));
			trends[2].AddReading(GetVRReading(responses));
		}

		internal static void UpdateDrawSigmas(SigmaAnalysis analysis, IList<TrendGraph> trends)
		{
			SetDecorator(trends[0], CfmTrendGraphDecorators.DrawSigmaRegion, CommOps.Contains(SigmaAnalysis.Peak, analysis));
			SetDecorator(trends[1], CfmTrendGraphDecorators.DrawSigmaRegion, CommOps.Contains(SigmaAnalysis.Area, analysis));
			SetDecorator(trends[2], CfmTrendGraphDecorators.DrawSigmaRegion, CommOps.Contains(SigmaAnalysis.AreaFactor, analysis));
		}

		internal static void UpdateEnabledTrends(GrossAnalysis ga, IList<TrendGraph> trends)
		{
			SetDecorator(trends[0], CfmTrendGraphDecorators.DrawDisabledText, !CommOps.Contains(GrossAnalysis.Peak, ga));
			SetDecorator(trends[1], CfmTrendGraphDecorators.DrawDisabledText, !CommOps.Contains(GrossAnalysis.Area, ga));
			SetDecorator(trends[2], CfmTrendGraphDecorators.DrawDisabledText, !CommOps.Contains(GrossAnalysis.AreaFactor, ga));
		}

		internal static void SetDecorator(TrendGraph trend, EventHandler<DecoratorEventArgs> handler, bool enabled)
		{
			// Removing first leaves at most one subscription from this call. Removing a handler
			// that is not subscribed does nothing. Invalidate requests a repaint.
			trend.Decorators -= handler;
			if (enabled)
				trend.Decorators += handler;
			else
				trend.Decorators -= handler;

			trend.Invalidate();
		}

		/// <summary>
		/// swaps a MenuItem to its opposite Checked value and helps the application keep track
		/// of the state of a particular checkbox.
		/// </summary>
		public static void SwapMenuItemPair(object menuItem, ref bool setting)
		{
			// A non-MenuItem argument makes the as cast yield null, and the next line then throws.
			MenuItem item = menuItem as MenuItem;
			item.Checked = !item.Checked;
			setting = item.Checked;
		}

		public static void Synchronize(CurveImage ci, CfmSettings settings)
		{
			// Region and alignment decorators go on Decorators; the axis and grid ones go on
			// PreDecorators.
			Sync(ci, CurveDecorators.DrawHRegionLines, settings.HRegionLines);
			Sync(ci, CurveDecorators.DrawVRegionLines, settings.VRegionLines);
			Sync(ci, CurveDecorators.DrawAlignmentHeight, settings.AlignmentHeight);

			PreSync(ci, CurveDecorators.DrawXPercent, settings.XAxisPercent);
			PreSync(ci, CurveDecorators.DrawXSamples, settings.XAxisSamples);
			PreSync(ci, CurveDecorators.DrawYGrid, settings.YGrid);
			PreSync(ci, CurveDecorators.DrawXGrid, settings.XGrid);
			PreSync(ci, CurveDecorators.DrawYAxes, settings.YAxisEuLegend);
			PreSync(ci, CurveDecorators.DrawYPercentAxes, settings.YAxisPercentLegend);
			
			// Passes each curve back through its own setter, so whatever those setters do runs
			// after the decorator lists change, before the repaint.
			ci.LearnCurve = ci.LearnCurve;
			ci.RunCurve = ci.RunCurve;
			ci.Invalidate();
		}

		private static void Sync(CurveImage ci, EventHandler<DecoratorEventArgs> handler, bool setting)
		{
			if (setting)
			{
				// Removing before adding keeps repeated Synchronize calls from stacking duplicate
				// handlers.
				ci.Decorators -= handler;
				ci.Decorators += handler;
			}
			else
				ci.Decorators -= handler;
		}

		private static void PreSync(CurveImage ci, EventHandler<DecoratorEventArgs> handler, bool setting)
		{
			if (setting)
			{
				ci.PreDecorators -= handler;
				ci.PreDecorators += handler;
			}
			else
				ci.PreDecorators -= handler;
		}

		public static void FindHRValues(CfmChannel channel, IChannelSettings cs)
		{
			ushort lower, upper;
			// Settings change only when learned data exists. A state that is not a CurveImageState
			// becomes null and throws in the called overload.
			if (FindHRValues(channel.CurveImage.State as CurveImageState, out lower, out upper))
			{
				cs.AreaLimitLower = lower;
				cs.AreaLimitUpper = upper;
			}
		}

		public static bool FindHRValues(CurveImageState s, out ushort lower, out ushort upper)
		{
			if (!s.LearnData.ContainsData)
			{
				lower = 0;
				upper = 0;
				return false;
			}
			Int32 verticalAreaPos = s.LearnData.HRRectangle.Y;
			Int32 verticalAreaEnd = (s.LearnData.HRRectangle.Height + verticalAreaPos);
			int vhActual = s.ActualHeight;
			int maxAmplitude = CurveImage.ActualHeight(s.LearnData.Curve);

			// Maps rectangle pixel rows to amplitude. With height 200, amplitude 1000, Y 50 and
			// Height 100, ofs is 252 and oend is 752.
			int ofs = (int) ((0.5f + verticalAreaPos)*maxAmplitude/vhActual);
			int oend = (int) ((0.5f + verticalAreaEnd)*maxAmplitude/vhActual);
			// Pixel rows grow downward, so the amplitude is the maximum minus the offset. In the
			// example this gives 748 for the top edge and 248 for the bottom edge.
			float pr_lwr = 0 + maxAmplitude - ofs;
			float pr_upr = 0 + maxAmplitude - oend;

			// The lower limit comes from the bottom edge, as a percent of TargPeakRaw. With a
			// target of 1000, the example gives lower 25 and upper 75.
			lower = (ushort) (pr_upr/s.LearnData.Curve.TargPeakRaw*100f + 0.5f);
			upper = (ushort) (pr_lwr/s.LearnData.Curve.TargPeakRaw*100f + 0.5f);

			if (lower < 0)
				lower = 0;
			// Keeps lower at no more than 98 and upper between 1 and 99. A rectangle above the
			// image forces upper to 99; one below it forces lower to 0.
			if (lower > 98)
				lower = 98;
			if (upper < 1)
				upper = 1;
			if (upper > 99)
				upper = 99;
			if (verticalAreaPos < 0)
				upper = 99;
			if (verticalAreaEnd > vhActual)
				lower = 0;

			return true;
		}

		public static void FindVRValues(CfmChannel channel, IChannelSettings cs)
		{
			ushort lower, upper;
			if (FindVRValues(channel.CurveImage.State as CurveImageState, out lower, out upper))
			{
				cs.AFactLimit1 = lower;
				cs.AFactLimit2 = upper;
			}
		}

		public static bool FindVRValues(CurveImageState s, out ushort lower, out ushort upper)
		{
			if (!s.LearnData.ContainsData)
			{
				lower = 0;
				upper = 0;
				return false;
			}

			var lwrInputVeritcalPosition = s.LearnData.VRRectangle.Location.X;
			var uprInputVeritcalPosition = lwrInputVeritcalPosition + s.LearnData.VRRectangle.Width;

			int sampleStart, sampleEnd;
			// Limits are percentages of the sample span given by ExtractSampleData rather than
			// pixel heights.
			CurveDecorators.ExtractSampleData(s.LearnData, out sampleStart, out sampleEnd);
			int sampleRange = sampleEnd - sampleStart;


			// ok, so this is what we want:
			// sampleRange*lowerpercentage + sampleStart = vrRectangle.Location.X
			// formula 2:
			// upperpercentage = (vrRectangle.Width+vrRectangle.Location.X-sampleStart)/sampleRange

			float lowerFraction = (float) (lwrInputVeritcalPosition - sampleStart)/(float) sampleRange;
			float upperFraction = (float) (uprInputVeritcalPosition - sampleStart)/(float) sampleRange;

			// Example: a span of 100 to 300 with X 150 and Width 100 gives fractions 0.25 and
			// 0.75, so lower is 25 and upper is 75.
			lower = (ushort) (lowerFraction*100f + 0.5f);
			upper = (ushort) (upperFraction*100f + 0.5f);

			if (lower < 0)
				lower = 0;
			if (lower > 98)
				lower = 98;
			// A negative fraction forces lower to 0 whatever the ushort cast produced.
			if (lowerFraction < 0)
				lower = 0;
			if (upper < 1)
				upper = 1;
			if (upper > 99)
				upper = 99;


			return true;
		}

		public static void FindReg2Values(CfmChannel channel, IChannelSettings cs)
		{
			ushort lower, upper;
			if (FindReg2Values(channel.CurveImage.State as CurveImageState, out lower, out upper))
			{
				// Stores the lower edge in AFactLimit2 and the upper edge in AreaLimitUpper.
				cs.AFactLimit2 = lower;
				cs.AreaLimitUpper = upper;
			}
		}

		public static bool FindReg2Values(CurveImageState s, out ushort lower, out ushort upper)
		{
			if (!s.LearnData.ContainsData)
			{
				lower = 0;
				upper = 0;
				return false;
			}

			// Same math as FindVRValues, but it uses the horizontal span of HRRectangle.
			var lwrInputVeritcalPosition = s.LearnData.HRRectangle.Location.X;
			var uprInputVeritcalPosition = lwrInputVeritcalPosition + s.LearnData.HRRectangle.Width;

			int sampleStart, sampleEnd;
			CurveDecorators.ExtractSampleData(s.LearnData, out sampleStart, out sampleEnd);
			int sampleRange = sampleEnd - sampleStart;


			float lowerFraction = (float) (lwrInputVeritcalPosition - sampleStart)/(float) sampleRange;
			float upperFraction = (float) (uprInputVeritcalPosition - sampleStart)/(float) sampleRange;

			lower = (ushort) (lowerFraction*100f + 0.5f);
			upper = (ushort) (upperFraction*100f + 0.5f);

			if (lower < 0)
				lower = 0;
			if (lower > 98)
				lower = 98;
			if (lowerFraction < 0)
				lower = 0;
			if (upper < 1)
				upper = 1;
			if (upper > 99)
				upper = 99;

			return true;
		}

		internal static ShutdownResetMethod ConvertTo2000(ShutdownResetMethod original)
		{
			// Maps raw values 0 to 4 to the named members; any other value gives None.
			int method = (ushort) original;
			switch (method)
			{
				case 0:
					return ShutdownResetMethod.None;
				case 1:
					return ShutdownResetMethod.Keypad;
				case 2:
					return ShutdownResetMethod.Timer;
				case 3:
					return ShutdownResetMethod.Input1;
				case 4:
					return ShutdownResetMethod.Input2;
				default:
					return ShutdownResetMethod.None;
			}
		}

		internal static ShutdownResetMethod ConvertTo4000(ShutdownResetMethod original)
		{
			// Maps Keypad to Key, Timer to Keypad, Input1 to Timer and Input2 to Input1; every
			// other value gives None.
			switch (original)
			{
				case ShutdownResetMethod.Keypad:
					return ShutdownResetMethod.Key;
				case ShutdownResetMethod.Timer:
					return ShutdownResetMethod.Keypad;
				case ShutdownResetMethod.Input1:
					return ShutdownResetMethod.Timer;
				case ShutdownResetMethod.Input2:
					return ShutdownResetMethod.Input1;
				default:
					return ShutdownResetMethod.None;
			}
		}

		static uint DragCheck(uint value, uint min, uint max)
		{
			// Clamps into min to max, so 5 becomes 10 and 1200 becomes 990 for the drag limits
			// used here.
			value = Math.Max(value, min);
			value = Math.Min(value, max);
			return value;
		}

		public static void GetDraggedPeakNumbers(CfmChannel channel, DragEventArgs e, out string number1, out string number2, out IChannelSettings cs)
		{
			cs = null;
			number1 = null;
			number2 = null;
			// Returns with all outputs null when there is no run curve or no settings.
			if (channel.Memory.RunCurve == null)
				return;
			if (channel.Memory.ChannelSettings == null)
				return;

			int peakTarg = channel.Memory.RunCurve.TargPeakConv;
			// Works on a clone, so stored settings change only if the caller applies cs.
			cs = channel.Memory.ChannelSettings.Clone();
			// Dragged offsets are in engineering units from the target. They are converted to
			// tenths of a percent and clamped to 1.0% to 99.0%.
			cs.TolGPeakLower = DragCheck(ConvertPeakEuToPercent((uint) e.Lower, peakTarg), 10, 990);
			cs.TolGPeakUpper = DragCheck(ConvertPeakEuToPercent((uint) e.Upper, peakTarg), 10, 990);
			// The label's pound value uses the unclamped offset. With target 1000 and Lower 50, it
			// reads "5% (950lb)".
			number1 = string.Format("{0}% ({1}lb)", Math.Round(cs.TolGPeakLower/10.0, 1), peakTarg - e.Lower);
			number2 = string.Format("{0}% ({1}lb)", Math.Round(cs.TolGPeakUpper/10.0, 1), peakTarg + e.Upper);
		}

		public static void GetDraggedHRNumbers(CfmChannel channel, DragEventArgs e, out string number1, out string number2, out IChannelSettings cs)
		{
			cs = null;
			number1 = null;
			number2 = null;
			if (channel.Memory.ChannelSettings == null)
				return;

			cs = channel.Memory.ChannelSettings.Clone();
			// The dragged values are already in tenths of a percent. The labels show them
			// unclamped, so a label can differ from the stored tolerance.
			cs.TolGAreaLower = DragCheck((uint) e.Lower, 10, 990);
			cs.TolGAreaUpper = DragCheck((uint) e.Upper, 10, 990);
			number1 = Math.Round(e.Lower/10.0, 1) + "%";
			number2 = Math.Round(e.Upper/10.0, 1) + "%";
		}

		public static void GetDraggedVRNumbers(CfmChannel channel, DragEventArgs e, out string number1, out string number2, out IChannelSettings cs)
		{
			cs = null;
			number1 = null;
			number2 = null;
			if (channel.Memory.ChannelSettings == null)
				return;

			cs = channel.Memory.ChannelSettings.Clone();
			cs.TolGAFactLower = DragCheck((uint) e.Lower, 10, 990);
			cs.TolGAFactUpper = DragCheck((uint) e.Upper, 10, 990);
			number1 = Math.Round(e.Lower/10.0, 1) + "%";
			number2 = Math.Round(e.Upper/10.0, 1) + "%";
		}

		internal static void Convert(List<RealtimePacketResponse> packets, out ushort[] output, out int maxHeight)
		{
			maxHeight = 0;
			// The output length is always 256 per packet. Packets with fewer samples leave zeros
			// at the end of the array.
			output = new ushort[packets.Count*256];
			int i = 0;
			for (int j = 0; j < packets.Count; j++)
			{
				ushort[] pdata = packets[j].Data;
				for (int k = 0; k < pdata.Length; k++)
				{
					output[i++] = pdata[k];
					// Uses the same 13-bit mask as FindCurves when tracking the maximum height.
					int sampledata = pdata[k] & 8191;
					if (sampledata > maxHeight)
						maxHeight = sampledata;
				}
			}
		}
	}
}
