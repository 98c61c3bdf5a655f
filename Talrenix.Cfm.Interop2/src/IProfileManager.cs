/*
 * Dual COM interface to load a profile file onto one device channel and read back which profile is
 * loaded there; failures return LoadProfileError flags.
 */
using System;
using System.Runtime.InteropServices;

namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("E412B0E0-778A-4A1B-A2A8-C210B07C8D90")]
    public interface IProfileManager
    {
        LoadProfileError LoadProfile(string path, int id, int channel);
        string GetLoadedProfile(int id, int channel);
    }
}
