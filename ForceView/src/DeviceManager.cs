/*
 * Lets another program query and drive the devices through COM. Each method looks up the recorded
 * model or channel in Interop2 by device id and channel number, then reads or writes it. An id or
 * channel that was never recorded makes that lookup throw instead of returning a default. Work on
 * the windows is queued onto the main window's thread with BeginInvoke, so those calls return
 * before it is done.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Talrenix.Cfm.Interop2;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;

namespace ForceView
{
    /// <summary>The devices and channels of the running program, for another program.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIds.Device), Guid("35E94D2A-238A-4D2E-B0D2-158B0AE5F641")]
    public class DeviceManager : IDeviceManager
    {
        public void GetDeviceList(out int[] numbers, out string[] descriptions)
        {
            // Passes the caller's out arrays straight to AutoProfiler, which assigns both.
            AutoProfiler.GetDeviceList(out numbers, out descriptions);
        }

        /// <summary>The IP address, serial port or USB serial number; empty while offline.</summary>
        public string GetConnectionInfo(int id)
        {
            ConnectEventArgs cea = Interop2.Model(id).ConnectionArgs;
            if (cea == null)
            {
                // A model that has no connection arguments reports an empty string.
                return "";
            }
            switch (cea.ConnectionType)
            {
                case ConnectionType.Serial:
                    return cea.ConnectionInfo.ComPort;
                case ConnectionType.USB:
                    return cea.ConnectionInfo.UsbSerialNumber;
                // Any type other than serial and USB is read as a network connection and reported
                // by its IP address.
                default:
                    return cea.ConnectionInfo.IPAddress.ToString();
            }
        }

        public bool IsLearned(int id, int channel)
        {
            ModeResponse mode = Interop2.Channel(id, channel).Memory.Mode;
            // A mode not yet read is null and counts as false.
            return mode != null && mode.Mode == Mode.NoLearn;
        }

        public bool StartLearn(int id, int channel)
        {
            // The && stops before Learn when the current user lacks the learn right, so nothing is
            // sent to the device and false is returned.
            return Program.User.Learn && Interop2.Channel(id, channel).Learn();
        }

        public int GetMaximumLearnCycle(int id, int channel)
        {
            return GetLearnCycle(id, channel, true);
        }

        public int GetMinimumLearnCycle(int id, int channel)
        {
            return GetLearnCycle(id, channel, false);
        }

        public bool SetMaximumLearnCycle(int id, int channel, ushort value)
        {
            return SetLearnCycle(id, channel, true, value);
        }

        public bool SetMinimumLearnCycle(int id, int channel, ushort value)
        {
            return SetLearnCycle(id, channel, false, value);
        }

        /// <summary>Devices with per-channel settings keep the learn cycles per channel, the others per device.</summary>
        private static int GetLearnCycle(int id, int channel, bool max)
        {
            CfmChannel ch = Interop2.Channel(id, channel);
            IChannelSettings cs = ch.ReadChannelSettings();
            // Only ChannelSettingsNT carries the learn cycles per channel; any other settings fall
            // through to the device-wide values.
            if (cs is ChannelSettingsNT)
            {
                return max ? cs.LearnCyclesMax : cs.LearnCyclesMin;
            }
            IDeviceSettings ds = ch.CfmModel.ReadDeviceSettings();
            return max ? ds.LearnCyclesMax : ds.LearnCyclesMin;
        }

        private static bool SetLearnCycle(int id, int channel, bool max, ushort value)
        {
            CfmChannel ch = Interop2.Channel(id, channel);
            IChannelSettings cs = ch.ReadChannelSettings();
            if (cs is ChannelSettingsNT)
            {
                // Changes the settings read just before and sends the whole object back; the
                // result is whether Write succeeded.
                if (max) cs.LearnCyclesMax = value; else cs.LearnCyclesMin = value;
                return ch.CfmModel.Write(cs);
            }
            IDeviceSettings ds = ch.CfmModel.ReadDeviceSettings();
            if (ds == null)
            {
                // Device settings that could not be read leave nothing to change, so false is
                // returned without a write.
                return false;
            }
            if (max) ds.LearnCyclesMax = value; else ds.LearnCyclesMin = value;
            return ch.CfmModel.Write(ds);
        }

        public void ShowConfiguration(int id, int channel)
        {
            // Resolved before queuing, so an unknown channel throws to the caller rather than on
            // the UI thread.
            CfmChannel ch = Interop2.Channel(id, channel);
            Program.MdiParent.BeginInvoke((MethodInvoker)(() =>
            {
                foreach (ChannelControl cc in Program.GetAllChannelControls())
                {
                    if (cc.CfmChannel == ch)
                    {
                        // Every page bound to this channel object gets OnConfig.
                        cc.DeviceForm.OnConfig(ch);
                    }
                }
            }));
        }

        /// <summary>Closes the main window, which queues ApplicationExit.</summary>
        public void ShutDown()
        {
            Program.MdiParent.BeginInvoke((MethodInvoker)(() =>
            {
                foreach (DeviceForm form in Program.DeviceForms())
                {
                    // Set on every device form before the main window closes, so each form sees it
                    // while closing.
                    form.AutoGenRequestClose = true;
                }
                Program.MdiParent.Close();
            }));
        }

        public void GetChannelCount(int id, out int numChannel)
        {
            numChannel = Interop2.Model(id).ChannelCount;
        }

        /// <summary>The mode and the last run curve's result, peak, horizontal and vertical region values.</summary>
        public void GetChannelData(int id, int channel, out int mode, out bool isPass, out string peak, out string hRegion, out string vRegion)
        {
            ChannelMemory memory = Interop2.Channel(id, channel).Memory;
            ICurveResponse curve = memory.RunCurve;
            mode = (int)memory.Mode.Mode;
            // Only a Normal test result counts as a pass.
            isPass = curve.TestResult == TestResult.Normal;
            peak = curve.ActPeak.ToString();
            hRegion = curve.ActArea.ToString();
            vRegion = curve.ActAFact.ToString();
        }

        public void GetDeviceState(int id, out bool isConnected)
        {
            isConnected = Interop2.Model(id).Connected;
        }

        public void GetChannelCounter(int id, int channel, out int pass, out int fail)
        {
            ICurveResponse curve = Interop2.Channel(id, channel).Memory.RunCurve;
            pass = (int)curve.CtrPass;
            // The three fail counters are summed as uint before the cast, so in the default
            // unchecked context a total above int.MaxValue comes out negative.
            fail = (int)(curve.CtrFailGross + curve.CtrFailSigma + curve.CtrFailHiInsul);
        }
    }
}
