// Stand-in for MiscUtil's EndianBinaryReader (MiscUtil is served by no package registry).
// Only what src/ calls: integers in the converter's byte order, strings as a 7-bit-encoded
// byte length followed by UTF-8 bytes, as EndianBinaryWriter.Write(string) writes them.
using System;
using System.IO;
using System.Text;
using MiscUtil.Conversion;

namespace MiscUtil.IO
{
    public class EndianBinaryReader : IDisposable
    {
        private readonly BigEndianBitConverter converter;
        private readonly Stream stream;

        public EndianBinaryReader(BigEndianBitConverter bitConverter, Stream stream)
        {
            converter = bitConverter;
            this.stream = stream;
        }

        public byte[] ReadBytes(int count)
        {
            var bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(bytes, read, count - read);
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
            return bytes;
        }

        public short ReadInt16()
        {
            return (short)converter.ToInt64(ReadBytes(2), 2);
        }

        public int ReadInt32()
        {
            return (int)converter.ToInt64(ReadBytes(4), 4);
        }

        public string ReadString()
        {
            int length = 0, shift = 0;
            byte b;
            do
            {
                b = ReadBytes(1)[0];
                length |= (b & 0x7F) << shift;
                shift += 7;
            } while ((b & 0x80) != 0);
            return Encoding.UTF8.GetString(ReadBytes(length));
        }

        public void Close()
        {
            stream.Close();
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
