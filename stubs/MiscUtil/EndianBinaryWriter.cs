// Stand-in for MiscUtil's EndianBinaryWriter (MiscUtil is served by no package registry).
// Only what src/ calls: integers in the converter's byte order, raw bytes, and strings as a
// 7-bit-encoded byte length followed by UTF-8 bytes, as EndianBinaryReader.ReadString reads them.
using System.IO;
using System.Text;
using MiscUtil.Conversion;

namespace MiscUtil.IO
{
    public class EndianBinaryWriter
    {
        private readonly BigEndianBitConverter converter;
        private readonly Stream stream;

        public EndianBinaryWriter(BigEndianBitConverter bitConverter, Stream stream)
        {
            converter = bitConverter;
            this.stream = stream;
        }

        public void Write(short value)
        {
            Write(converter.GetBytes(value, 2));
        }

        public void Write(int value)
        {
            Write(converter.GetBytes(value, 4));
        }

        public void Write(long value)
        {
            Write(converter.GetBytes(value, 8));
        }

        public void Write(byte[] bytes)
        {
            Write(bytes, 0, bytes.Length);
        }

        public void Write(byte[] bytes, int index, int count)
        {
            stream.Write(bytes, index, count);
        }

        public void Write(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            uint length = (uint)bytes.Length;
            while (length >= 0x80)
            {
                stream.WriteByte((byte)(length | 0x80));
                length >>= 7;
            }
            stream.WriteByte((byte)length);
            Write(bytes);
        }
    }
}
