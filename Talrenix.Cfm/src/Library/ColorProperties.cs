/*
 * Caches reflection data for four colour classes, pairing each class's Type with its public
 * fields, so callers can list or set colour fields by name without reflecting again; the static
 * readonly arrays are filled once when the class is first used.
 */
using System;
using System.Reflection;
using Talrenix.Cfm.Imaging;

namespace Talrenix.Cfm.Library
{
	public static class ColorProperties
	{
		public static readonly Type CurveType = typeof(CurveImageColors);
		public static readonly Type TrendType = typeof(CfmTrendGraphColors);
		public static readonly Type ThumbType = typeof(ThumbColors);
		public static readonly Type ClassType = typeof(Talrenix.Imaging.ClassificationColors); // V2.3.4: Added for new classification colors

		public static readonly FieldInfo[] CurveFields = typeof (CurveImageColors) .GetFields(BindingFlags.Public | BindingFlags.Instance);
		public static readonly FieldInfo[] TrendFields = typeof(CfmTrendGraphColors).GetFields(BindingFlags.Public | BindingFlags.Instance);
		public static readonly FieldInfo[] ThumbFields = typeof (ThumbColors) .GetFields(BindingFlags.Public | BindingFlags.Instance);
		/// <summary>
		/// Unlike the other three arrays, this one also includes public static fields.
		/// </summary>
		public static readonly FieldInfo[] ClassFields = typeof(Talrenix.Imaging.ClassificationColors)    .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance); // V2.3.4: Added for new classification colors
	}
}
