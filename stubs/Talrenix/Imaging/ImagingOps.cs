// Stand-in for the maker's Talrenix.Imaging library: shared drawing helpers and the classification colours.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace Talrenix.Imaging
{
    public static class ImagingOps
    {
        public static readonly StringFormat TopLeft = Format(StringAlignment.Near, StringAlignment.Near);
        public static readonly StringFormat TopRight = Format(StringAlignment.Far, StringAlignment.Near);
        public static readonly StringFormat BottomLeft = Format(StringAlignment.Near, StringAlignment.Far);
        public static readonly StringFormat BottomCenter = Format(StringAlignment.Center, StringAlignment.Far);
        public static readonly StringFormat MiddleCenter = Format(StringAlignment.Center, StringAlignment.Center);
        public static readonly StringFormat MiddleLeft = Format(StringAlignment.Near, StringAlignment.Center);

        private static StringFormat Format(StringAlignment horizontal, StringAlignment vertical)
        {
            return new StringFormat { Alignment = horizontal, LineAlignment = vertical };
        }

        /// <summary>
        /// Draws text turned to read upwards inside r; the format's Alignment runs bottom to top. The
        /// graphics are turned by hand because Mono places DirectionVertical text wrongly.
        /// </summary>
        internal static void DrawUpwards(Graphics g, string text, Font font, Brush brush, RectangleF r, StringFormat format)
        {
            GraphicsState saved = g.Save();
            g.TranslateTransform(r.Left, r.Bottom);
            g.RotateTransform(-90);
            g.DrawString(text, font, brush, new RectangleF(0, 0, r.Height, r.Width), format);
            g.Restore(saved);
        }

        /// <summary>
        /// Disposes every public instance field and property of o whose declared type is disposable.
        /// </summary>
        public static void Disposer(object o)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (typeof(IDisposable).IsAssignableFrom(f.FieldType))
                    (f.GetValue(o) as IDisposable)?.Dispose();
            foreach (PropertyInfo p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (typeof(IDisposable).IsAssignableFrom(p.PropertyType) && p.CanRead && p.GetIndexParameters().Length == 0)
                    (p.GetValue(o, null) as IDisposable)?.Dispose();
        }
    }

    public static class Util
    {
        public static Color Invert(this Color c)
        {
            return Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B);
        }
    }

    /// <summary>
    /// The colour of each log classification. The fields are static and writable so the settings
    /// can load and save them by reflection; the class is not static so the product can derive from it.
    /// </summary>
    public class ClassificationColors
    {
        public static Color None = Color.White;
        public static Color Good = Color.Green;
        public static Color Bad = Color.Red;
        public static Color Headroom = Color.Orange;
        public static Color HI_Insul_15 = Color.Yellow;
        public static Color HI_Insul_25 = Color.Gold;
        public static Color HI_Insul_50 = Color.Goldenrod;
        public static Color No_Strip = Color.Purple;
        public static Color Other1 = Color.Blue;
        public static Color Other2 = Color.Cyan;
        public static Color MissingStrands_1 = Color.Pink;
        public static Color MissingStrands_2 = Color.HotPink;
        public static Color MissingStrands_3 = Color.DeepPink;
        public static Color MissingStrands_4 = Color.Magenta;
        public static Color Deleted = Color.Gray;
    }
}
