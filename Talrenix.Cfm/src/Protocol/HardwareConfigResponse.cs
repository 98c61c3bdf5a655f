/*
 * Pairs a text response with hardware settings, given directly or parsed from the response data.
 */
namespace Talrenix.Cfm.Protocol
{
    public class HardwareConfigResponse:TextResponse
    {
        private HardwareSettings _settings;

        /// <summary>
        /// Uses the parameterless base constructor, so no text is parsed here.
        /// </summary>
        public HardwareConfigResponse(HardwareSettings hs)
        {
            _settings = hs;
        }

        public HardwareConfigResponse(string data)
            : base(data)
        {
            _settings = new HardwareSettings(this, this.data);
        }

        public HardwareSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
    }
}
