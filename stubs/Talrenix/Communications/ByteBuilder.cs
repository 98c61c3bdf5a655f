// Stand-in for the maker's Talrenix.Communications library: the growable receive buffer of a
// connection.
using System.Collections.Generic;

namespace Talrenix.Communications
{
    public class ByteBuilder
    {
        private readonly List<byte> _bytes = new List<byte>();

        public int Length
        {
            get { return _bytes.Count; }
        }

        public byte this[int index]
        {
            get { return _bytes[index]; }
        }

        public void Append(byte[] bytes, int offset, int count)
        {
            for (int i = 0; i < count; ++i)
                _bytes.Add(bytes[offset + i]);
        }

        public byte[] ToBytes(int index, int length)
        {
            return _bytes.GetRange(index, length).ToArray();
        }

        public void Remove(int index, int length)
        {
            _bytes.RemoveRange(index, length);
        }
    }
}
