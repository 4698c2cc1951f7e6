/*
 * Builds outgoing messages in one static 64 KB buffer through a single shared NetPacket, so only
 * one packet is composed at a time. Create rewinds the writer and writes the header. The Push
 * overloads append little-endian values, Finish fills in the length, and Release frees the packet.
 * mReferenced tracks this order, and misuse is only logged.
 */
using System.IO;
using System.Text;
using UnityEngine;

public class NetPacket
{
    public const int NetPacketHeaderSize = 2;
    private static NetPacket mSharedPacket = new NetPacket();
    /// <summary>
    /// Set by Create and cleared by Release. Push and Seek refuse to write while it is false.
    /// </summary>
    private static bool mReferenced = false;
    private static byte[] mSharedBuffer = new byte[65536];
    private bool mUdp = false;
    /// <summary>
    /// 4 for UDP packets, whose first four bytes come before the length field; otherwise 0.
    /// </summary>
    private int mHeaderOffset = 0;
    private static MemoryStream mSharedStream;
    private static BinaryWriter mSharedWriter;

    public bool udp
    {
        get { return mUdp; }
    }

    public byte[] buffer
    {
        get { return NetPacket.mSharedBuffer; }
    }

    public int offset
    {
        get { return mHeaderOffset; }
    }

    public static NetPacket Create(UserMessage msg, bool udp = false)
    {
        // Only logs the problem. The shared packet is still reset, which discards whatever the
        // current holder had written.
        if(mReferenced) {
            Debug.LogError("cannot create netpacket while another packet is in use");
        }

        mReferenced = true;

        if (NetPacket.mSharedStream == null)
        {
            NetPacket.mSharedStream = new MemoryStream(NetPacket.mSharedBuffer);
            NetPacket.mSharedWriter = new BinaryWriter(mSharedStream);
        }

        mSharedWriter.Seek(0, SeekOrigin.Begin);
        mSharedPacket.mUdp = udp;

        // UDP puts a four-byte zero int before the length field.
        if (udp)
        {
            mSharedWriter.Write(0);
            mSharedPacket.mHeaderOffset = 4;
        }
        else
        {
            mSharedPacket.mHeaderOffset = 0;
        }

        // skip length, will be written by Finish()
        mSharedWriter.Write((ushort)0);

        // write msg
        mSharedWriter.Write((ushort)msg);

        return mSharedPacket;
    }

    public void Seek(int offset)
    {
        if (!mReferenced) {
            Debug.LogError("cannot seek when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Seek(offset, SeekOrigin.Begin);
    }

    public void Push(bool v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(ushort v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(byte v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(short v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(uint v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(int v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(ulong v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(long v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }

    public void Push(float v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        NetPacket.mSharedWriter.Write(v);
    }
    public void Push(string v)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        // Writes a ushort byte count followed by UTF-16 bytes. NetUtility.ReadString reads this
        // format.
        byte[] rawString = Encoding.Unicode.GetBytes(v);
        NetPacket.mSharedWriter.Write((ushort)rawString.Length);
        NetPacket.mSharedWriter.Write(rawString, 0, rawString.Length);
    }

    public void Push(string v, Encoding encoding)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        byte[] rawString = encoding.GetBytes(v);
        NetPacket.mSharedWriter.Write((ushort)rawString.Length);
        NetPacket.mSharedWriter.Write(rawString, 0, rawString.Length);
    }

    public void Push(byte[] bytes)
    {
        if (!mReferenced) {
            Debug.LogError("cannot push when no packet is referenced");
            return;
        }

        // Writes raw bytes with no length prefix, so the reader must already know the count.
        NetPacket.mSharedWriter.Write(bytes);
    }

    public long Finish()
    {
        // The writer position is the total number of bytes written. Example: a TCP packet with one
        // int has 2 + 2 + 4 = 8 bytes, and 8 is both stored and returned. As UDP the same packet
        // returns 12 but stores 8, because the length leaves out the four-byte prefix and includes
        // its own field.
        long actual = NetPacket.mSharedWriter.Seek(0, SeekOrigin.Current);
        NetPacket.mSharedWriter.Seek(mHeaderOffset, SeekOrigin.Begin);
        // Leaves the writer just past the length field, so Finish has to be the last write.
        NetPacket.mSharedWriter.Write((ushort)(actual - mHeaderOffset));

        return actual;
    }

    public void Release()
    {
        // Nothing else is reset here. The buffer keeps its contents until the next Create rewinds
        // the writer.
        if (mReferenced)
        {
            mReferenced = false;
        }
    }

    /// <summary>
    /// Private because the only instance is mSharedPacket.
    /// </summary>
    private NetPacket() {}
}
