using System.Runtime.InteropServices;
using Talrenix.Cfm.Interop2;
using Talrenix.Cfm.Library;

namespace ForceView
{
    /// <summary>Loads profiles onto the channels for another program.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIds.Profile), Guid("13938C68-AE61-4FF8-84AD-45DDB544CA38")]
    public class ProfileManager : IProfileManager
    {
        /// <summary>
        /// Writes the profile's settings to the device as AutoProfiler does, for a signed-in user
        /// who may use profiles; the configuration dialog then asks before it loads another one.
        /// </summary>
        public LoadProfileError LoadProfile(string path, int id, int channel)
        {
            if (!Program.User.Profiler)
            {
                return LoadProfileError.AccessDenied;
            }
            var error = (LoadProfileError)AutoProfiler.LoadProfile(path, id, channel);
            if (error == LoadProfileError.None)
            {
                lock (Interop2.LoadedProfiles)
                {
                    Interop2.LoadedProfiles[Interop2.Channel(id, channel)] = path;
                }
            }
            return error;
        }

        public string GetLoadedProfile(int id, int channel)
        {
            return Interop2.Channel(id, channel).Registry.ProfilePath;
        }
    }
}
