/*
 * Socket and stream helpers. SetKeepAlive turns on TCP keep-alive with custom timing, and
 * ReadString decodes the length-prefixed strings written by NetPacket.Push.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.IO;
using UnityEngine;

public class NetUtility
{
    public static void SetKeepAlive(Socket socket, ulong time, ulong interval)
    {
        try
        {
            // Three 32-bit fields in order: an on/off flag, the idle time and the probe interval
            // in milliseconds. The flag is 0 if either time is 0, and only the low 32 bits of each
            // value are kept.
            ulong[] values = new ulong[] { ((time == 0) || (interval == 0)) ? (ulong)(0) : (ulong)(1), time, interval };

            byte[] data = new byte[12];
            for (int index = 0; index < values.Length; index++)
            {
                // Each field is little-endian, so 8000 (0x1F40) becomes bytes 40 1F 00 00 at
                // offsets 4 to 7.
                data[((index + 1) * 4 - 1)] = (byte)((values[index] >> 24) & 0xFF);
                data[((index + 1) * 4 - 2)] = (byte)((values[index] >> 16) & 0xFF);
                data[((index + 1) * 4 - 3)] = (byte)((values[index] >> 8) & 0xFF);
                data[((index + 1) * 4 - 4)] = (byte)((values[index] >> 0) & 0xFF);
            }
            var optionInValue = BitConverter.GetBytes(0);

            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            socket.IOControl(IOControlCode.KeepAliveValues, data, optionInValue);
        }
        catch (System.Exception exception)
        {
            // Socket errors are only logged and other exceptions are dropped, so no failure
            // reaches the caller.
            if (exception is SocketException)
            {
                SocketException socketException = exception as SocketException;
                Debug.Log(string.Format("ErrorCode: {0}, NativeErrorCode: {1}, SocketErrorCode: {2}.", socketException.ErrorCode, socketException.NativeErrorCode,socketException.SocketErrorCode));
            }
        }
    }

    public static string ReadString(BinaryReader br)
    {
        ushort len = br.ReadUInt16();
        return Encoding.Unicode.GetString(br.ReadBytes(len));
    }

    public static string ReadString(BinaryReader br, Encoding encoding)
    {
        ushort len = br.ReadUInt16();
        return encoding.GetString(br.ReadBytes(len));
    }
}
