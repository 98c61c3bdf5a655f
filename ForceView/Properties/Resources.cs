/*
 * Hands out the window images by name: each static property asks one shared ResourceManager for
 * the embedded resource of the same name and casts it to Bitmap. Nothing is cached here, so every
 * property read goes back to the manager, which looks in the current UI culture and falls back to
 * the neutral resources.
 */
using System.Drawing;

namespace ForceView.Properties
{
    /// <summary>The images the windows show, from Resources.resx (blank placeholders).</summary>
    internal static class Resources
    {
        /// <summary>
        /// Reads the embedded resources named ForceView.Properties.Resources from this class's own
        /// assembly. The string must match the resource base name, or lookups fail with
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly System.Resources.ResourceManager _rm = new System.Resources.ResourceManager("ForceView.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// A name with no resource gives null, which the cast passes through, so a property can
        /// return null. An object of another type makes the cast throw InvalidCastException.
        /// </summary>
        private static Bitmap Get(string name)
        {
            return (Bitmap)_rm.GetObject(name);
        }

        /// <summary>
        /// Each property passes its own name as the key, so renaming one without renaming its resx
        /// entry makes it return null.
        /// </summary>
        internal static Bitmap _lock { get { return Get("_lock"); } }
        internal static Bitmap _lockopen { get { return Get("_lockopen"); } }
        internal static Bitmap application_put { get { return Get("application_put"); } }
        internal static Bitmap arrow_left_skip { get { return Get("arrow_left_skip"); } }
        internal static Bitmap arrow_refresh { get { return Get("arrow_refresh"); } }
        internal static Bitmap arrow_right { get { return Get("arrow_right"); } }
        internal static Bitmap arrow_right_skip { get { return Get("arrow_right_skip"); } }
        internal static Bitmap arrow_skip_first { get { return Get("arrow_skip_first"); } }
        internal static Bitmap arrow_skip_last { get { return Get("arrow_skip_last"); } }
        internal static Bitmap arrow_up { get { return Get("arrow_up"); } }
        internal static Bitmap book { get { return Get("book"); } }
        internal static Bitmap bullet_green { get { return Get("bullet_green"); } }
        internal static Bitmap bullet_red { get { return Get("bullet_red"); } }
        internal static Bitmap bullet_white { get { return Get("bullet_white"); } }
        internal static Bitmap chart_curve { get { return Get("chart_curve"); } }
        internal static Bitmap cog { get { return Get("cog"); } }
        internal static Bitmap comment_edit { get { return Get("comment_edit"); } }
        internal static Bitmap control_play { get { return Get("control_play"); } }
        internal static Bitmap control_play_blue { get { return Get("control_play_blue"); } }
        internal static Bitmap control_stop_blue { get { return Get("control_stop_blue"); } }
        internal static Bitmap cross { get { return Get("cross"); } }
        internal static Bitmap disconnect { get { return Get("disconnect"); } }
        internal static Bitmap drive { get { return Get("drive"); } }
        internal static Bitmap folder { get { return Get("folder"); } }
        internal static Bitmap layers { get { return Get("layers"); } }
        internal static Bitmap lightning { get { return Get("lightning"); } }
        internal static Bitmap magnifier { get { return Get("magnifier"); } }
        internal static Bitmap page_white { get { return Get("page_white"); } }
        internal static Bitmap page_white_copy { get { return Get("page_white_copy"); } }
        internal static Bitmap script { get { return Get("script"); } }
        internal static Bitmap script_edit { get { return Get("script_edit"); } }
        /// <summary>
        /// Keys are case-sensitive by default, so this one keeps its capitals to match its entry.
        /// </summary>
        internal static Bitmap SigCapture { get { return Get("SigCapture"); } }
        internal static Bitmap table_multiple { get { return Get("table_multiple"); } }
        internal static Bitmap table_refresh { get { return Get("table_refresh"); } }
        internal static Bitmap table_save { get { return Get("table_save"); } }
        internal static Bitmap tick { get { return Get("tick"); } }
        internal static Bitmap user_add { get { return Get("user_add"); } }
        internal static Bitmap user_delete { get { return Get("user_delete"); } }
        internal static Bitmap user_edit { get { return Get("user_edit"); } }
        internal static Bitmap user_learn { get { return Get("user_learn"); } }
        internal static Bitmap wrench { get { return Get("wrench"); } }
        /// <summary>
        /// Like the others, each read of this property goes through Get again, so a caller that
        /// keeps the bitmap holds its own reference.
        /// </summary>
        internal static Bitmap wrench_orange { get { return Get("wrench_orange"); } }
    }
}
