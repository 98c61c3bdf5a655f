// Example of another program using ForceView's automation interface (Talrenix.Cfm.Interop2). Mono
// has no COM activation, so it does in its own process what COM would do: it loads ForceView.exe,
// runs its Main with "interop2" on an STA thread, creates each manager from the class whose ProgId
// attribute names it, and calls it through its interface.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Talrenix.Cfm.Interop2;

namespace InteropClient
{
    public static class Program
    {
        private static Assembly _forceView;

        public static void Main()
        {
            _forceView = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ForceView.exe"));
            var ui = new Thread(() => _forceView.EntryPoint.Invoke(null, new object[] { new[] { "interop2" } }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();

            var events = (IEventManager)Create(ProgIds.Event);
            WaitFor(events, EventCode.ApplicationStart);

            var devices = (IDeviceManager)Create(ProgIds.Device);
            int[] ids;
            string[] descriptions;
            devices.GetDeviceList(out ids, out descriptions);
            for (int i = 0; i < ids.Length; i++)
            {
                int channels;
                bool connected;
                devices.GetChannelCount(ids[i], out channels);
                devices.GetDeviceState(ids[i], out connected);
                Console.WriteLine("device {0}: {1}, {2} channel(s), connected: {3}", ids[i], descriptions[i], channels, connected);
            }
            var profiles = (IProfileManager)Create(ProgIds.Profile);
            Console.WriteLine("profile of channel {0}.1: '{1}'", ids[0], profiles.GetLoadedProfile(ids[0], 1));
            var popups = (IPopupManager)Create(ProgIds.Popup);
            Console.WriteLine("popups: {0}, name of {1}.1: {2}", popups.PopupCount, ids[0], popups.GetName(ids[0], 1));
            var languages = (ILanguageManager)Create(ProgIds.Language);
            Console.WriteLine("languages: {0}, current: {1}", string.Join(", ", languages.GetLanguages()), languages.GetCurrentLanguage());
            var users = (IUserManager)Create(ProgIds.System);
            Console.WriteLine("permissions: {0}", string.Join(", ", users.GetPermissionTranslation().Values));
            Console.WriteLine("signed out: {0}", users.Logout());

            events.TriggerHeartBeat();
            WaitFor(events, EventCode.HeartBeat);
            devices.ShutDown();
            ui.Join();
            WaitFor(events, EventCode.ApplicationExit);
        }

        /// <summary>What COM activation does with a ProgId: a new object of the class registered under it.</summary>
        private static object Create(string progId)
        {
            return Activator.CreateInstance(_forceView.GetTypes().Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId));
        }

        /// <summary>Prints the queued events up to the awaited one.</summary>
        private static void WaitFor(IEventManager events, EventCode awaited)
        {
            EventCode code;
            do
            {
                int id, channel;
                while (events.EventCount == 0)
                {
                    Thread.Sleep(100);
                }
                events.GetEventCode(out code, out id, out channel);
                Console.WriteLine("event {0} (device {1}, channel {2})", code, id, channel);
            }
            while (code != awaited);
        }
    }
}
