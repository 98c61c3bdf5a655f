/*
 * Wraps a binary device frame as a 6-byte header plus the remaining payload, and reads header
 * fields from fixed offsets. The constructor splits the frame and exchanges header bytes 3 and 4.
 * Command swaps them back when read, but ToBytes and ToString emit the header as stored, so their
 * output carries the command's two characters reversed. Multi-byte fields are read with
 * BitConverter and then byte-reversed by the SwapEndian helpers, which yields big-endian values on
 * a little-endian host.
 */
using System;
using System.Text;
using Talrenix.Communications;


namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for BinaryResponse.
    /// </summary>
    public abstract class BinaryResponse : IResponse
    {
        /// <summary>
        /// Everything after the 6-byte header; its last byte is read as the checksum.
        /// </summary>
        protected byte[] data = null;
        private byte[] _prefix = null;
        private string _comment;
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        protected BinaryResponse(byte[] data)
        {
            if (data != null)
            {
                // A frame shorter than 6 bytes makes this length negative and the allocation
                // throws; a null frame leaves both arrays null, and every later accessor then
                // throws.
                this.data = new byte[data.Length - 6];
                _prefix = new byte[6];

                Buffer.BlockCopy(data, 0, _prefix, 0, 6);
                Buffer.BlockCopy(data, 6, this.data, 0, this.data.Length);
                // Fix endian issues...
                _prefix[3] ^= _prefix[4];
                _prefix[4] ^= _prefix[3];
                _prefix[3] ^= _prefix[4];
            }
        }

        public override string ToString()
        {
            byte[] data = this.ToBytes();
            return CommOps.GetString(data, 0, data.Length);
        }

        public byte[] ToBytes()
        {
            // Rebuilds the frame from the stored header and payload; the header keeps bytes 3 and
            // 4 in their exchanged order.
            byte[] retVal = new byte[this.data.Length + _prefix.Length];
            Buffer.BlockCopy(_prefix, 0, retVal, 0, _prefix.Length);
            Buffer.BlockCopy(this.data, 0, retVal, _prefix.Length, this.data.Length);

            return retVal;
        }

        public char STX
        {
            get { return (char)_prefix[0]; }
        }

        public ushort Length
        {
            // Bytes 1 and 2 as a big-endian count: 0x01, 0x2C gives 300 on a little-endian host.
            get { return ParseUInt16(_prefix, 1); }
        }

        public string Command
        {
            // Undoes the constructor's exchange, so the two characters come out in frame order.
            get { return ((char)_prefix[4]) + ((char)_prefix[3]).ToString(); }
        }

        public byte DeviceId //Destination
        {
            get { return _prefix[5]; }
        }

        public char Checksum
        {
            get { return (char)data[data.Length - 1]; }
        }

        public string MessageData
        {
            get { return CommOps.GetString(data); }
        }

        #region Data Parsing and Conversions

        public static ushort ParseUInt16(byte[] data, int startIndex)
        {
            return SwapEndian(BitConverter.ToUInt16(data, startIndex));
        }

        public static short ParseInt16(byte[] data, int startIndex)
        {
            return SwapEndian(BitConverter.ToInt16(data, startIndex));
        }

        public static uint ParseUInt32(byte[] data, int startIndex)
        {
            return SwapEndian(BitConverter.ToUInt32(data, startIndex));
        }

        public static ulong ParseUInt64(byte[] data, int startIndex)
        {
            return SwapEndian(BitConverter.ToUInt64(data, startIndex));
        }

        //swapendian functions
        public static ushort SwapEndian(ushort value)
        {
            uint wvalue = (uint)value;
            ushort retval = (ushort)(((wvalue & 0xff00) >> 8) | ((wvalue & 0xff) << 8));
            return retval;
        }

        public static short SwapEndian(short value)
        {
            uint svalue = (uint)value;
            short retval = (short)(((svalue & 0xff00) >> 8) | ((svalue & 0xff) << 8));
            return retval;
        }

        public static uint SwapEndian(uint value)
        {
            // Moves each byte to the mirrored position: 0x11223344 becomes 0x44332211.
            uint retval = ((value & 0xff000000) >> 24) | ((value & 0x00ff0000) >> 16) << 8 |
                            ((value & 0x0000ff00) >> 8) << 16 | (value & 0x000000ff) << 24;
            return retval;
        }

        public static ulong SwapEndian(ulong value)
        {
            return (((value & 0x00000000000000ff) << 56) |
                            ((value & 0x000000000000ff00) << 40) |
                            ((value & 0x0000000000ff0000) << 24) |
                            ((value & 0x00000000ff000000) << 8) |
                            ((value & 0x000000ff00000000) >> 8) |
                            ((value & 0x0000ff0000000000) >> 24) |
                            ((value & 0x00ff000000000000) >> 40) |
                            ((value & 0xff00000000000000) >> 56));
        }
        #endregion // Data Parsing and Conversions
    }
}
