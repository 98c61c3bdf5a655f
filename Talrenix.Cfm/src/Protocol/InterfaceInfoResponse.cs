/*
 * Decodes a text reply whose payload starts with two hex counts, and writes them to a stream as
 * comma-separated lines. Each property parses on every read, so a short or non-hex payload throws
 * there; WriteFriendlyFormat catches that and reports it through its out parameter.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for InterfaceInfoResponse.
    /// </summary>
    public class InterfaceInfoResponse : TextResponse
    {
        public InterfaceInfoResponse(string data)
            : base(data)
        {
        }

        public int OutputCount
        {
            // Two hex digits each: output count, then input count.
            get { return int.Parse(this.data.Substring(0, 2), System.Globalization.NumberStyles.HexNumber); }
        }

        public int InputCount
        {
            // For a payload "0A10", characters 2–3 give InputCount 16, while OutputCount reads 10.
            get { return int.Parse(this.data.Substring(2, 2), System.Globalization.NumberStyles.HexNumber); }
        }

        /// <summary>
        /// Returns true only when every line was written; on failure, any lines written so far stay
        /// in the stream.
        /// </summary>
        public bool WriteFriendlyFormat(System.IO.StreamWriter writer, out Exception error)
        {
            bool ret = false;
            error = null;
            try
            {
                writer.WriteLine();
                writer.WriteLine("INTERFACE SETTINGS ----------, -------------------");
                writer.WriteLine();
                writer.WriteLine(string.Format("{0}, {1}", "OutputCount", OutputCount));
                writer.WriteLine(string.Format("{0}, {1}", "InputCount", InputCount));
                ret = true;
            }
            catch (Exception e)
            {
                error = e;
            }
            return ret;
        }


    }
}
