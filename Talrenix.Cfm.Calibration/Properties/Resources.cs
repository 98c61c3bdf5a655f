/*
 * Gives typed access to the calibration assembly's embedded bitmaps. Each property asks a single
 * ResourceManager, bound to the Properties.Resources resource set, for an object by its name and
 * casts the result to Bitmap.
 */
using System.Drawing;

namespace Talrenix.Cfm.Calibration.Properties
{
    /// <summary>The images the calibration windows show, from Resources.resx (blank placeholders).</summary>
    internal static class Resources
    {
        private static readonly System.Resources.ResourceManager _rm = new System.Resources.ResourceManager("Talrenix.Cfm.Calibration.Properties.Resources", typeof(Resources).Assembly);

        private static Bitmap Get(string name)
        {
            // GetObject returns null for an unknown name, and an object that is not a Bitmap makes
            // the cast throw.
            return (Bitmap)_rm.GetObject(name);
        }

        internal static Bitmap Close_x32 { get { return Get("Close_x32"); } }
        internal static Bitmap cross { get { return Get("cross"); } }
        internal static Bitmap libra_scales_x32 { get { return Get("libra_scales_x32"); } }
        internal static Bitmap pdf_x32 { get { return Get("pdf_x32"); } }
        internal static Bitmap refresh2_x32 { get { return Get("refresh2_x32"); } }
        internal static Bitmap refresh3_x24 { get { return Get("refresh3_x24"); } }
        internal static Bitmap wrench_orange { get { return Get("wrench_orange"); } }
    }
}
