using System.Drawing;
using System.Windows.Forms;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>
    /// The three input bits above the amplitude (bits 13 to 15) of the samples in the span, one
    /// band each; dragging with the left button pans the span.
    /// </summary>
    public class ZoomPulsePreviewArea : ZoomPreviewArea
    {
        private int _dragX, _dragIndex;

        public void Initialize(ushort[] data)
        {
            this.data = data;
        }

        protected override void PaintData(Graphics g)
        {
            int first, count;
            Span(out first, out count);
            float band = Height / 3f;
            for (int bit = 0; bit < 3; bit++)
            {
                float low = band * (bit + 1) - 2;
                DrawTrace(g, Pens.DarkGreen, first, count, i => low - ((data[i] >> (13 + bit)) & 1) * (band - 4));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _dragX = e.X;
            _dragIndex = Index;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && !Freeze && data != null)
                MoveSpan(_dragIndex - (int)((long)(e.X - _dragX) * Count / Width), Count);
            base.OnMouseMove(e);
        }
    }
}
