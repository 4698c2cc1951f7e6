/*
 * Checks the low-level rules the rest of the game relies on, one fact per test. A packet built by
 * NetPacket must come back field by field through NetBuffer. A serialized blob must hold nothing
 * extra, and a paused coroutine queue must still finish. Table rows and text keys must load,
 * unlock refresh and diamond spending must update a UserData, and an encoded save must decode
 * back. The diamond test writes GlobalManager.userData, a static the other tests here do not read.
 */
using System.IO;
using RangerNet;
using Xunit;

/// <summary>
/// 第一批：各项工作所依赖的规则——包的收发格式、数据表与文本、货币记录、存档编码
/// </summary>
public class DataTests
{
    [Fact]
    public void PacketWrittenByNetPacketIsReadBackWhole()
    {
        // The header is followed by three payload fields of different widths, including a
        // non-ASCII string, so the reads below check each width and the string encoding in push
        // order.
        NetPacket pack = NetPacket.Create((UserMessage)7);
        pack.Push(1234);
        pack.Push("房间号");
        pack.Push((short)-5);
        // Finish returns the total packet size, header included, which is also what NetBuffer
        // later reports as the length.
        int size = (int)pack.Finish();
        byte[] bytes = new byte[size];
        // The packet starts at pack.offset inside pack.buffer, so the copy starts there and takes
        // exactly size bytes before the packet is released.
        System.Array.Copy(pack.buffer, pack.offset, bytes, 0, size);
        pack.Release();

        NetBuffer buffer = new NetBuffer(true);
        buffer.Push(bytes, size);
        // The returned reader is positioned at the start of the packet, so the header fields come
        // first.
        BinaryReader reader = buffer.Extract(out ushort length);

        Assert.Equal(size, length);
        // The first header field repeats the total length and the second is the message id pushed
        // at Create.
        Assert.Equal(length, reader.ReadUInt16());
        Assert.Equal(7, reader.ReadUInt16());
        Assert.Equal(1234, reader.ReadInt32());
        Assert.Equal("房间号", reader.ReadUnicodeString());
        Assert.Equal(-5, reader.ReadInt16());
    }

    [Fact]
    public void NetBufferWaitsForTheRestOfAPacketAndSplitsTwo()
    {
        // Two complete packets arrive in a single Push, so NetBuffer has to use each length header
        // to find where the first ends.
        byte[] one = Packet(1, 10), two = Packet(2, 20);
        byte[] both = new byte[one.Length + two.Length];
        one.CopyTo(both, 0);
        two.CopyTo(both, one.Length);

        NetBuffer buffer = new NetBuffer(true);
        buffer.Push(both, both.Length);
        Assert.Equal(10, Read(buffer));
        Assert.Equal(20, Read(buffer));
        // With both packets taken, nothing is left, so Extract returns null instead of a reader.
        Assert.Null(buffer.Extract(out ushort _));
    }

    static byte[] Packet(int msg, int value)
    {
        NetPacket pack = NetPacket.Create((UserMessage)msg);
        pack.Push(value);
        int size = (int)pack.Finish();
        byte[] bytes = new byte[size];
        System.Array.Copy(pack.buffer, 0, bytes, 0, size);
        pack.Release();
        return bytes;
    }

    /// <summary>
    /// Skips the two UInt16 header fields, length then message id, and returns the single int
    /// payload that Packet wrote.
    /// </summary>
    static int Read(NetBuffer buffer)
    {
        BinaryReader reader = buffer.Extract(out ushort _);
        reader.ReadUInt16();
        reader.ReadUInt16();
        return reader.ReadInt32();
    }

    [Fact]
    public void AnRpcBlobHoldsTheSerializedObjectAndNothingMore()
    {
        byte[] blob = GameUtility.ObjectToBytes(new System.Collections.Hashtable { { "阵法", 3 } });
        MemoryStream read = new MemoryStream(blob);
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(read);
        // If the blob had bytes after the serialized Hashtable, the stream would stop short of its
        // length.
        Assert.Equal(blob.Length, read.Position);
    }

