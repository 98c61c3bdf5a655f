namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for EmptyResponse.
    /// </summary>
    public class EmptyResponse : TextResponse
    {
        /// <summary>
        /// Used for replies that only confirm a command.
        /// </summary>
        public EmptyResponse(string data) : base(data)
        {
        }
    }
}
