/*
 * Reads a channel-name reply: the first payload character is the channel as one hex digit and the
 * rest is the name, both taken on each property read.
 */
namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for ChannelNameResponse.
    /// </summary>
    public class ChannelNameResponse : TextResponse
    {
        public ChannelNameResponse(string data)
            : base(data)
        {
        }

        public byte Channel
        {
            get { return byte.Parse(this.data.Substring(0, 1), System.Globalization.NumberStyles.HexNumber); }
        }

        public string Name
        {
            get { return this.data.Substring(1); }
        }
    }
}
