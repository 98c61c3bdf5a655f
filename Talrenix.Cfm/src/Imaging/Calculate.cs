/*
 * Reduces integer curves: Max takes the largest value, and Average takes the mean of each sample
 * across all curves.
 */
using System;
using System.Collections.Generic;

namespace Talrenix.Cfm.Imaging
{
    public static class Calculate
    {
        /// <summary>The highest value, or 0 for none.</summary>
        public static int Max(IList<int> values)
        {
            // Starting at 0 means an empty list, or one of only negatives, gives 0.
            int max = 0;
            foreach (int value in values)
                max = Math.Max(max, value);
            return max;
        }

        /// <summary>The sample-by-sample mean of the curves, as long as the shortest of them.</summary>
        public static void Average(List<IList<int>> curves, out List<int> avg)
        {
            avg = new List<int>();
            if (curves.Count == 0)
                return;
            int length = int.MaxValue;
            foreach (IList<int> curve in curves)
                length = Math.Min(length, curve.Count);
            for (int i = 0; i < length; i++)
            {
                int sum = 0;
                foreach (IList<int> curve in curves)
                    sum += curve[i];
                // Integer division truncates, so curves {3,4} and {4} give length 1, sum 7 and
                // mean 3.
                avg.Add(sum / curves.Count);
            }
        }
    }
}
