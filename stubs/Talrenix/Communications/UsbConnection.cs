// Stand-in for the maker's Talrenix.Communications library: a connection to an FTDI USB device.
// The FTDI driver is absent here, so the devices are the serial ports named in the environment
// variable FTDI_DEVICES, "SERIAL1=/dev/ttyS90;SERIAL2=/dev/ttyUSB0" (serial number = device path),
// and they are talked to as serial ports.
using System;
using System.Collections.Generic;

namespace Talrenix.Communications
{
    /// <summary>One device of the FTDI device list.</summary>
    public class FT_DeviceInfo
    {
        public FT_DeviceInfo(string serialNumber, string description)
        {
            SerialNumber = serialNumber;
            Description = description;
        }

        public string SerialNumber { get; private set; }

        /// <summary>The serial device path that stands for the USB device.</summary>
        public string Description { get; private set; }
    }

    public class UsbConnection : SerialConnection
    {
        private readonly string _serialNumber;

        /// <summary>Opens the listed device with the given serial number; throws when it is not listed or cannot be opened.</summary>
        public UsbConnection(string serialNumber)
            : base(PathOf(serialNumber), 9600)
        {
            _serialNumber = serialNumber;
        }

        public int BaudRate
        {
            get { return Port.BaudRate; }
            set { Port.BaudRate = value; }
        }

        /// <summary>The devices listed in FTDI_DEVICES; none when it is not set.</summary>
        public static FT_DeviceInfo[] GetDevices()
        {
            var devices = new List<FT_DeviceInfo>();
            string setting = Environment.GetEnvironmentVariable("FTDI_DEVICES") ?? "";
            foreach (string entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = entry.IndexOf('=');
                if (equals > 0)
                    devices.Add(new FT_DeviceInfo(entry.Substring(0, equals).Trim(), entry.Substring(equals + 1).Trim()));
            }
            return devices.ToArray();
        }

        private static string PathOf(string serialNumber)
        {
            foreach (FT_DeviceInfo device in GetDevices())
                if (device.SerialNumber == serialNumber)
                    return device.Description;
            throw new ArgumentException("No USB device with serial number " + serialNumber);
        }

        public override string ToString()
        {
            return "USB " + _serialNumber;
        }
    }
}
