/*
 * Pre-decorators that turn the learn curve's stored region values into rectangles and draw them
 * beneath the curves. Each one orders its two bounds, builds the rectangle from the curve points,
 * enforces a minimum size and stores the result on the learn data. The rectangle is stored even
 * when the region is hidden, because OnMouseDown hit-tests against it. When the region is shown,
 * each draws a half-transparent band across the bitmap, the box itself and two edge lines.
 */
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Imaging;
namespace Talrenix.Cfm.Imaging
{
    public partial class CurveImage : Control, IDecorator
    {
        /// <summary>
        /// Handles the horizontal band used outside R1/R2 style, where the HR values are screen Y
        /// positions.
        /// </summary>
        private void OnPositionHR(object sender, DecoratorEventArgs e)
        {
            CurveData data = state.LearnData;

            // Yup, just got to adjust for the odd events from sloppy programmers 
            //      save us from harm

            if (data.ContainsData)
            {
                // XOR swap so that HR1 holds the larger Y (the bottom edge) and HR2 the top.
                if (data.HR2 > data.HR1)
                {
                    data.HR1 = data.HR1 ^ data.HR2;
                    data.HR2 = data.HR1 ^ data.HR2;
                    data.HR1 = data.HR1 ^ data.HR2;
                }

                // Y works out to HR2. The x span runs between the points at HIndex1 and HIndex2,
                // so both indices must lie within the points array.
                data.HRRectangle = new Rectangle(
                    data.Points[data.HIndex1].X,
                    data.HR1 - (data.HR1 - data.HR2),
                    data.Points[data.HIndex2].X - data.Points[data.HIndex1].X,
                    data.HR1 - data.HR2);

                // A minimum height of 2 keeps a collapsed band visible.
                if (data.HRRectangle.Height < 2)
                    data.HRRectangle.Height = 2;

                if (_showhr)
                {
                    Color colrBg = BgHrColor;

                    // A half-transparent band (alpha 125 of 255) marks the region across the full
                    // width, and the opaque box is then drawn over it.
                    using (Brush br = new SolidBrush(Color.FromArgb(125, colrBg)))
                        e.State.Graphics.FillRectangle(br, 0, data.HRRectangle.Y, e.State.Bitmap.Width, data.HRRectangle.Height);
                    // Shaded out HR area.

                    using (Brush br = new SolidBrush(colrBg))
                        e.State.Graphics.FillRectangle(br, data.HRRectangle);

                    using (Pen pen = new Pen(state.Colors.DragHBorder))
                    {
                        pen.Width = PenDragWidth;
                        // Only the top and bottom edges are outlined, the two that OnMouseDown can
                        // grab in this style.
                        e.State.Graphics.DrawLine(pen, data.HRRectangle.X, data.HRRectangle.Y, data.HRRectangle.X + data.HRRectangle.Width, data.HRRectangle.Y);
                        e.State.Graphics.DrawLine(pen, data.HRRectangle.X, data.HRRectangle.Y + data.HRRectangle.Height, data.HRRectangle.X + data.HRRectangle.Width, data.HRRectangle.Y + data.HRRectangle.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the vertical box from VR1 and VR2, which are pixel x positions, and takes its
        /// height from the curve points in between.
        /// </summary>
        private void OnPositionVR(object sender, DecoratorEventArgs e)
        {
            CurveData data = state.LearnData;

            if (data.ContainsData)
            {
                // smallest index first
                int l = data.VIndex1;
                int r = data.VIndex2;

                int my, My;

                // find smallest and largest y value between the x1 and x2
                // so bottom and top of box can be initialized.
                if (r > l)
                {
                    my = int.MaxValue;
                    My = int.MinValue;
                    // Scans samples from VIndex1 up to but not including VIndex2, stopping at the
                    // end of the array.
                    for (int x = l; x < r && x < data.Points.Length; x++)
                    {
                        if (data.Points[x].Y > My)
                            My = data.Points[x].Y;
                        if (data.Points[x].Y < my)
                            my = data.Points[x].Y;
                    }
                }
                else
                {
                    // With no span, the box gets zero height at the top of the bitmap.
                    my = 0;
                    My = 0;
                }

                // XOR swap so that VR1 is the left edge.
                if (data.VR2 < data.VR1)
                {
                    data.VR1 = data.VR1 ^ data.VR2;
                    data.VR2 = data.VR1 ^ data.VR2;
                    data.VR1 = data.VR1 ^ data.VR2;
                }

                data.VRRectangle = new Rectangle(data.VR1, my, data.VR2 - data.VR1, My - my);

                // A minimum width of 4 keeps a collapsed box visible.
                if (data.VRRectangle.Width < 4)
                    data.VRRectangle.Width = 4;

                if (_showvr)
                {
                    Color colrBg = BgVrColor;

                    // Here the half-transparent band runs the full bitmap height.
                    using (Brush br = new SolidBrush(Color.FromArgb(125, colrBg)))
                        e.State.Graphics.FillRectangle(br, data.VRRectangle.X, 0, data.VRRectangle.Width, e.State.Bitmap.Height);
                    // Shaded out VR area.

                    using (Brush br = new SolidBrush(colrBg))
                        e.State.Graphics.FillRectangle(br, data.VRRectangle);

                    using (Pen pen = new Pen(state.Colors.DragVBorder))
                    {
                        pen.Width = PenDragWidth;
                        e.State.Graphics.DrawLine(pen, data.VRRectangle.X, data.VRRectangle.Y, data.VRRectangle.X, data.VRRectangle.Y + data.VRRectangle.Height);
                        e.State.Graphics.DrawLine(pen, data.VRRectangle.X + data.VRRectangle.Width, data.VRRectangle.Y, data.VRRectangle.X + data.VRRectangle.Width, data.VRRectangle.Y + data.VRRectangle.Height);
                    }
                }
            }
        }

        /// <summary>
        /// The R1/R2 counterpart of OnPositionHR. The second region spans VR2 to HR2 horizontally
        /// and takes its height from the points between VIndex2 and HIndex2. It is stored in
        /// HRRectangle, which OnMouseDown reads in this style.
        /// </summary>
        private void OnPositionR2(object sender, DecoratorEventArgs e)
        {
            CurveData data = state.LearnData;

            if (data.ContainsData)
            {
                // smallest index first
                int l = data.VIndex2;
                int r = data.HIndex2;

                int my, My;

                // find smallest and largest y value between the x1 and x2
                // so bottom and top of box can be initialized.
                if (r > l)
                {
                    my = int.MaxValue;
                    My = int.MinValue;
                    for (int x = l; x < r && x < data.Points.Length; x++)
                    {
                        if (data.Points[x].Y > My)
                            My = data.Points[x].Y;
                        if (data.Points[x].Y < my)
                            my = data.Points[x].Y;

                    }
                }
                else
                {
                    my = 0;
                    My = 0;
                }

                // Swapping here changes VR2, which OnPositionVR also uses as its box's right edge.
                if (data.HR2 < data.VR2)
                {
                    data.VR2 = data.VR2 ^ data.HR2;
                    data.HR2 = data.VR2 ^ data.HR2;
                    data.VR2 = data.VR2 ^ data.HR2;
                }

                // Yup, just got to adjust for the odd events from sloppy programmers
                //      save us from harm
                // VR2 is the left line and HR2 is the right line for an R1/R2
                data.HRRectangle = new Rectangle(data.VR2, my, data.HR2 - data.VR2, My - my);

                if (data.HRRectangle.Width < 4)
                    data.HRRectangle.Width = 4;

                if (_showhr)
                {
                    Color colrBg = BgHrColor;

                    using (Brush br = new SolidBrush(Color.FromArgb(125, colrBg)))
                        e.State.Graphics.FillRectangle(br, data.HRRectangle.X, 0, data.HRRectangle.Width, e.State.Bitmap.Height);
                    // Shaded R2 area.

                    using (Brush br = new SolidBrush(colrBg))
                        e.State.Graphics.FillRectangle(br, data.HRRectangle);

                    using (Pen pen = new Pen(state.Colors.DragHBorder))
                    {
                        pen.Width = PenDragWidth;
                        e.State.Graphics.DrawLine(pen, data.HRRectangle.X, data.HRRectangle.Y, data.HRRectangle.X, data.HRRectangle.Y + data.HRRectangle.Height);
                        e.State.Graphics.DrawLine(pen, data.HRRectangle.X + data.HRRectangle.Width, data.HRRectangle.Y, data.HRRectangle.X + data.HRRectangle.Width, data.HRRectangle.Y + data.HRRectangle.Height);
                    }
                }
            }
        }
    }
}
