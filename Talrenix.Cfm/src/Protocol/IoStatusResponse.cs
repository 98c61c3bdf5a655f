/*
 * Reads an I/O status payload by fixed positions, parsing on each property read: four hex digits
 * each for inputs, outputs and keypad state, a '1'/'0' key-switch flag at character 12, two digits
 * for sensors, two each for the input and output maxima, and one for the sensor maximum.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for IoStatusResponse.
    /// </summary>
    public class IoStatusResponse : TextResponse
    {
        public IoStatusResponse(string data)
            : base(data)
        {
        }

        public int InputStatus
        {
            get { return Int32.Parse(this.data.Substring(0, 4), System.Globalization.NumberStyles.HexNumber); }
        }

        public int OutputStatus
        {
            get { return Int32.Parse(this.data.Substring(4, 4), System.Globalization.NumberStyles.HexNumber); }
        }

        public KeypadStatus KeypadStatus
        {
            // Only the low byte survives the cast: "01FF" reads as 0x1FF and becomes 0xFF before
            // the enum conversion.
            get { return (KeypadStatus)(byte)UInt32.Parse(this.data.Substring(8, 4), System.Globalization.NumberStyles.HexNumber); }
        }

        public bool KeySwitchPressed
        {
            get { return this.data[12] == '1'; }
        }

        public int SensorStatus
        {
            get { return Int32.Parse(this.data.Substring(13, 2), System.Globalization.NumberStyles.HexNumber); }
        }

        public UInt16 MaximumInput
        {
            get { return UInt16.Parse(this.data.Substring(15, 2), System.Globalization.NumberStyles.HexNumber); }
        }

        public UInt16 MaximumOutput
        {
            get { return UInt16.Parse(this.data.Substring(17, 2), System.Globalization.NumberStyles.HexNumber); }
        }

        public Byte MaximumSensor
        {
            get { return Byte.Parse(this.data.Substring(19, 1), System.Globalization.NumberStyles.HexNumber); }
        }
    }
}
