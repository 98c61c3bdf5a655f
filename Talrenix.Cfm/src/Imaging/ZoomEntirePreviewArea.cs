/*
 * Shows the whole capture with the current span shaded, and recentres that span on a left press or
 * drag. Initialize must supply the samples before it paints or reacts.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>
    /// The whole capture, with the span Index..Index + Count shaded; pressing or dragging the left
    /// button centres the span on the mouse.
    /// </summary>
    public class ZoomEntirePreviewArea : ZoomPreviewArea
    {
        public void Initialize(ushort[] data, int adcScale, ulong samplingPeriodUs)
        {
            this.data = data;
            this.adcScale = adcScale;
            samplingPeriod = samplingPeriodUs;
        }

        protected override void PaintData(Graphics g)
        {
            // The shade is Count samples wide at Width / data.Length pixels each, so 100 of 1000
            // samples on 500 pixels is 50 pixels.
            g.FillRectangle(Brushes.LightYellow, XOf(Index, 0, data.Length), 0, Count * (float)Width / data.Length, Height);
            DrawSamples(g, 0, data.Length);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Center(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Center(e);
            base.OnMouseMove(e);
        }

        private void Center(MouseEventArgs e)
        {
            // MoveSpan clamps the span, so near either end it stops at the edge instead of
            // centring.
            if (e.Button == MouseButtons.Left && !Freeze && data != null)
                MoveSpan(SampleAt(e.X, 0, data.Length) - Count / 2, Count);
        }
    }
}
