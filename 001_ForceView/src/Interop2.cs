using System.Collections.Generic;
using System.Windows.Forms;
using Talrenix.Cfm.Interop2;
using Talrenix.Cfm.Library;
using Talrenix.PcControls;

namespace ForceView
{
    /// <summary>
    /// What the program tells the automation interface (started with "interop2"): its popups,
    /// its channels and a queue of events, each with the device id and channel it belongs to.
    /// </summary>
    public static class Interop2
    {
        internal static readonly List<KeyValuePair<PopupForm, CfmChannel>> Popups = new List<KeyValuePair<PopupForm, CfmChannel>>();
        internal static readonly List<CfmChannel> Channels = new List<CfmChannel>();
        internal static readonly Queue<(EventCode Code, int Id, int Channel)> Events = new Queue<(EventCode, int, int)>();

        /// <summary>The profile an outside program loaded onto each channel.</summary>
        internal static readonly Dictionary<CfmChannel, string> LoadedProfiles = new Dictionary<CfmChannel, string>();

        public static void AddPopup(PopupForm popup, CfmChannel channel)
        {
            var entry = new KeyValuePair<PopupForm, CfmChannel>(popup, channel);
            lock (Popups)
            {
                Popups.Add(entry);
            }
            popup.Disposed += (sender, e) =>
            {
                lock (Popups)
                {
                    Popups.Remove(entry);
                }
            };
        }

        public static void AddChannel(CfmChannel channel)
        {
            lock (Channels)
            {
                if (Channels.Contains(channel))
                {
                    return;
                }
                Channels.Add(channel);
            }
            channel.Disposed += (sender, e) =>
            {
                lock (Channels)
                {
                    Channels.Remove(channel);
                }
            };
        }

        public static void TriggerEvent(CfmDeviceModel model, EventCode code)
        {
            Enqueue(code, model.Id, 0);
        }

        public static void TriggerEvent(EventCode code)
        {
            Enqueue(code, 0, 0);
        }

        internal static void Enqueue(EventCode code, int id, int channel)
        {
            lock (Events)
            {
                Events.Enqueue((code, id, channel));
            }
        }

        /// <summary>The name of the profile an outside program loaded onto the channel; empty when none.</summary>
        public static string IsProfileLoaded(CfmChannel channel)
        {
            lock (LoadedProfiles)
            {
                string name;
                return LoadedProfiles.TryGetValue(channel, out name) ? name : "";
            }
        }

        public static DialogResult LoadProfileAnyways()
        {
            return MessageBox.Show("Another program has loaded a profile onto this device. Load the configuration anyway?",
                "ForceView", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
    }
}
