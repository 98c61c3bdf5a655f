/*
 * Exposes the channel popups to COM clients. Every call that touches a popup form goes to the UI
 * thread through Program.MdiParent.Invoke, which blocks until it has run. Channels and popups are
 * looked up by device id and channel number through Interop2. Size, location and name changes are
 * written to the channel's registry and then saved for the whole device. Top-most is only applied
 * to the form, and border style goes to the program settings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Talrenix.Cfm.Interop2;
using Talrenix.Cfm.Library;
using Talrenix.PcControls;

namespace ForceView
{
    /// <summary>The popups of the channels, for another program; geometry and names are saved with the device.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIds.Popup), Guid("8EE2F835-575E-4C56-9ABC-C69D0AEFDC88")]
    public class PopupManager : IPopupManager
    {
        public int PopupCount
        {
            get
            {
                // The count is read under a lock on the list rather than on the UI thread.
                lock (Interop2.Popups)
                {
                    return Interop2.Popups.Count;
                }
            }
        }

        public void ShowAll()
        {
            OnUi(() => Program.ShowAllPopups(true));
        }

        public void HideAll()
        {
            OnUi(() => Program.ShowAllPopups(false));
        }

        public void Show(int id, int channel)
        {
            ShowPopup(id, channel, true);
        }

        public void Hide(int id, int channel)
        {
            ShowPopup(id, channel, false);
        }

        private static void ShowPopup(int id, int channel, bool show)
        {
            // The channel is resolved on the calling thread; First throws inside the invoke if no
            // channel control shows it.
            CfmChannel ch = Interop2.Channel(id, channel);
            OnUi(() =>
            {
                ChannelControl cc = Program.GetAllChannelControls().First(c => c.CfmChannel == ch);
                cc.DeviceForm.ShowPopup(cc, show, true);
            });
        }

        public Size GetSize(int id, int channel)
        {
            return OnUi(() => Interop2.Popup(id, channel).Size);
        }

        public Point GetLocation(int id, int channel)
        {
            return OnUi(() => Interop2.Popup(id, channel).Location);
        }

        public string GetName(int id, int channel)
        {
            // Only the channel lookup and naming run here, without going to the UI thread.
            return Program.NameOf(Interop2.Channel(id, channel));
        }

        public bool GetTopMost(int id, int channel)
        {
            return OnUi(() => Interop2.Popup(id, channel).TopMost);
        }

        public FormBorderStyle GetBorderStyle(int id, int channel)
        {
            return OnUi(() => Interop2.Popup(id, channel).FormBorderStyle);
        }

        public void SetSize(int id, int channel, Size size)
        {
            Save(id, channel, ch =>
            {
                // Both the open form and the value stored in the registry change.
                Interop2.Popup(id, channel).Size = size;
                ch.Registry.PopupSize = size;
            });
        }

        public void SetLocation(int id, int channel, Point location)
        {
            Save(id, channel, ch =>
            {
                Interop2.Popup(id, channel).Location = location;
                ch.Registry.PopupLocation = location;
            });
        }

        /// <summary>Renames the channel as Program.EditName does; an empty name gives back the default one.</summary>
        public void SetName(int id, int channel, string name)
        {
            Save(id, channel, ch =>
            {
                // The name is stored first, so the tab, popup title and Window menu refreshes
                // below all read it through Program.NameOf.
                ch.Registry.Name = name;
                foreach (DeviceForm form in Program.DeviceForms())
                {
                    form.SynchronizeTabNames();
                }
                foreach (ChannelControl cc in Program.GetAllChannelControls())
                {
                    if (cc.CfmChannel == ch && cc.PopupForm != null)
                    {
                        cc.PopupForm.Text = Program.NameOf(ch);
                    }
                }
                Program.MdiParent.UpdateTaskLabels();
            });
        }

        public void SetTopMost(int id, int channel, bool value)
        {
            OnUi(() => { Interop2.Popup(id, channel).TopMost = value; });
        }

        public void SetBorderStyle(int id, int channel, FormBorderStyle value)
        {
            OnUi(() =>
            {
                Interop2.Popup(id, channel).FormBorderStyle = value;
                // The border style is kept in the program settings, not in this device's registry.
                Program.Settings.PopupBorderStyle = value;
            });
        }

        /// <summary>Changes the channel on the UI thread and saves its device's registry.</summary>
        private static void Save(int id, int channel, Action<CfmChannel> change)
        {
            CfmChannel ch = Interop2.Channel(id, channel);
            OnUi(() =>
            {
                // The change runs before the save, so the saved registry includes it.
                change(ch);
                ch.CfmModel.Registry.Save();
            });
        }

        private static T OnUi<T>(Func<T> action)
        {
            // Invoke returns the delegate's result as object, which is cast back to T here.
            return (T)Program.MdiParent.Invoke(action);
        }

        private static void OnUi(Action action)
        {
            // This blocks the COM caller until the action has finished on the UI thread.
            Program.MdiParent.Invoke(action);
        }
    }
}
