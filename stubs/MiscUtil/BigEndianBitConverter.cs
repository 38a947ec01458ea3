// Stand-in for MiscUtil's BigEndianBitConverter (MiscUtil is served by no package registry).
// Only what src/ calls: it tells the endian readers and writers to put the most significant byte first.

namespace MiscUtil.Conversion
{
    public class BigEndianBitConverter
    {
        public byte[] GetBytes(long value, int size)
        {
            var bytes = new byte[size];
            for (int i = size - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }
            return bytes;
        }

        public long ToInt64(byte[] bytes, int size)
        {
            long value = 0;
            for (int i = 0; i < size; i++)
                value = (value << 8) | bytes[i];
            return value;
        }
    }
}
