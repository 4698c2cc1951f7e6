/*
 * Base class for a TCP client. Connect opens a connection with a timeout and tunes the socket.
 * Update reads what has arrived without waiting, rebuilds frames in a NetBuffer and hands each
 * frame to OnReceive, and Send writes raw bytes. A receive or send failure, or the remote side
 * closing, closes the socket and calls OnDisconnect. Subclasses add behavior through the virtual
 * hooks.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using UnityEngine;

public class NetPeer
{
    public static ManualResetEvent timeOutObject = new ManualResetEvent(false);
    /// <summary>
    /// The keep-alive values are in milliseconds (8000 and 3000). SocketLingerTime is in seconds,
    /// and SocketTimeOut is the connect wait in milliseconds (6000).
    /// </summary>
    public static ulong SocketKeepAliveTime = (ulong)(System.TimeSpan.FromSeconds(8).TotalMilliseconds);
    public static ulong SocketKeepAliveInterval = (ulong)(System.TimeSpan.FromSeconds(3).TotalMilliseconds);
    public static int SocketLingerTime = 3;
    public static int SocketTimeOut = (int)(System.TimeSpan.FromSeconds(6).TotalMilliseconds);
    protected Socket mSocket;
    /// <summary>
    /// Receive space: each Receive takes at most 16400 bytes, and NetBuffer joins frames that are
    /// split across calls.
    /// </summary>
    protected byte[] mTempBuffer = new byte[16400];
    protected NetBuffer mBuffer = new NetBuffer(true);

    public Socket GetSocket()
    {
        return mSocket;
    }

    public bool Connect(string address, int port)
    {
        try
        {
            IPEndPoint remoteEP = null;
            IPAddress remoteIP = null;

            if(IPAddress.TryParse(address,out remoteIP)) {
                remoteEP = new IPEndPoint(remoteIP, port);
            }
            else {
                // A host name uses the first address DNS returns, and that address's family picks
                // IPv4 or IPv6 for the socket.
                remoteEP = new IPEndPoint(Dns.GetHostEntry(address).AddressList[0], port);
            }

            mSocket = new Socket(remoteEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            IAsyncResult result = mSocket.BeginConnect(remoteEP, null, null);
            // On timeout the socket is closed, so the Connected check below clears it through
            // Close.
            if (result.AsyncWaitHandle.WaitOne(NetPeer.SocketTimeOut, false))
            {
                mSocket.EndConnect(result);
            }
            else
            {
                mSocket.Close();
            }

            if (mSocket == null || !mSocket.Connected)
            {
                Close();
            }
            else
            {
                NetUtility.SetKeepAlive(mSocket, NetPeer.SocketKeepAliveTime, NetPeer.SocketKeepAliveInterval);
                // Turns off Nagle batching so small packets are sent at once, and lingers up to
                // SocketLingerTime seconds on close.
                mSocket.NoDelay = true;

                LingerOption myLinger = new LingerOption(true, NetPeer.SocketLingerTime);
                mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, myLinger);
            }
        }
        catch(System.Exception exception) {
            Debug.LogWarning(exception);
            if(exception is SocketException) {
                SocketException socketException = exception as SocketException;
                Debug.LogWarning(string.Format("ErrorCode: {0}, NativeErrorCode: {1}, SocketErrorCode: {2}.",socketException.ErrorCode,socketException.NativeErrorCode,socketException.SocketErrorCode));
            }
            Close();
        }
        // True only if a connected socket remains, because every failure path sets mSocket to
        // null.
        return mSocket != null && mSocket.Connected;
    }

    /// <summary>
    /// Completes an asynchronous connect and always signals timeOutObject, even on error.
    /// </summary>
    private void CallBackMethod(IAsyncResult asyncresult)
    {
        try
        {
            if(mSocket != null)
            {
                mSocket.EndConnect(asyncresult);
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogWarning(exception.StackTrace.ToString());
        }
        finally
        {
            timeOutObject.Set();
        }
    }

    public bool Update(float deltaTime)
    {
        if (mSocket == null)
        {
            return false;
        }

        try
        {
            // A zero-length poll returns at once. It is true when data is waiting or when the
            // connection has closed or been reset.
            if (mSocket.Poll(0, SelectMode.SelectRead))
            {
                int len = mSocket.Receive(mTempBuffer);
                if (len > 0)
                {
                    mBuffer.Push(mTempBuffer, len);

                    // Drains every complete frame. Each reader is the buffer's shared reader,
                    // placed at the frame's size field and meant to be used inside OnReceive.
                    while (true)
                    {
                        UInt16 size;
                        BinaryReader reader = mBuffer.Extract(out size);
                        if (reader == null)
                        {
                            break;
                        }
                        OnReceive(reader);
                    }
                }
                else
                {
                    // Receive returning 0 means the remote side closed the connection.
                    Close();
                    OnDisconnect();
                }
            }
        }
        catch(System.Exception exception) {
            Debug.LogError(exception);
            if(exception is SocketException) {
                SocketException socketException = exception as SocketException;
                Debug.LogWarning(string.Format("ErrorCode: {0}, NativeErrorCode: {1}, SocketErrorCode: {2}.", socketException.ErrorCode, socketException.NativeErrorCode, socketException.SocketErrorCode));
            }
            Close();
            OnDisconnect();
        }

        // Runs even if the connection dropped during this call. The return value reports only
        // whether a socket existed on entry.
        OnUpdate(deltaTime);

        return true;
    }

    public void Send(byte[] data, int offset, int size)
    {
        if (mSocket == null)
        {
            return;
        }

        try
        {
            // Poll with -1 blocks until the socket is writable.
            if (mSocket.Poll(-1, SelectMode.SelectWrite))
            {
                mSocket.Send(data, offset, size, SocketFlags.None);
            }
        }
        catch(System.Exception exception) {
            Debug.LogWarning(exception);
            if(exception is SocketException) {
                SocketException socketException = exception as SocketException;
                Debug.LogWarning(string.Format("ErrorCode: {0}, NativeErrorCode: {1}, SocketErrorCode: {2}.", socketException.ErrorCode, socketException.NativeErrorCode, socketException.SocketErrorCode));
            }
            Close();
            OnDisconnect();
        }
    }

    public void Close()
    {
        if (mSocket != null)
        {
            mSocket.Close();
            mSocket = null;
        }
    }

    protected virtual void OnDisconnect()
    {
    }

    protected virtual void OnReceive(BinaryReader reader)
    {
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }
}