    [Fact]
    public void FinishRunsAPausedQueueToItsEnd()
    {
        UnityEngine.GameObject go = new UnityEngine.GameObject("proxy");
        Coroutines.Begin(go, Steps(), "With");
        Coroutines.Pause(go);
        // Finish runs on a worker thread with a three-second limit, so a Finish that never returns
        // fails the test instead of hanging the run.
        Assert.True(System.Threading.Tasks.Task.Run(() => Coroutines.Finish(go)).Wait(3000));
        Assert.False(Coroutines.Busy(go));
    }

    static System.Collections.IEnumerable Steps()
    {
        yield return CoroutineUtils.OnUpdate;
        yield return CoroutineUtils.OnExit;
    }

    [Fact]
    public void GameDataReadsATableRowAndATextKey()
    {
        StoryData story = GameData.getSingleData<StoryData>(4);
        Assert.Equal("story4", story.Icon);
        Assert.Equal(4, GameData.getAllData<StoryData>().Count);
        Assert.Equal("请输入手机号！", GameData.getText("48"));
        // An id with no row gives null rather than throwing.
        Assert.Null(GameData.getSingleData<StoryData>(99));
    }

    [Fact]
    public void UnlockingPassesOverALockedModeThatTheTableLacks()
    {
        UserData ud = new UserData();
        // Mode 13 is one the unlock table lacks, as the test name says; it sits ahead of the 极限虚空
        // record, so RefreshUnlockData has to pass over it to reach the later records.
        ud.combatRecordDatas.Add(new CombatRecordData { combatMode = (GameMode)13, UnlockingStatus = 1 });
        ud.combatRecordDatas.Add(new CombatRecordData { combatMode = GameMode.极限虚空, UnlockingStatus = 1 });
        ud.combatRecordDatas.Add(new CombatRecordData { combatMode = GameMode.普通模式, AllHighestWave = 11 });

        ud.RefreshUnlockData();

        Assert.Equal(0, ud.GetCombatRecordData(GameMode.极限虚空).UnlockingStatus);
    }

    [Fact]
    public void DiamondSpendingIsRecordedUnderItsRecordType()
    {
        UserData ud = new UserData();
        ud.PlayerDiamonds = 100;
        // Both the gold and the diamond lists hold a record of the same type, so the checks can
        // tell which list the spending went to; gold is index 0 and diamonds index 1.
        foreach (CurrencyType type in new[] { CurrencyType.金币, CurrencyType.钻石 })
        {
            ud.currencyRecordDatas.Add(new CurrencyRecordData
            {
                currencyType = type,
                currencyRecords = new System.Collections.Generic.List<CurrencyRecord> { new CurrencyRecord { currencyRecordType = CurrencyRecordType.消耗_购买金币 } }
            });
        }
        GlobalManager.userData = ud;

        // A negative amount is a spend: 100 − 30 leaves 70 diamonds, and the diamond record counts
        // 30 while the gold record stays at 0.
        GlobalManager.DiamondsUsageRecordData(CurrencyRecordType.消耗_购买金币, -30, false);

        Assert.Equal(70, ud.PlayerDiamonds);
        Assert.Equal(30, ud.currencyRecordDatas[1].currencyRecords[0].Number);
        Assert.Equal(0, ud.currencyRecordDatas[0].currencyRecords[0].Number);
    }

    [Fact]
    public void SaveDataSurvivesTheSymmetricEncoding()
    {
        UserData ud = new UserData();
        ud.PlayerGold = 4321;
        ud.PlayerName = "守护者";
        // The round trip uses the same key on both sides, and a string that is not an encoded save
        // must give null instead of a UserData.
        string encoded = EncryptUtils.symmetry_Encode(GameData.transformationData(ud), GameData.ENCRYPTKEY);

        UserData back = GameData.replaceData(encoded);

        Assert.Equal(4321, back.PlayerGold);
        Assert.Equal("守护者", back.PlayerName);
        Assert.Null(GameData.replaceData("不是存档"));
    }
}
