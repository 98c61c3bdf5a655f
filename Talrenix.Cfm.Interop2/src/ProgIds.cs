/*
 * ProgID constants under which COM clients create the interop objects by name, one each for
 * popups, events, profiles, devices, system and languages.
 */
using System.Runtime.InteropServices;

namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true)]
    public static class ProgIds
    {
        /// <summary>
        /// Each value is lower case and shares the same prefix, with only the last segment naming
        /// the area.
        /// </summary>
        public const string Popup = "talrenix.cfm.interop2.popup";
        public const string Event = "talrenix.cfm.interop2.event";
        public const string Profile = "talrenix.cfm.interop2.profile";
        public const string Device = "talrenix.cfm.interop2.device";
        public const string System = "talrenix.cfm.interop2.system";
        public const string Language = "talrenix.cfm.interop2.language";
    }
}
