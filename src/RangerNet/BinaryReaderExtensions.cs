/*
 * Reads the strings of the server's messages. ReadUnicodeString and ReadASCIIString read what
 * NetPacket.Push(string, Encoding) writes: a u16 byte count, then the bytes (UTF-16LE or ASCII).
 * ReadUnicodeLengthString reads a fixed field of length UTF-16LE code units (2 * length bytes),
 * padded with NULs, and returns the text before the first NUL.
 */
using System.IO;
using System.Text;

namespace RangerNet
{
    public static class BinaryReaderExtensions
    {
        public static string ReadUnicodeString(this BinaryReader br)
        {
            return NetUtility.ReadString(br, Encoding.Unicode);
        }

        public static string ReadASCIIString(this BinaryReader br)
        {
            return NetUtility.ReadString(br, Encoding.ASCII);
        }

        public static string ReadUnicodeLengthString(this BinaryReader br, int length)
        {
            return GameUtility.TrimString(Encoding.Unicode.GetString(br.ReadBytes(length * 2)));
        }
    }
}
