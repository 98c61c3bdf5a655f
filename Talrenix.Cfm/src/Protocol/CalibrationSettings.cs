/*
 * Holds a calibration record as a 17-character hex text stored by the base Settings class. Slope
 * and Intercept each take 8 digits, and a one-digit status comes first. Default builds one shared
 * instance the first time it is read, from a blank record filled in by SetDefault. Clone copies
 * the text and the response into a new object.
 */
using System;
using System.IO;
using Talrenix.Communications;
namespace Talrenix.Cfm.Protocol
{
    public class CalibrationSettings : Settings, ICalibrationSettings
    {
        /// <summary>
        /// Cache behind Default; it is filled on the first read and the same object is returned
        /// after that.
        /// </summary>
        private static ICalibrationSettings _default;
        /// <summary>
        /// HardwareVersion 2.7 and above (broadcast command)
        /// </summary>
        private static int dataLen = 17;

        // ----------------------------------------------
        // implemented properties from ICalibrateSettings
        public ushort Channel { get { return 1; } }

        // ----------------------------------------------

        public byte StatusRW
        {
            // Only one hex digit is read, so StatusRW comes back in the range 0-15.
            get { return (byte)byte.Parse(data.ToString(0, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 0, 1); }

        }
        public Int32 Slope
        {
            // With HexNumber the 8 digits are read as a 32-bit pattern, so "FFFFFFFF" reads back
            // as -1. A negative value therefore round-trips, because the setter's "X" output is 8
            // digits long.
            get { return (Int32)Int32.Parse(data.ToString(1, 8), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 1, 8); }

        }
        public Int32 Intercept
        {
            get { return (Int32)Int32.Parse(data.ToString(9, 8), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 9, 8); }

        }

        /// <summary>
        /// returns a deep copy of the CalibrateSettings as a new CalibrateSettings object
        /// </summary>
        /// <returns>CalibrateSettings</returns>
        public ICalibrationSettings Clone()
        {
            // Keeps the current Response; a copy made through the data-only constructor would get
            // null instead.
            return new CalibrationSettings(Response, data.ToString());
        }

        /// <summary>
        /// If a write throws, the exception goes to error and false is returned, and any lines
        /// already written stay in the writer. StatusRW is not written out.
        /// </summary>
        public bool WriteFriendlyFormat(StreamWriter writer, out Exception error)
        {
            // b is set to true only after every line has been written.
            bool b = false;
            error = null;
            try
            {
                writer.WriteLine();
                writer.WriteLine("CALIBRATION SETTINGS ----------, -------------------");
                writer.WriteLine();
                writer.WriteLine("{0}, {1}", "Slope", Slope);
                writer.WriteLine("{0}, {1}", "Intercept", Intercept);
                b = true;
            }
            catch (Exception ex)
            {
                error = ex;
            }
            return b;
        }

        /// <summary>
        /// StatusRW is not assigned here, so it keeps whatever the base constructor put in the
        /// blank record.
        /// </summary>
        public override void SetDefault()
        {
            Slope = 1;
            Intercept = 1;
            ResetModified();
        }
        internal CalibrationSettings() : base(dataLen, null, SettingsType.Calibrate) { }
        internal CalibrationSettings(string data)
            : this(null, data)
        {
        }

        public CalibrationSettings(IResponse response, string data)
            : base(data, response, SettingsType.Calibrate)
        {
        }

        public static ICalibrationSettings Default
        {
            get
            {
                if (_default == null)
                {
                    CalibrationSettings settings = new CalibrationSettings(); //17 byte detault array
                    settings.SetDefault();
                    _default = settings;
                }
                return _default;
            }
        }
    }
}
