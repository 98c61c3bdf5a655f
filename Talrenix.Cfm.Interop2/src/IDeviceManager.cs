/*
 * Dual COM interface for listing devices and, for a device id and channel, reading connection
 * state, channel data and pass/fail counters, and for managing learning and its cycle limits.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("471C13F9-F9EF-4D9F-B356-2DFBBABACE78")]
    public interface IDeviceManager
    {
        /// <summary>
        /// Both arrays come back through out parameters, which COM callers see as output pointers
        /// rather than a return value.
        /// </summary>
        void GetDeviceList(out int[] numbers, out string[] descriptions);
        string GetConnectionInfo(int id);
        
        bool IsLearned(int id, int channel);
        bool StartLearn(int id, int channel);
        int GetMaximumLearnCycle(int id, int channel);
        int GetMinimumLearnCycle(int id, int channel);
        /// <summary>
        /// The setters take ushort, so values are limited to 0–65535, while the matching getters
        /// return int.
        /// </summary>
        bool SetMaximumLearnCycle(int id, int channel, ushort value);
        bool SetMinimumLearnCycle(int id, int channel, ushort value);
        void ShowConfiguration(int id, int channel);
        void ShutDown();
        void GetChannelCount(int id, out int numChannel);
        /// <summary>
        /// Peak and both regions are returned as strings rather than numbers, so callers must parse
        /// them if they need values.
        /// </summary>
        void GetChannelData(int id, int channel, out int mode, out bool isPass,
            out string peak, out string hRegion, out string vRegion);
        void  GetDeviceState(int id, out bool isConnected);
        void GetChannelCounter(int id, int channel, out int pass, out int fail);
    }
}
