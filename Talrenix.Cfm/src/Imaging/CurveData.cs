/*
 * Holds one curve's points together with the pixel bounds and the Points indexes that the Find
 * methods of CurveImageState compute from them.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Talrenix.Cfm.Protocol;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Imaging
{
  public class CurveData
  {
    public int HIndex1;
    public int HIndex2;
    public int VIndex1;
    public int VIndex2;
    public int HR1;
    public int HR2;
    public int VR1;
    public int VR2;
    public ICurveResponse Curve;
    public int PeakIndex;
    public Point[] Points;
    public Rectangle HRRectangle;
    public Rectangle VRRectangle;

    /// <summary>
    /// The Find methods in CurveImageState change nothing on a CurveData unless this is true.
    /// </summary>
    public bool ContainsData { get { return Points != null && Points.Length > 0 && Curve != null; } }
  }
}
