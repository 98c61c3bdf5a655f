/*
 * Splits the text payload into 4-digit hex groups, each parsed into a uint in the constructor; a
 * trailing group of fewer than four characters is dropped by the integer division. Example:
 * "00FF1234" gives {255, 4660}.
 */
using Talrenix.Communications;


namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for BasicConfigTableResponse.
    /// </summary>
    public class BasicConfigTableResponse : TextResponse
    {
        private uint[] _values;
        public BasicConfigTableResponse(string data)
            : base(data)
        {
            _values = new uint[this.data.Length / 4];
            for (int i = 0; i < _values.Length; i++)
                _values[i] = uint.Parse(this.data.Substring(i * 4, 4), System.Globalization.NumberStyles.HexNumber);
        }

        public uint[] GetValues()
        {
            return _values;
        }
    }
}
