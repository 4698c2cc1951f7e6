/*
 * Wraps the NetPeer link, raising OnMessage for each received reader and OnServerDisconnect when
 * the peer drops. It also keeps a window of ping send times. While pings are enabled, UpdatePing
 * records one every PingInterval seconds. HandlePing marks the matching record as answered and
 * sets latency from the echoed timestamp, and RecalcPacketLoss counts the records still
 * unanswered.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ServerProxy : NetPeer
{
    public class PingStatus
    {
        public float mTimeStamp;

        public bool mLost = true;

        public PingStatus(float timeStamp)
        {
            mTimeStamp = timeStamp;
        }
    }

    public delegate void MessageHandler(BinaryReader reader);

    public delegate void DisconnectHandler();

    protected bool mPingEnabled;

    protected float mPingDelta;

    protected List<PingStatus> mPings = new List<PingStatus>();

    protected float mLatency;

    protected int mPacketLoss;

    public static float PingInterval = 0.5f;

    public static int NumSampledPings = 12;

    public event MessageHandler OnMessage;

    public event DisconnectHandler OnServerDisconnect;

    public void SetPingEnabled(bool enabled)
    {
        mPingEnabled = enabled;
    }

    public float GetLatency()
    {
        return mLatency;
    }

    public int GetPacketLoss()
    {
        return mPacketLoss;
    }

    protected void HandlePing(byte[] packet)
    {
        MemoryStream input = new MemoryStream(packet);
        BinaryReader binaryReader = new BinaryReader(input);
        binaryReader.ReadUInt16();
        binaryReader.ReadUInt16();
        float timeStamp = binaryReader.ReadSingle();
        // Latency is in milliseconds: a timestamp of 10.0 read at Time.time 10.08 gives 80, and a
        // timestamp ahead of the clock clamps to 0.
        mLatency = Mathf.Max(Time.time - timeStamp, 0f) * 1000f;
        foreach (PingStatus ping in mPings)
        {
            // Timestamps come back as floats, so records are matched with Approximately; an echo
            // older than the kept window matches nothing but still sets latency.
            if (Mathf.Approximately(ping.mTimeStamp, timeStamp))
            {
                ping.mLost = false;
                break;
            }
        }
        RecalcPacketLoss();
        binaryReader.Close();
        input.Close();
    }

    protected void UpdatePing(float deltaTime)
    {
        if (!mPingEnabled)
        {
            return;
        }
        mPingDelta += deltaTime;
        if (!(mPingDelta > PingInterval))
        {
            return;
        }
        mPings.Add(new PingStatus(Time.time));
        // Keeps only the newest NumSampledPings records, dropping the oldest first.
        while (mPings.Count > NumSampledPings)
        {
            mPings.RemoveAt(0);
        }
        RecalcPacketLoss();
        mPingDelta = 0f;
    }

    protected void RecalcPacketLoss()
    {
        mPacketLoss = 0;
        int count = mPings.Count;
        // Skips the newest record, which may still be awaiting its reply; with 12 records, at most
        // 11 count as lost.
        for (int i = 0; i < count - 1; i++)
        {
            if (mPings[i].mLost)
            {
                mPacketLoss++;
            }
        }
    }

    protected override void OnReceive(BinaryReader reader)
    {
        if (this.OnMessage != null)
        {
            this.OnMessage(reader);
        }
    }

    protected override void OnUpdate(float deltaTime)
    {
    }

    protected override void OnDisconnect()
    {
        if (this.OnServerDisconnect != null)
        {
            this.OnServerDisconnect();
        }
    }
}
