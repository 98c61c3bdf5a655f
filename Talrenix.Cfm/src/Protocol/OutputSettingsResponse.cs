/*
 * Holds an output-settings reply; the constructor passes the payload, without framing, to
 * OutputSettingsNT for parsing.
 */
namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for OutputSettingsResponse.
    /// </summary>
    public class OutputSettingsResponse : TextResponse
    {
        OutputSettingsNT _os;
        public OutputSettingsResponse(string data)
            : base(data)
        {
            _os = new OutputSettingsNT(this.data);
        }
        
        public OutputSettingsNT Settings
        {
            get { return _os; }
        }
    }
}
