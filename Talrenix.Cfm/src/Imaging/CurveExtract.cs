/*
 * Splits a stream of raw samples into separate curves and averages them to suggest trigger
 * settings. FindCurves finds the maximum height and sets a threshold as a percentage of it. It
 * then opens a curve on a rising crossing of that threshold and closes it on a falling one,
 * padding both ends. AutoCalculate averages the curves FindCurves returns and turns the average
 * into trigger level, pretrigger and duration. The four static settings are shared by every
 * caller.
 */
using System;
using System.Collections.Generic;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Imaging
{
	public static class CurveExtract
	{
		/// <summary>
		/// Percent of the tallest sample that a curve must rise above. For example, with a maximum
		/// of 1000 and a value of 20, the threshold is 200.
		/// </summary>
		private static int _threspercent = 20;
		private static int _startwrap = 10;
		private static int _endwrap = 10;
		private static int _minsamples = 100;

		public static int Threshold
		{
			get { return _threspercent; }
			set { _threspercent = value; }
		}

		public static int StartWrap
		{
			get { return _startwrap; }
			set { _startwrap = value; }
		}

		public static int EndWrap
		{
			get { return _endwrap; }
			set { _endwrap = value; }
		}

		public static int MinimumSamples
		{
			get { return _minsamples; }
			set { _minsamples = value; }
		}
		
		public static List<IList<int>> FindCurves(IList<ushort> points)
		{
			List<IList<int>> list = new List<IList<int>>();
			if (points == null || points.Count == 0)
				return list;

			int findPos = -1;
			int findEnd = -1;

			int maxheight = 0;
			foreach (ushort sample in points)
			{
				// The & 8191 mask keeps only the low 13 bits of each sample as its height, both
				// here and below.
				var tmp = sample & 8191;
				if (tmp > maxheight)
					maxheight = tmp;
			}

			int thres = maxheight*Threshold/100;
			int lastPoint = points[0];

			// we only recognize a curve if it is above threshold, then go back until
			// we are below threshold, then forward 10 and save.

			for (int pos = 0; pos < points.Count; pos++)
			{
				var currPoint = points[pos] & 8191;

				if (findPos == -1)
				{
					// look for it going above threshold.
					if (currPoint > thres && currPoint > lastPoint)
					{
						// Backs up StartWrap samples before the crossing so the rise is included,
						// never going below index 0.
						findPos = pos - _startwrap;
						if (findPos < 0)
							findPos = 0;
					}
				}
				else
				{
					if (thres > currPoint && lastPoint > currPoint)
					{
						findEnd = pos + _endwrap;	// optional - wrap end
						if (findEnd >= points.Count)
							findEnd = points.Count - 1;
					}

					if (findEnd != -1)
					{
						// A short span is not discarded. findPos and findEnd stay set, and
						// lastPoint is not updated on these passes, so later falling samples below
						// threshold can push findEnd further out.
						if (findEnd - findPos < _minsamples)
							continue;

						int[] copy = new int[findEnd - findPos + 1];
						for (int j = 0; j < copy.Length; j++)
						{
							copy[j] = points[findPos + j] & 8191;
						}

						list.Add(copy);
						findPos = -1;
						findEnd = -1;
					}
				}

				lastPoint = currPoint;
			}

			// Drops curves whose own peak is under half the overall maximum. With a maximum of
			// 1000, a curve peaking at 400 is removed.
			list.RemoveAll(curve =>
			               	{
			               		var maxheight2 = int.MinValue;
			               		foreach (var sample in curve)
			               		{
			               			if (sample > maxheight2)
			               				maxheight2 = sample;
			               		}
			               		return maxheight2 < maxheight/2;
			               	});

			return list;
		}

		public static void AutoCalculate(IList<ushort> samples, RealtimeInfoResponse info, out List<int> avg, out int triggerlevel, out int pretrigger, out int duration)
		{
			// start is the first index of the average above half its peak, and sheight is that
			// sample's value.
			Calculate.Average(FindCurves(samples), out avg);
			int half = Calculate.Max(avg) / 2;
			int start = 0;
			int sheight = 0;
			for (int i = 0; i < avg.Count; i++)
			{
				if (avg[i] > half)
				{
					start = i;
					sheight = avg[i];
					break;
				}
			}
			int dur = avg.Count - start;
			// Example: with 300 averaged samples and start 40, pre is 100, so pretrigger covers
			// 140 samples and duration covers 360. All three outputs stay 0 when info is null.
			int pre = avg.Count/3;

			triggerlevel = 0;
			pretrigger = 0;
			duration = 0;
			if (info != null)
			{
				pretrigger = (int) RealtimeController.SampleToMilliseconds(pre + start, info.SamplingPeriod);
				duration = (int) RealtimeController.SampleToMilliseconds(pre + dur, info.SamplingPeriod);
				// Trigger level is the start height as a percent of ADC_FSV.
				triggerlevel = (int) (100.0*sheight/info.ADC_FSV);
			}
		}
	}
}
