/*
 * Drives the client's server connection from a MonoBehaviour. Open starts a coroutine that
 * connects over TCP on a worker thread; success marks the link connected and fires OnConnect, and
 * failure fires OnError. TCP messages from ServerProxy and UDP datagrams queued by a receive
 * thread both reach ProcessMessage on the main thread, which dispatches them by message id to
 * subscribed handlers. UDP starts on request: the server answers with a port and session id, and
 * the client sends scout packets until the server confirms. After that, a ping thread measures
 * round trips and Update sends regular ticks.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class ServerProxyManager : MonoBehaviour
{
    private enum Status
    {
        Connected,
        Disconnected,
        Error
    }

    private const int MaxUdpScoutMessages = 10;

    private const int KeptPingRecord = 32;

    public string mIP = string.Empty;

    public int mPort;

    private ServerProxy mProxy = new ServerProxy();

    private Status mStatus = Status.Disconnected;

    private Status mConnectThreadStatus = Status.Disconnected;

    public bool Processing = true;

    public bool SimulateLag;

    public bool PacketTracking;

    public float Lag;

    public Delegates.Void OnConnect;

    public Delegates.Void OnDisconnect;

    public Delegates.Void OnError;

    private Mutex mMutex = new Mutex();

    /// <summary>
    /// Indexed by message id, so ids 0 to 21 can each have one handler; Subscribe replaces any
    /// earlier handler.
    /// </summary>
    private Delegates.Message[] mMessageHandlers = new Delegates.Message[(int)UserMessage.Count];

    private Socket mUdpSocket;

    private bool mUdpActivated;

    private bool mUdpActivating;

    /// <summary>
    /// Written at the start of every UDP packet this client sends, pings included.
    /// </summary>
    private int mUdpSessionId;

    private int mUdpMessageCount;

    private Thread mPingThread;

    private float mUdpPingTimer;

    private Thread mReceiveThread;

    private int mPacketCount;

    private int mPacketNumber;

    private int mUdpScoutMessageCount;

    /// <summary>
    /// Ticks of the last ping sent. DateTime ticks are 100 ns, so an mPingInterval of 500000 spaces
    /// pings 50 ms apart.
    /// </summary>
    private long mPingSendTime;

    private short mPingID;

    private NetBuffer mUdpBuffer = new NetBuffer(false);

    private long mPingInterval = 500000L;

    /// <summary>
    /// Send time for each ping id from 0 to 31, which the receive thread uses to fill the matching
    /// slot of mPingRTT.
    /// </summary>
    private long[] mPingRecord = new long[KeptPingRecord];

    private long[] mPingRTT = new long[KeptPingRecord];

    public int udpMsgCount => mUdpMessageCount;

    public int PacketCount => mPacketCount;

    public int PacketNumber => mPacketNumber;

    public bool Connected => mStatus == Status.Connected;

    public bool udpActivated => mUdpActivated;

    /// <summary>
    /// Averages all 32 slots, including slots never filled, and converts ticks to milliseconds:
    /// slots of 200000 ticks each give 200000 / 10000 = 20 ms.
    /// </summary>
    public int rtt
    {
        get
        {
            long total = 0L;
            for (int i = 0; i < KeptPingRecord; i++)
            {
                total += mPingRTT[i];
            }
            total /= KeptPingRecord;
            total /= 10000;
            return (int)total;
        }
    }

    private void Update()
    {
        if (mStatus == Status.Connected)
        {
            mProxy.Update(Time.deltaTime);
        }
        // The mutex guards mUdpBuffer against the receive thread; every complete datagram queued
        // so far is handled here on the main thread.
        if (mMutex.WaitOne())
        {
            try
            {
                while (true)
                {
                    ushort size = 0;
                    BinaryReader binaryReader = mUdpBuffer.Extract(out size);
                    if (binaryReader == null)
                    {
                        break;
                    }
                    ProcessMessage(binaryReader);
                    mUdpMessageCount++;
                }
            }
            finally
            {
                // Released even when a handler throws, or the receive thread would wait forever.
                mMutex.ReleaseMutex();
            }
        }
        // While waiting for the server to confirm UDP, one more scout is sent per frame, up to 10
        // after the first.
        if (mUdpActivating && mUdpScoutMessageCount < MaxUdpScoutMessages)
        {
            SendUdpScoutMessage();
            mUdpScoutMessageCount++;
        }
        if (mUdpActivated)
        {
            mUdpPingTimer -= Time.deltaTime;
            // Once UDP is active, a Tick packet goes out over UDP every 0.2 seconds.
            if (mUdpPingTimer < 0f)
            {
                NetPacket pack = NetPacket.Create(UserMessage.Tick, true);
                Send(pack, forceUdp: true);
                mUdpPingTimer = 0.2f;
            }
        }
    }

    private void OnDestroy()
    {
        if (base.enabled)
        {
            Close();
        }
    }

    public void Send(NetPacket pack, bool forceUdp = false)
    {
        // Finish returns the end of the packet data. The TCP path sends from pack.offset, while
        // the UDP path rewinds and writes the session id so the datagram starts at byte 0.
        int end = (int)pack.Finish();
        // forceUdp skips the activation check, which scouts need before activation completes;
        // mUdpSocket must already exist.
        if (forceUdp || (pack.udp && mUdpActivated && mUdpSocket != null))
        {
            pack.Seek(0);
            pack.Push(mUdpSessionId);
            mUdpSocket.Send(pack.buffer, 0, end, SocketFlags.None);
        }
        else
        {
            mProxy.Send(pack.buffer, pack.offset, end - pack.offset);
        }
        // The packet is released after every send, so callers must not reuse it.
        pack.Release();
    }

    public void Subscribe(UserMessage messageId, Delegates.Message callback)
    {
        mMessageHandlers[(int)messageId] = callback;
    }

    public void Unsubscribe(UserMessage messageId)
    {
        mMessageHandlers[(int)messageId] = null;
    }

    public void Open()
    {
        base.enabled = true;
        mProxy.OnMessage += OnMessage;
        mProxy.OnServerDisconnect += RaiseOnDisconnect;
        // Starts the connection attempt as a coroutine named "Without"; Close clears all
        // coroutines on this object.
        Coroutines.Append(base.gameObject, StateWithoutConnection(), "Without");
        // If the link is already up, OnConnect fires at once.
        if (mStatus == Status.Connected)
        {
            RaiseOnConnect();
        }
    }

    public void Close(bool raiseEvent = false)
    {
        Debug.Log("closing connection");
        mProxy.OnMessage -= OnMessage;
        mProxy.OnServerDisconnect -= RaiseOnDisconnect;
        mProxy.Close();
        base.enabled = false;
        Coroutines.Clear(base.gameObject);
        mStatus = Status.Disconnected;
        // DeactivateUdp also sends a UDP-off request through Send before it closes the socket.
        DeactivateUdp();
        if (raiseEvent)
        {
            if (this.OnDisconnect != null)
            {
                this.OnDisconnect();
            }
            // Disconnect callbacks fire once: the delegate is cleared after firing, so listeners
            // must register again.
            OnDisconnect = null;
        }
    }

    public void RetryConnect()
    {
        Coroutines.Append(base.gameObject, StateWithoutConnection(), "Without");
    }

    public void Initialize(string ip, int port)
    {
        mIP = ip;
        mPort = port;
    }

    private void OnMessage(BinaryReader reader)
    {
        ProcessMessage(reader);
    }

    private void ProcessMessage(BinaryReader br)
    {
        if (Processing)
        {
            // Each message starts with a ushort that is skipped here, followed by the ushort
            // message id.
            br.ReadUInt16();
            ushort messageId = br.ReadUInt16();
            // Ids 12 and 11 drive UDP setup and never reach subscribers.
            if (messageId == (ushort)UserMessage.UdpActivate)
            {
                OnMsgUdpActivate(br);
            }
            else if (messageId == (ushort)UserMessage.UdpSetup)
            {
                OnMsgUdpSetup(br);
            }
            else if (messageId < mMessageHandlers.Length && mMessageHandlers[messageId] != null && mMessageHandlers[messageId].Target?.Equals(null) != true)
            {
                mMessageHandlers[messageId](br);
            }
        }
    }

    private void RaiseOnDisconnect()
    {
        mStatus = Status.Disconnected;
        if (this.OnDisconnect != null)
        {
            this.OnDisconnect();
        }
        OnDisconnect = null;
        // Close tears the link down; its default raiseEvent of false keeps OnDisconnect from
        // firing a second time.
        Close();
    }

    private void RaiseOnConnect()
    {
        if (this.OnConnect != null)
        {
            this.OnConnect();
        }
        OnConnect = null;
    }

    private void RaiseOnError()
    {
        if (this.OnError != null)
        {
            this.OnError();
        }
        OnError = null;
    }

    public void ActivateUdp()
    {
        // Requests UDP over TCP with a value of 1; nothing is sent while a request is pending or
        // UDP is already on.
        if (!mUdpActivated && !mUdpActivating)
        {
            NetPacket pack = NetPacket.Create(UserMessage.UdpActivate, false);
            pack.Push((ushort)1);
            Send(pack);
        }
    }

    private void OnMsgUdpActivate(BinaryReader br)
    {
        // Repeated activation replies are ignored once setup has begun.
        if (mUdpActivating || mUdpActivated)
        {
            return;
        }
        mUdpActivating = true;
        ushort port = br.ReadUInt16();
        mUdpSessionId = br.ReadInt32();
        // Dual-mode where the OS has IPv6, so that an IPv4 or an IPv6 address below connects.
        mUdpSocket = new Socket(SocketType.Dgram, ProtocolType.Udp);
        IPEndPoint iPEndPoint = null;
        IPAddress address = null;
        // mIP may be a literal address or a host name; for a host name, the first DNS result is
        // used.
        if (IPAddress.TryParse(mIP, out address))
        {
            iPEndPoint = new IPEndPoint(address, port);
        }
        else
        {
            IPHostEntry hostEntry = Dns.GetHostEntry(mIP);
            iPEndPoint = new IPEndPoint(hostEntry.AddressList[0], port);
        }
        // Connecting the datagram socket fixes the remote end, so Send and Receive need no
        // address.
        mUdpSocket.Connect(iPEndPoint);
        mUdpScoutMessageCount = 0;
        SendUdpScoutMessage();
        mReceiveThread = new Thread(ReceiveFunc);
        mReceiveThread.IsBackground = true;
        mReceiveThread.Start();
        mPingThread = new Thread(PingThread);
        mPingThread.IsBackground = true;
        mPingThread.Start();
    }

    private void OnMsgUdpSetup(BinaryReader br)
    {
        bool confirmed = br.ReadInt16() > 0;
        // Only a positive value completes activation; zero or a negative value leaves the scouts
        // running until they reach their limit.
        if (confirmed)
        {
            mUdpActivated = confirmed;
            mUdpActivating = false;
        }
    }

    private void SendUdpScoutMessage()
    {
        Send(NetPacket.Create(UserMessage.UdpSetup, true), forceUdp: true);
    }

    public void DeactivateUdp()
    {
        Debug.Log("udp deactivating");
        mUdpActivated = false;
        mUdpActivating = false;
        NetPacket pack = NetPacket.Create(UserMessage.UdpActivate, false);
        pack.Push((ushort)0);
        Send(pack);
        // Nulling the field before closing ends the ping loop and the receive loop, since both
        // test it.
        if (mUdpSocket != null)
        {
            Socket socket = mUdpSocket;
            mUdpSocket = null;
            socket.Close();
            mReceiveThread = null;
            mPingThread = null;
        }
    }

    private void ReceiveFunc()
    {
        MonoBehaviour.print("receive Ping!");
        byte[] buffer = new byte[8192];
        MemoryStream input = new MemoryStream(buffer);
        BinaryReader binaryReader = new BinaryReader(input);
        // Runs until DeactivateUdp clears the flags or the socket.
        while (mUdpSocket != null && (mUdpActivated || mUdpActivating))
        {
            try
            {
                if (!mUdpSocket.Poll(-1, SelectMode.SelectRead) || mUdpSocket == null)
                {
                    continue;
                }
                int received = mUdpSocket.Receive(buffer);
                if (received <= 0)
                {
                    continue;
                }
                // A 6-byte datagram with id 10 at offset 2 is a ping reply; the short at offset 4
                // is the ping id, whose recorded send time gives the round trip.
                if (received == 6)
                {
                    input.Seek(2L, SeekOrigin.Begin);
                    if (binaryReader.ReadUInt16() == (ushort)UserMessage.Tick)
                    {
                        short pingId = binaryReader.ReadInt16();
                        if (pingId >= 0 && pingId < KeptPingRecord)
                        {
                            mPingRTT[pingId] = DateTime.Now.Ticks - mPingRecord[pingId];
                        }
                    }
                }
                // Every datagram, ping replies included, is queued for Update to process.
                if (mMutex.WaitOne())
                {
                    mUdpBuffer.Push(buffer, received);
                    mMutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // Errors such as the socket closing during Receive are printed, and the loop then
                // rechecks its condition.
                MonoBehaviour.print(ex.ToString());
            }
        }
    }

    private void PingThread()
    {
        MonoBehaviour.print("send Ping!");
        byte[] buffer = new byte[128];
        BinaryWriter binaryWriter = new BinaryWriter(new MemoryStream(buffer));
        // Builds a fixed 12-byte ping: int session id, ushort 8, ushort id 10 and short ping id.
        // Only the first and last fields change on each send.
        binaryWriter.Write(0);
        binaryWriter.Write((ushort)8);
        binaryWriter.Write((ushort)UserMessage.Tick);
        binaryWriter.Write((short)0);
        while (mUdpSocket != null)
        {
            long ticks = DateTime.Now.Ticks;
            // Loops without sleeping and sends a ping once more than mPingInterval ticks have
            // passed.
            if (ticks - mPingSendTime > mPingInterval)
            {
                // Ping ids cycle from 0 to 31, matching the 32 slots of mPingRecord and mPingRTT.
                mPingID++;
                if (mPingID >= KeptPingRecord)
                {
                    mPingID = 0;
                }
                binaryWriter.Seek(0, SeekOrigin.Begin);
                binaryWriter.Write(mUdpSessionId);
                binaryWriter.Seek(8, SeekOrigin.Begin);
                binaryWriter.Write(mPingID);
                mUdpSocket.Send(buffer, 0, 12, SocketFlags.None);
                mPingSendTime = ticks;
                mPingRecord[mPingID] = ticks;
            }
        }
    }

    private void TryConnectThread()
    {
        // Runs on a worker thread; the coroutine reads the result only after Join returns.
        mConnectThreadStatus = Status.Disconnected;
        if (mProxy.Connect(mIP, mPort))
        {
            mConnectThreadStatus = Status.Connected;
        }
        else
        {
            mConnectThreadStatus = Status.Error;
        }
    }

    private IEnumerable StateWithConnection()
    {
        OnScreenLogger.LogMessage("Connected to server.", Color.white);
        mStatus = Status.Connected;
        RaiseOnConnect();
        yield return CoroutineUtils.OnExit;
    }

    private IEnumerator StateWithoutConnectionByCustom()
    {
        Thread connectingThread = new Thread(TryConnectThread);
        connectingThread.Start();
        yield return CoroutineUtils.OnEnter;
        // Join only looks whether the thread has ended; until then the coroutine yields and
        // resumes on a later update, so the frame never waits for the connection.
        while (!connectingThread.Join(0))
        {
            yield return CoroutineUtils.OnUpdate;
        }
        if (mConnectThreadStatus == Status.Connected)
        {
            Coroutines.Append(base.gameObject, StateWithConnection(), "With");
            yield break;
        }
        mStatus = Status.Error;
        RaiseOnError();
    }

    private IEnumerable StateWithoutConnection()
    {
        Thread connectingThread = new Thread(TryConnectThread);
        connectingThread.Start();
        yield return CoroutineUtils.OnEnter;
        while (!connectingThread.Join(0))
        {
            yield return CoroutineUtils.OnUpdate;
        }
        // On success, the "With" state marks the link connected and fires OnConnect; otherwise the
        // status becomes Error and OnError fires once.
        if (mConnectThreadStatus == Status.Connected)
        {
            Coroutines.Append(base.gameObject, StateWithConnection(), "With");
        }
        else
        {
            mStatus = Status.Error;
            RaiseOnError();
        }
    }

    private void OnServerConnectErrorButtonOK(object data)
    {
        // Logs a fixed failure message and ignores data.
        OnScreenLogger.LogMessage("Connect Failed.", Color.white);
    }
}
