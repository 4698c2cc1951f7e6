/*
 * Rebuilds length-prefixed frames from received chunks, using a fixed 64 KB array as a ring. Push
 * copies chunks in at mEndLoc. Extract reads a little-endian ushort size at mBeginLoc; this size
 * counts its own two bytes. Once that many contiguous bytes are present, Extract returns the
 * shared reader at the frame start and skips past the frame.
 */
using System;
using System.IO;
using UnityEngine;

public class NetBuffer
{
    private const int bufferSize = 65536;

    private bool mAllowFragmentation = false;
    /// <summary>
    /// mBeginLoc is the read position and mEndLoc is the write position. mMedLoc marks where data
    /// ends at the top of the array, and it equals mEndLoc until writing wraps to index 0.
    /// </summary>
    private int mBeginLoc = 0;
    private int mMedLoc = 0;
    private int mEndLoc = 0;
    private byte[] mBuffer = new byte[bufferSize];
    private MemoryStream mStream;
    private BinaryReader mReader;

    public NetBuffer(bool allowFragmentation)
    {
        mAllowFragmentation = allowFragmentation;

        mStream = new MemoryStream(this.mBuffer);
        mReader = new BinaryReader(mStream);
    }

    ~NetBuffer()
    {
        mReader.Close();
        mStream.Close();
    }

    public void Clear()
    {
        mStream.Seek(0, SeekOrigin.Begin);
        mBeginLoc = mEndLoc = mMedLoc = 0;
    }

    public void Push(byte[] bytes, int len)
    {
        int curLen = len;
        int curOffset = 0;
        while (true)
        {
            int actuall = VerifyAndPush(bytes, curOffset, curLen);
            if (actuall == 0 || actuall == curLen)
            {
                break;
            }
            curLen -= actuall;
            curOffset += actuall;
        }
    }

    public BinaryReader Extract(out ushort size)
    {
        size = 0;

        if (length < 2)
        {
            return null;
        }

        // If reading has reached the wrap point, it jumps back to the data at the start of the
        // array.
        if (mBeginLoc >= mMedLoc && mMedLoc != mEndLoc)
        {
            mBeginLoc = 0;
            mMedLoc = mEndLoc;
        }

        mStream.Seek(mBeginLoc, SeekOrigin.Begin);
        size = mReader.ReadUInt16();

        // The whole frame must lie before mMedLoc. An incomplete frame stays in the buffer and
        // null is returned.
        if (size == 0 || mMedLoc - mBeginLoc < size)
        {
            return null;
        }

        mStream.Seek(mBeginLoc, SeekOrigin.Begin);
        Pop(size);

        return mReader;
    }

    private int VerifyAndPush(byte[] bytes, int offset, int len)
    {
        // verify
        if (bytes.Length <= offset + 2) // no length data exsit
        {
            return 0;
        }

        // Unless fragmentation is allowed, the first two bytes of the chunk, read little-endian,
        // must equal its length.
        if (bytes[offset + 1] * 256 + bytes[offset] != len && !mAllowFragmentation)
        {
            return 0;
        }

        // push
        int actual = 0;
        // Copies the whole chunk or none of it, returning len or 0, and a chunk that does not fit
        // is dropped with a warning. Example: with mEndLoc 65000, len 600 and mBeginLoc 1000,
        // 65600 does not fit at the top but 600 < 1000. So the chunk goes to index 0, mMedLoc
        // becomes 65000 and mEndLoc becomes 600.
        if (mEndLoc >= mBeginLoc)
        {
            if (mEndLoc + len < bufferSize)
            {
                Buffer.BlockCopy(bytes, offset, mBuffer, mEndLoc, len);
                mEndLoc += len;
                mMedLoc = mEndLoc;
                actual = len;
            }
            else
            {
                if (len < mBeginLoc)
                {
                    Buffer.BlockCopy(bytes, offset, mBuffer, 0, len);
                    mMedLoc = mEndLoc;
                    mEndLoc = len;
                    actual = len;
                }
                else
                {
                    Debug.LogWarning("NetBuffer buffersize too small!");
                }
            }
        }
        else
        {
            if (mEndLoc + len < mBeginLoc)
            {
                Buffer.BlockCopy(bytes, offset, mBuffer, mEndLoc, len);
                mEndLoc += len;
                actual = len;
            }
            else
            {
                Debug.LogWarning("NetBuffer buffersize too small!");
            }
        }

        return actual;
    }

    private void Pop(int len)
    {
        mBeginLoc += len;
        if (mBeginLoc >= mMedLoc && mMedLoc != mEndLoc)
        {
            mBeginLoc = 0;
            mMedLoc = mEndLoc;
        }
    }

    private int length
    {
        get
        {
            if (mMedLoc == mEndLoc)
            {
                return mEndLoc - mBeginLoc;
            }
            else
            {
                return mMedLoc - mBeginLoc + mEndLoc;
            }
        }
    }
}
