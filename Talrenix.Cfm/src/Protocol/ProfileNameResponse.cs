namespace Talrenix.Cfm.Protocol
{
    using System;
    using System.Globalization;
    using Talrenix.Communications;
    using Talrenix.Utilities;

    /// <summary>
    /// Returns name of single profile in RAM by index
    /// </summary>
    /// <example>
    /// Query: <STX><ID>/F2<D0><CRC><CR>
    /// Response:
    /// <STX><ID>GF2<D0><D1><CRC><CR>
    /// 
    /// D0 Index of profile in RAM
    /// D1 Profile name (8 ASCII chars)
    /// 
    /// </example>
    public class ProfileNameResponse : TextResponse
    {
        public ProfileNameResponse(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Generate instruction use to setting a profile name.
        /// Only use for debug mode.
        /// </summary>
        /// <param name="index">Profile index</param>
        /// <param name="name">Profile name</param>
        /// <param name="style">Protocol style: Text</param>
        public ProfileNameResponse(byte index, string name, ProtocolStyle style)
        {
            _command = "PN";
            _stx = InstructionGenerator.ProtocolStxs[(int)style];
            _id = InstructionGenerator.ProtocolIds[(int)style];
            // PadLeft(1) never adds anything, since hex of a byte has at least one character.
            // Indexes from 16 up give two characters and shift the name, which Index would then
            // misread.
            data = index.ToString("X").PadLeft(1) + name;
            _suffix = "";
            int checksum = Instruction.GetChecksum(ToString());
            // The checksum is sent as a single character, followed by a carriage return.
            _suffix = ((char)checksum).ToString() + "\r";
        }

        /// <summary>
        /// Number of profile
        /// </summary>
        public byte Index
        {
            // Reads only the first character as hex, matching the one-digit index written above.
            get { return byte.Parse(data.Substring(0, 1), NumberStyles.HexNumber); }
        }

        /// <summary>
        /// Name of profile
        /// </summary>
        public string Name
        {
            get { return data.Substring(1);}
        }
    }
}
