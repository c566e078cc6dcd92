/*
 * Declares the protobuf-net message contracts for voice chat: an empty request to speak, a reply
 * with a result code, a duration and a cost, a record of the player now speaking, and the voice
 * server address with its room. Every field is tagged from 1 in declaration order and marked
 * required, so protobuf-net writes it even when it holds zero. Each class keeps its own extension
 * store, so tags it does not declare are kept on read and written back out.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace usercmd
{
    // 请求说话 (47)
    [global::System.Serializable, ProtoContract(Name="ReqToSpeak")]
    public class ReqToSpeak : IExtensible
    {
        /// <summary>
        /// ReqToSpeak has no data members, so a serialized instance is empty apart from any
        /// extension data it carries.
        /// </summary>
        public ReqToSpeak() {}

        /// <summary>
        /// This field stays null until protobuf-net meets an unknown tag or asks with
        /// createIfMissing true. It is passed by ref so that Extensible can create the store inside
        /// this instance.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 说话返回 (47): 时长(秒)和花费
    [global::System.Serializable, ProtoContract(Name="RetToSpeak")]
    public class RetToSpeak : IExtensible
    {
        public RetToSpeak() {}

        private uint _RetCode;
        /// <summary>
        /// TwosComplement writes the number as a plain varint, not zigzag. A uint below 128 takes
        /// one byte, so a RetCode of 5 is a single byte after its tag, and a 32-bit value takes at
        /// most five.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="RetCode", DataFormat = DataFormat.TwosComplement)]
        public uint RetCode { get { return _RetCode; } set { _RetCode = value; } }
        private uint _Time;
        [ProtoMember(2, IsRequired = true, Name="Time", DataFormat = DataFormat.TwosComplement)]
        public uint Time { get { return _Time; } set { _Time = value; } }
        private uint _Money;
        [ProtoMember(3, IsRequired = true, Name="Money", DataFormat = DataFormat.TwosComplement)]
        public uint Money { get { return _Money; } set { _Money = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 正在说话的玩家 (48)
    [global::System.Serializable, ProtoContract(Name="RetSpeakUser")]
    public class RetSpeakUser : IExtensible
    {
        public RetSpeakUser() {}

        private ulong _Id;
        /// <summary>
        /// A ulong varint can take up to ten bytes, against five for the uint fields.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id { get { return _Id; } set { _Id = value; } }
        private string _Name;
        /// <summary>
        /// DataFormat.Default on a string gives a length-prefixed UTF-8 field.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="Name", DataFormat = DataFormat.Default)]
        public string Name { get { return _Name; } set { _Name = value; } }
        private uint _IsBaned;
        [ProtoMember(3, IsRequired = true, Name="IsBaned", DataFormat = DataFormat.TwosComplement)]
        public uint IsBaned { get { return _IsBaned; } set { _IsBaned = value; } }
        private uint _NeedTm;
        [ProtoMember(4, IsRequired = true, Name="NeedTm", DataFormat = DataFormat.TwosComplement)]
        public uint NeedTm { get { return _NeedTm; } set { _NeedTm = value; } }
        private uint _TotalTm;
        [ProtoMember(5, IsRequired = true, Name="TotalTm", DataFormat = DataFormat.TwosComplement)]
        public uint TotalTm { get { return _TotalTm; } set { _TotalTm = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 语音服务器地址和房间 (27)
    [global::System.Serializable, ProtoContract(Name="RetVoiceInfo")]
    public class RetVoiceInfo : IExtensible
    {
        public RetVoiceInfo() {}

        private string _Address;
        [ProtoMember(1, IsRequired = true, Name="Address", DataFormat = DataFormat.Default)]
        public string Address { get { return _Address; } set { _Address = value; } }
        private uint _RoomId;
        [ProtoMember(2, IsRequired = true, Name="RoomId", DataFormat = DataFormat.TwosComplement)]
        public uint RoomId { get { return _RoomId; } set { _RoomId = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
