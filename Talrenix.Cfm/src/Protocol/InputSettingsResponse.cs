/*
 * Holds an input-settings reply; the constructor passes the payload, without framing, to
 * InputSettingsNT for parsing.
 */
namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for InputSettingsResponse.
    /// </summary>
    public class InputSettingsResponse : TextResponse
    {
        InputSettingsNT _ins;
        public InputSettingsResponse(string data)
            : base(data)
        {
            _ins = new InputSettingsNT(this.data);
        }

        public InputSettingsNT Settings
        {
            get { return _ins; }
        }
    }
}
