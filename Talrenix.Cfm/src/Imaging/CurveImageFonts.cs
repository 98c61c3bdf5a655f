/*
 * Keeps five fonts for curve images and rescales them to an image width by dividing that width by
 * a constant for each font.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Talrenix.Cfm.Imaging
{
  public class CurveImageFonts : IDisposable
  {
    private const float AFAxis = 70f;
    private const float AFTolerance = 47.5f;
    private const float AFError = 30f;
    private const float AFLearn = 10;
    private const float AFCommStatus = 30f;

    /// <summary>
    /// AutoSize keeps only the name and style of these fonts and replaces their size of 1.
    /// </summary>
    public Font Axis = new Font("Verdana", 1f, FontStyle.Regular);
    public Font Mode = new Font("Verdana", 1f, FontStyle.Regular);
    public Font Error = new Font("Verdana", 1f, FontStyle.Italic);
    public Font CommStatus = new Font("Verdana", 1f, FontStyle.Bold | FontStyle.Italic);
    public Font Tolerance = new Font("Verdana", 1f, FontStyle.Bold);

    public void Dispose()
    {
      Talrenix.Imaging.ImagingOps.Disposer(this);
    }
    internal void AutoSize(Size size)
    {
      // The old fonts are captured before the fields are reassigned because each new font copies
      // its name and style from an old one, and they are disposed only after that; for a width of
      // 700, Axis becomes 10 and Mode 70.
      var fonts = new[] {Axis, Tolerance, Error, Mode, CommStatus};
      this.Axis = new Font(fonts[0].Name, size.Width/AFAxis, fonts[0].Style);
      this.Tolerance = new Font(fonts[1].Name, size.Width/AFTolerance, fonts[1].Style);
      this.Error = new Font(fonts[2].Name, size.Width/AFError, fonts[2].Style);
      this.Mode = new Font(fonts[3].Name, size.Width/AFLearn, fonts[3].Style);
      this.CommStatus = new Font(fonts[4].Name, size.Width/AFError, fonts[4].Style);
      foreach (var f in fonts)
        if (f != null)
          f.Dispose();
    }
  }
}
