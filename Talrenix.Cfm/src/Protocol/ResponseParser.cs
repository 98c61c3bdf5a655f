/*
 * Turns raw frames into typed response objects. AutoParse reads the two-character command from a
 * position chosen by the frame's first byte, then hands the frame, as bytes for curves and as a
 * string otherwise, to the matching factory method; each factory just constructs its response
 * type. Unknown start bytes or commands, and any exception raised while parsing, yield null. Curve
 * picks between the binary and text curve formats by the same first byte.
 */
using System;
using System.Text;
using Talrenix.Communications;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for ResponseParser.
    /// </summary>
    public static class ResponseParser
    {
        /// <summary>
        /// Auto-detect which CFM protocol is being used, and parse it into a descendant from TextResponse or BinaryResponse class
        /// </summary>
        public static IResponse AutoParse(byte[] data)
        {
            // Any exception here, such as an index past the end of a short frame or a hex parse
            // failure in a constructor, is swallowed and the method returns null. Properties
            // parsed on demand are not checked, so a malformed payload can still pass and throw
            // later on read.
            try
            {
                // figure out what response style it is
                string id = string.Empty;
                // A first byte other than 0x01, 0x02 or 0x03 leaves id empty, which matches no
                // case below and ends in null.
                switch (data[0])
                {
                    case 0x01: // CFM1 style
                        // Frames from the device carry the command in order at offsets 3 and 4;
                        // frames stored by BinaryResponse.ToBytes carry it swapped ("RC", "LC").
                        id = string.Empty + (char)data[3] + (char)data[4];
                        break;
                    case 0x02: // CFM2 style
                        // Matches TextResponse's layout for non-0x03 frames: the command directly
                        // after the start byte.
                        id = string.Empty + (char)data[1] + (char)data[2];
                        break;
                    case 0x03: // CFM3 style
                        // Skips the start byte and the six-character id that TextResponse reads
                        // for 0x03 frames.
                        id = string.Empty + (char)data[7] + (char)data[8];
                        break;
                }

                // Only curve ids keep the byte array; every other id is converted to a string with
                // CommOps.GetString before its parser runs.
                switch (id)
                {
                    // curve replies
                    case "CR": // Real-time recombined packets (pm5, pm8, cfm-8)
                    case "RC": // CR as stored swapped
                    case "CL": // Learn Cycle Curves
                    case "LC": // CL as stored swapped
                    case "VR": // Real-time recombined packets
                    case "VL": // Learn Cycle Curves
                        return Curve(data);

                    case "ID": // Id
                        // The first byte only chose where id was read; the text parsers receive
                        // the whole frame, start byte included.
                        return ResponseParser.Id(CommOps.GetString(data));

                    case "EC": // Error Code
                        return ResponseParser.ErrorCode(CommOps.GetString(data));

                    case "SM": // Set Mode
                        return ResponseParser.Mode(CommOps.GetString(data));

                    case "SI":
                        return ResponseParser.IoStatus(CommOps.GetString(data));

                    case "SN":
                        return new DeviceInfoResponse(CommOps.GetString(data));

                    case "WS":
                        return new EmptyResponse(CommOps.GetString(data));

                    case "CS":
                    // Both ids go to one parser; ChannelSettingsResponse then picks the settings
                    // class from the command it finds.
                    case "SC":
                        return ResponseParser.ChannelSettings(CommOps.GetString(data));

                    case "DS":
                    case "SD":
                        return ResponseParser.DeviceSettings(CommOps.GetString(data));

                    case "SH":
                        return ResponseParser.HardwareConfig(CommOps.GetString(data));

                    case "RP": // Realtime Point
                        return RealtimePoint(CommOps.GetString(data));

                    case "RD": // Realtime Data Packet
                        return RealtimePacket(CommOps.GetString(data));

                    case "RS": // Realtime Status
                        return RealtimeInfo(CommOps.GetString(data));

                    case "PN": // Profile Name
                        return ProfileName(CommOps.GetString(data));

                    case "PI": // Profile Info
                        return ProfileInfo(CommOps.GetString(data));

                    case "CP":
                    case "PC":
                        return ProfileChannelConfig(CommOps.GetString(data));

                    case "PR":
                        return ProfileHardwareConfig(CommOps.GetString(data));

                    case "PD":
                        return ProfileDeviceConfig(CommOps.GetString(data));

                    case "VM":
                        return ResponseParser.ValidationMode(CommOps.GetString(data));

                    case "HI":
                        return ResponseParser.InputSettings(CommOps.GetString(data));

                    case "HR":
                        return ResponseParser.OutputSettings(CommOps.GetString(data));

                    case "HS":
                        return ResponseParser.InterfaceInfo(CommOps.GetString(data));

                    case "P5":
                        return ResponseParser.CalibrationSettings(CommOps.GetString(data));
                }
            }
            catch (Exception)
            {
            }

            // Reached for unknown ids and for caught exceptions alike, so a caller cannot tell the
            // two apart from the result.
            return null;
        }

        /// <summary>
        /// A 0x01 start byte means the binary curve format; any other start byte is read as text.
        /// </summary>
        public static ICurveResponse Curve(byte[] data)
        {
            if (data[0] == 0x01)
                return new BinaryCurveResponse(data);
            else
                return new TextCurveResponse(CommOps.GetString(data));
        }

        /// <summary>
        /// Tests the first character's low byte the same way and converts back to bytes for the
        /// binary format.
        /// </summary>
        public static ICurveResponse Curve(string data)
        {
            if ((byte)data[0] == 0x01)
                return new BinaryCurveResponse(CommOps.GetBytes(data));
            else
                return new TextCurveResponse(data);
        }

        /// <summary>
        /// Always the text format, whatever the first character.
        /// </summary>
        public static ICurveResponse CurveQpmLearn(string data)
        {
            return new TextCurveResponse(data);
        }

        /// <summary>
        /// Id fields are parsed on each property read, so this call succeeds for any frame the
        /// TextResponse constructor accepts.
        /// </summary>
        public static IdResponse Id(string data)
        {
            return new IdResponse(data);
        }

        public static GeneralResponse General(string data)
        {
            return new GeneralResponse(data);
        }

        public static ChannelSettingsResponse ChannelSettings(string data)
        {
            return new ChannelSettingsResponse(data);
        }

        public static DeviceSettingsResponse DeviceSettings(string data)
        {
            return new DeviceSettingsResponse(data);
        }

        /// <summary>
        /// ModeResponse reads channel and mode as one hex digit each.
        /// </summary>
        public static ModeResponse Mode(string data)
        {
            return new ModeResponse(data);
        }

        public static ChannelNameResponse ChannelName(string data)
        {
            return new ChannelNameResponse(data);
        }

        public static HardwareConfigResponse HardwareConfig(string data)
        {
            return new HardwareConfigResponse(data);
        }

        /// <summary>
        /// IoStatusResponse parses its fields on read; nothing is validated here.
        /// </summary>
        public static IoStatusResponse IoStatus(string data)
        {
            return new IoStatusResponse(data);
        }

        public static ErrorCodeResponse ErrorCode(string data)
        {
            return new ErrorCodeResponse(data);
        }

        public static RealtimeInfoResponse RealtimeInfo(string data)
        {
            return new RealtimeInfoResponse(data);
        }

        /// <summary>
        /// Parses all samples in the constructor, so inside AutoParse a malformed packet ends in
        /// null rather than a later exception.
        /// </summary>
        public static RealtimePacketResponse RealtimePacket(string data)
        {
            return new RealtimePacketResponse(data);
        }

        public static RealtimePointResponse RealtimePoint(string data)
        {
            return new RealtimePointResponse(data);
        }

        public static ProfileInfoResponse ProfileInfo(string data)
        {
            return new ProfileInfoResponse(data);
        }

        public static ProfileNameResponse ProfileName(string data)
        {
            return new ProfileNameResponse(data);
        }

        public static ProfileChannelConfigResponse ProfileChannelConfig(string data)
        {
            return new ProfileChannelConfigResponse(data);
        }

        public static ProfileHardwareConfigResponse ProfileHardwareConfig(string data)
        {
            return new ProfileHardwareConfigResponse(data);
        }

        public static ProfileDeviceConfigResponse ProfileDeviceConfig(string data)
        {
            return new ProfileDeviceConfigResponse(data);
        }

        public static ProfileCompleteConfigResponse ProfileCompleteConfig(string data)
        {
            return new ProfileCompleteConfigResponse(data);
        }

        public static ValidationModeResponse ValidationMode(string data)
        {
            return new ValidationModeResponse(data);
        }

        public static InterfaceInfoResponse InterfaceInfo(string data)
        {
            return new InterfaceInfoResponse(data);
        }

        public static OutputSettingsResponse OutputSettings(string data)
        {
            return new OutputSettingsResponse(data);
        }

        public static InputSettingsResponse InputSettings(string data)
        {
            return new InputSettingsResponse(data);
        }

        public static CalibrationSettingsResponse CalibrationSettings(string data)
        {
            return new CalibrationSettingsResponse(data);
        }
    }

}
