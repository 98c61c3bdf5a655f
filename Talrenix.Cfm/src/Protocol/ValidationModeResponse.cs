/*
 * Reads a validation-mode reply: one hex digit of channel and one of mode, each parsed on property
 * read, so both run from 0 to 15.
 */
using Talrenix.Utilities;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for ValidationModeResponse.
    /// </summary>
    public class ValidationModeResponse : TextResponse, IValidationModeResponse
    {
        public ValidationModeResponse(string data)
            : base(data)
        {
        }

        public int Channel
        {
            get { return int.Parse(this.data.Substring(0, 1), System.Globalization.NumberStyles.HexNumber); }
        }

        public ValidationMode ValidationMode
        {
            get { return (ValidationMode)int.Parse(this.data.Substring(1, 1), System.Globalization.NumberStyles.HexNumber); }
        }
    }
}
