using System.IO;
namespace RangerNet {
    interface IRunObservable {
        /// <summary>
        /// OnRangerSerializeRead
        /// 序列化读取
        /// </summary>
        void OnRangerSerializeRead(BinaryReader br);

        /// <summary>
        /// 序列化写入
        /// </summary>
        void OnRangerSerializePush(NetPacket pack);

        /// <summary>
        /// 是否发送序列化
        /// </summary>
        bool IsSendSerialize();
    }
}
