/*
 * Turns a CurveImageColors into one SolidBrush per drawing element, ready for GDI+ drawing.
 * CurveImageState builds a new set whenever its Colors change and disposes the old set first.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Talrenix.Cfm.Imaging
{
  public class CurveImageBrushes : IDisposable
  {
    public SolidBrush XAxis;
    public SolidBrush YAxis;
    public SolidBrush Learn;
    public SolidBrush CommStatus;
    public SolidBrush InsulationFail;
    public SolidBrush SigmaFail;
    public SolidBrush GrossFail;
    public SolidBrush HRegion;
    public SolidBrush VRegion;
    public SolidBrush Peak;
    /// <summary>
    /// Every brush is a new object owned by this instance. Learn takes its color from
    /// colors.ModeText, and the three fail brushes take theirs from the RunCurve colors.
    /// </summary>
    public CurveImageBrushes(CurveImageColors colors)
    {
      XAxis = new SolidBrush(colors.XAxis);
      YAxis = new SolidBrush(colors.YAxis);
      Learn = new SolidBrush(colors.ModeText);
      CommStatus = new SolidBrush(colors.CommStatus);

      InsulationFail = new SolidBrush(colors.RunCurveInsulationFail);
      SigmaFail = new SolidBrush(colors.RunCurveSigmaFail);
      GrossFail = new SolidBrush(colors.RunCurveGrossFail);

      HRegion = new SolidBrush(colors.HRegion);
      VRegion = new SolidBrush(colors.VRegion);
      Peak = new SolidBrush(colors.Peak);
    }

    #region IDisposable Members

    public void Dispose()
    {
      Talrenix.Imaging.ImagingOps.Disposer(this);
    }

    #endregion
  }
}
