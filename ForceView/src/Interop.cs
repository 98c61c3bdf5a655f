using System.Windows.Forms;
using Talrenix.Cfm.Interop;
using Talrenix.Cfm.Library;
using Talrenix.PcControls;

namespace ForceView
{
    /// <summary>
    /// The first automation interface (started with "interop"): it keeps its records in Interop2,
    /// so the same managers serve a program started with either switch.
    /// </summary>
    public static class Interop
    {
        public static void AddPopup(PopupForm popup, CfmChannel channel)
        {
            Interop2.AddPopup(popup, channel);
        }

        public static void AddChannel(CfmChannel channel)
        {
            Interop2.AddChannel(channel);
        }

        public static void TriggerEvent(CfmDeviceModel model, EventCode code)
        {
            Interop2.TriggerEvent(model, (Talrenix.Cfm.Interop2.EventCode)code);
        }

        public static void TriggerEvent(EventCode code)
        {
            Interop2.TriggerEvent((Talrenix.Cfm.Interop2.EventCode)code);
        }

        public static string IsProfileLoaded(CfmChannel channel)
        {
            return Interop2.IsProfileLoaded(channel);
        }

        public static DialogResult LoadProfileAnyways()
        {
            return Interop2.LoadProfileAnyways();
        }
    }
}
