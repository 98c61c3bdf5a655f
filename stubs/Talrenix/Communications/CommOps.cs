// Stand-in for the maker's Talrenix.Communications library: byte/text conversion of the wire
// protocol and a flag test.
using System;
using System.Text;

namespace Talrenix.Communications
{
    public static class CommOps
    {
        private static Encoding _encoding = Encoding.GetEncoding(28591);

        /// <summary>A one-byte-per-character encoding, so binary frames pass through text unchanged.</summary>
        public static Encoding Encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        public static string GetString(byte[] bytes)
        {
            return _encoding.GetString(bytes);
        }

        public static string GetString(byte[] bytes, int index, int count)
        {
            return _encoding.GetString(bytes, index, count);
        }

        public static byte[] GetBytes(string text)
        {
            return _encoding.GetBytes(text);
        }

        /// <summary>True when every bit of flag is set in value.</summary>
        public static bool Contains<T>(T flag, T value) where T : struct
        {
            long f = Convert.ToInt64(flag);
            return (Convert.ToInt64(value) & f) == f;
        }
    }
}
