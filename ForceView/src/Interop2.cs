/*
 * Keeps the shared records behind the automation interface: open popups and channels in lists, and
 * events as (code, device id, channel) tuples in a queue signalled by a named wait handle. Each
 * collection is locked on itself around every access here. AddChannel subscribes a channel's
 * learn, run and dispose events so they land in the queue. The lookups find records by the model's
 * Id and the channel's Number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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

        /// <summary>The name of the wait handle that is set while the event queue holds events.</summary>
        internal static readonly string HandleName = "ForceView.Interop2.Events";
        /// <summary>
        /// A named, manual-reset handle that starts unset. Another process can open it by
        /// HandleName and wait, and it stays set until EventManager resets it when the queue
        /// empties. If a handle of that name already exists, this opens it instead.
        /// </summary>
        internal static readonly EventWaitHandle EventsWaiting = new EventWaitHandle(false, EventResetMode.ManualReset, HandleName);

        public static void AddPopup(PopupForm popup, CfmChannel channel)
        {
            // The same pair is captured for the Disposed handler; KeyValuePair compares both
            // fields, so Remove drops this entry.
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
                // Checked under the lock, so a channel added twice is recorded and subscribed
                // once, and DeviceAdded is queued once.
                if (Channels.Contains(channel))
                {
                    return;
                }
                Channels.Add(channel);
            }
            // The model is captured so the closures below can report its Id.
            CfmDeviceModel model = channel.CfmModel;
            AutoProfiler.Add(model);
            channel.Learned += (sender, e) => Enqueue(EventCode.LearnSuccess, model.Id, channel.Number);
            channel.LearnFailed += (sender, e) => Enqueue(EventCode.LearnFailed, model.Id, channel.Number);
            channel.Run += (sender, e) => Enqueue(EventCode.RunSuccess, model.Id, channel.Number);
            channel.RunFailed += (sender, e) => Enqueue(EventCode.RunFailed, model.Id, channel.Number);
            channel.Disposed += (sender, e) =>
            {
                lock (Channels)
                {
                    Channels.Remove(channel);
                }
                // Queued after the channel leaves the list, so a lookup made on this event no
                // longer finds it.
                Enqueue(EventCode.DeviceRemoved, model.Id, channel.Number);
            };
            Enqueue(EventCode.DeviceAdded, model.Id, channel.Number);
        }

        /// <summary>The recorded channel of the device; channels count from 1.</summary>
        internal static CfmChannel Channel(int id, int number)
        {
            lock (Channels)
            {
                // First throws InvalidOperationException when no channel matches.
                return Channels.First(c => c.CfmModel.Id == id && c.Number == number);
            }
        }

        internal static CfmDeviceModel Model(int id)
        {
            lock (Channels)
            {
                // Any recorded channel of the device yields its model; the first match is used.
                return Channels.First(c => c.CfmModel.Id == id).CfmModel;
            }
        }

        /// <summary>The popup shown for the channel.</summary>
        internal static PopupForm Popup(int id, int channel)
        {
            lock (Popups)
            {
                return Popups.First(p => p.Value.CfmModel.Id == id && p.Value.Number == channel).Key;
            }
        }

        public static void TriggerEvent(CfmDeviceModel model, EventCode code)
        {
            // Device-wide events carry channel 0; program-wide ones also carry id 0.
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
                // Set in the same lock as the enqueue, so a reader that empties the queue and
                // resets under this lock can't leave the handle unset while an event waits.
                EventsWaiting.Set();
            }
        }

        /// <summary>The name of the profile an outside program loaded onto the channel; empty when none.</summary>
        public static string IsProfileLoaded(CfmChannel channel)
        {
            lock (LoadedProfiles)
            {
                string name;
                // A channel with no recorded profile gives an empty string.
                return LoadedProfiles.TryGetValue(channel, out name) ? name : "";
            }
        }

        public static DialogResult LoadProfileAnyways()
        {
            // Button2, No, is the default, so pressing Enter declines.
            return MessageBox.Show("Another program has loaded a profile onto this device. Load the configuration anyway?",
                "ForceView", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
    }
}
