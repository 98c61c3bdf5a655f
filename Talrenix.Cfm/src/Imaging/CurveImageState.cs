/*
 * Holds the drawing state of a curve image: the learned and run curves, the drawing resources and
 * the error messages. The static Find methods turn pixel bounds into index ranges on a CurveData's
 * Points and write both the bounds and the indexes back into that object. Pens and Brushes are
 * derived from Colors and are rebuilt together whenever Colors is set.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Talrenix.Cfm.Protocol;
using Talrenix.Imaging;
using System.Collections.Generic;
using System.Security.Policy;

namespace Talrenix.Cfm.Imaging
{
  public class CurveImageState : State, IDisposable
  {

    public readonly CurveData LearnData = new CurveData();
    public readonly CurveData RunData = new CurveData();
    public bool BasicMode { get; set; }

    public bool IsLearning { get; set; }
    private bool _isJustLearned;
    /// <summary>
    /// Reading IsJustLearned clears it, so a value of true reaches only one reader and a second
    /// read returns false.
    /// </summary>
    public bool IsJustLearned { get { var B = _isJustLearned; _isJustLearned = false; return B; } set { _isJustLearned = value; } }

    public AlignmentSlope AlignmentSlope;

    public int ActualHeight;
    public int YGridCount = 5;
    public int XSampleCount = 5;
    public int DifferenceHeight;
    public int PenWidth = 1;
    public readonly CurveImageFonts Fonts = new CurveImageFonts();
    public Point[] Difference;
    public CurveImagePens Pens;
    public CurveImageBrushes Brushes;

    private CurveImageColors _colors = new CurveImageColors();

    public CurveImageColors Colors
    {
      get { return _colors; }
      // The old pens and brushes are disposed here, so references to them held elsewhere must not
      // be used after Colors is set.
      set
      {
        _colors = value;
        Pens.Dispose();
        Pens = new CurveImagePens(_colors);
        Brushes.Dispose();
        Brushes = new CurveImageBrushes(_colors);
      }
    }
    public IList<string> ErrorMessages = new List<string>();
    public CurveImageState()
    {
      // Field initializers have already set _colors, so these are built from the default
      // CurveImageColors.
      Pens = new CurveImagePens(Colors);
      Brushes = new CurveImageBrushes(Colors);
    }
    #region Control Limits.

    /// <summary>
    /// Stores the bounds in HR1 and HR2, and stores in HIndex1 and HIndex2 the first and last
    /// points with Y below lowerY; with Y values [50, 30, 20, 40, 60] and lowerY 45, the indexes
    /// are 1 and 3.
    /// </summary>
    public static void FindHIndexes(CurveData data, int lowerY, int upperY)
    {
      if (data.ContainsData)
      {
        data.HR1 = lowerY;
        data.HR2 = upperY;

        var points = data.Points;
        var index1 = 0;
        var index2 = 0;
        // The first point above the farthest left pt.
        for (int i = 0; i < points.Length; i++)
        {
          if (points[i].Y < lowerY)
          {
            index1 = i;
            break;
          }
        }

        // Try and walk back from the right most pt that's above this pt, 
        // but not past this pt. Robustness in the case where points jump above
        // and come down below.
        for (int i = points.Length - 1; i >= index1; i--)
        {
          if (points[i].Y < lowerY)
          {
            index2 = i;
            break;
          }
        }

        data.HIndex1 = index1;
        data.HIndex2 = index2;
        // Both scans end at or after index1, so after this step HIndex2 is greater than HIndex1;
        // when no point qualifies, the result is 0 and 1.
        if (data.HIndex1 == data.HIndex2)
          data.HIndex2++; // don't allow this case ever.
      }
    }
    /// <summary>
    /// VIndex1 is the first point whose X reaches v1, or 0 if none does, and VIndex2 is the first
    /// point from there whose X reaches v2; with X values [0, 10, 20, 30, 40], v1 of 15 and v2 of
    /// 35 give 2 and 4.
    /// </summary>
    public static void FindVIndexes(CurveData data, int v1, int v2)
    {
      if (data.ContainsData)
      {
        data.VR1 = v1;
        data.VR2 = v2;

        var points = data.Points;
        var index1 = 0;
        var index2 = 0;
        for (int i = 0; i < points.Length; i++)
          if (points[i].X >= v1)
          {
            index1 = i;
            break;
          }
        for (int i = index1; i < points.Length; i++)
          if (points[i].X >= v2)
          {
            index2 = i;
            break;
          }
        // Zero means no point reached v2. The fallback stores the index of the last point.
        if (index2 == 0)
          index2 = points.Length - 1; // set the right edge.

        data.VIndex1 = index1;
        data.VIndex2 = index2;
        if (data.VIndex1 == data.VIndex2)
          data.VIndex2++; // don't allow this case ever.
      }
    }
    /// <summary>
    /// Writes v2 into VR2 and v3 into HR2, then replaces VIndex2 and HIndex2 with the first points
    /// whose X reaches v2 and v3. The first-region fields set by the other Find methods stay as
    /// they were.
    /// </summary>
    public static void FindR2Indexes(CurveData data, int v2, int v3)
    {
      if (data.ContainsData)
      {
        data.VR2 = v2;
        data.HR2 = v3;

        var points = data.Points;
        var index1 = 0;
        var index2 = 0;
        for (int i = index1; i < points.Length; i++)
          if (points[i].X >= v2)
          {
            index1 = i;
            break;
          }
        for (int i = index1; i < points.Length; i++)
          if (points[i].X >= v3)
          {
            index2 = i;
            break;
          }
        if (index2 == 0)
          index2 = points.Length - 1; // set the right edge.

        data.VIndex2 = index1;
        data.HIndex2 = index2;
        if (data.VIndex2 == data.HIndex2)
          data.HIndex2++; // don't allow this case ever.
      }
    }
    #endregion
    public void Dispose()
    {
      this.ErrorMessages.Clear();
      ImagingOps.Disposer(this);
    }
  }
}
