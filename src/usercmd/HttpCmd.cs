/*
 * Defines the protobuf-net message contracts that server replies are decoded into. Each class maps
 * its properties to numbered wire fields, and list replies such as match history, friends, the ban
 * list and message-board pages nest a per-item message type. Scalar members are marked required,
 * so protobuf-net writes them even when they hold their default value, and integers use plain
 * varint encoding. Every class also keeps an extension store so that fields it does not declare
 * are held on decode instead of being dropped. The classes hold no logic: a caller deserializes a
 * reply body into the type that matches its request and reads the properties.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace usercmd
{
    // HTTP 与房间通用的错误返回, RetCode 0 为成功
    [global::System.Serializable, ProtoContract(Name="RetErrorMsg")]
    public class RetErrorMsg : IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor before filling
        /// members from the wire, so it must stay public and argument-free.
        /// </summary>
        public RetErrorMsg() {}

        private uint _RetCode;
        /// <summary>
        /// Tag 1 is the field's wire identity shared with the sender, and renumbering it breaks
        /// existing payloads. A decode that finds no field 1 leaves RetCode at its default of 0.
        /// TwosComplement writes the uint as a plain varint: values below 128 take one byte, and
        /// 300 takes two.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="RetCode", DataFormat = DataFormat.TwosComplement)]
        public uint RetCode { get { return _RetCode; } set { _RetCode = value; } }

        /// <summary>
        /// Holds any fields read from the wire that this class does not declare, so serializing the
        /// same object again writes them back.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible member that protobuf-net calls. Extensible.GetExtensionObject
        /// creates the store on first use only when createIfMissing is true, so a read-only lookup
        /// can return null while nothing has been stored.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 账号登录返回 (HTTP 1)
    [global::System.Serializable, ProtoContract(Name="RetLoginMsg")]
    public class RetLoginMsg : IExtensible
    {
        public RetLoginMsg() {}

        private ulong _Id;
        /// <summary>
        /// A ulong varint grows with its magnitude: small ids take one byte, and the largest values
        /// take ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id { get { return _Id; } set { _Id = value; } }
        private string _Account;
        /// <summary>
        /// DataFormat.Default writes a string as a length-prefixed UTF-8 field.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
        public string Account { get { return _Account; } set { _Account = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 个人战绩列表 (HTTP 14)
    [global::System.Serializable, ProtoContract(Name="RetMatchList")]
    public class RetMatchList : IExtensible
    {
        public RetMatchList() {}

        /// <summary>
        /// The list is created up front and exposed without a setter, so it is never null.
        /// protobuf-net appends decoded items to this same instance, and an empty list writes no
        /// bytes, so a reply with no matches decodes to an empty list.
        /// </summary>
        private readonly List<RetMatchList.MatchData> _Datas = new List<RetMatchList.MatchData>();
        /// <summary>
        /// Each entry is written as its own tag-1 field with the nested message as its body, and
        /// the items keep the order in which they were received.
        /// </summary>
        [ProtoMember(1, Name="Datas", DataFormat = DataFormat.Default)]
        public List<RetMatchList.MatchData> Datas { get { return _Datas; } }

        // 一局的战绩
        [global::System.Serializable, ProtoContract(Name="MatchData")]
        public class MatchData : IExtensible
        {
            /// <summary>
            /// Tag numbers are scoped to each message, so MatchData can reuse tags 1 to 5 without
            /// clashing with the outer Datas field.
            /// </summary>
            public MatchData() {}

            private uint _Rank;
            /// <summary>
            /// Because every MatchData member is required, all five fields are written for each
            /// entry even when they are zero.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name="Rank", DataFormat = DataFormat.TwosComplement)]
            public uint Rank { get { return _Rank; } set { _Rank = value; } }
            private uint _KillNum;
            [ProtoMember(2, IsRequired = true, Name="KillNum", DataFormat = DataFormat.TwosComplement)]
            public uint KillNum { get { return _KillNum; } set { _KillNum = value; } }
            private uint _DeadNum;
            [ProtoMember(3, IsRequired = true, Name="DeadNum", DataFormat = DataFormat.TwosComplement)]
            public uint DeadNum { get { return _DeadNum; } set { _DeadNum = value; } }
            private uint _Money;
            [ProtoMember(4, IsRequired = true, Name="Money", DataFormat = DataFormat.TwosComplement)]
            public uint Money { get { return _Money; } set { _Money = value; } }
            private uint _Time;
            [ProtoMember(5, IsRequired = true, Name="Time", DataFormat = DataFormat.TwosComplement)]
            public uint Time { get { return _Time; } set { _Time = value; } }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 好友(相互关注)列表 (HTTP 73)
    [global::System.Serializable, ProtoContract(Name="RetFriendList")]
    public class RetFriendList : IExtensible
    {
        public RetFriendList() {}

        /// <summary>
        /// Entries use the shared RelationUser contract below, so any change to RelationUser's tags
        /// also changes how this list decodes.
        /// </summary>
        private readonly List<RelationUser> _Players = new List<RelationUser>();
        [ProtoMember(1, Name="Players", DataFormat = DataFormat.Default)]
        public List<RelationUser> Players { get { return _Players; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 关系列表中的一个玩家; Msg 为 "战斗ID,..."
    [global::System.Serializable, ProtoContract(Name="RelationUser")]
    public class RelationUser : IExtensible
    {
        public RelationUser() {}

        private ulong _Id;
        /// <summary>
        /// Id and Account keep the same tags and types as in RetLoginMsg. The two messages are
        /// still distinct contracts and are not interchangeable.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id { get { return _Id; } set { _Id = value; } }
        private string _Account;
        [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
        public string Account { get { return _Account; } set { _Account = value; } }
        private uint _Icon;
        [ProtoMember(3, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
        public uint Icon { get { return _Icon; } set { _Icon = value; } }
        private uint _Sex;
        [ProtoMember(4, IsRequired = true, Name="Sex", DataFormat = DataFormat.TwosComplement)]
        public uint Sex { get { return _Sex; } set { _Sex = value; } }
        private uint _State;
        /// <summary>
        /// State is an unsigned varint with no range check in this class, so any uint the sender
        /// writes is accepted.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name="State", DataFormat = DataFormat.TwosComplement)]
        public uint State { get { return _State; } set { _State = value; } }
        private string _Msg;
        /// <summary>
        /// Required on a string means it is always written, including the empty string. Splitting
        /// its comma-separated content is left to the caller.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name="Msg", DataFormat = DataFormat.Default)]
        public string Msg { get { return _Msg; } set { _Msg = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 黑名单列表 (HTTP 102)
    [global::System.Serializable, ProtoContract(Name="RetBanInfoList")]
    public class RetBanInfoList : IExtensible
    {
        public RetBanInfoList() {}

        /// <summary>
        /// Same readonly, append-on-decode list pattern as Datas above, so Data is empty rather
        /// than null when the ban list has no entries.
        /// </summary>
        private readonly List<RetBanInfoList.BanInfoMsg> _Data = new List<RetBanInfoList.BanInfoMsg>();
        [ProtoMember(1, Name="Data", DataFormat = DataFormat.Default)]
        public List<RetBanInfoList.BanInfoMsg> Data { get { return _Data; } }

        // 黑名单中的一个玩家
        [global::System.Serializable, ProtoContract(Name="BanInfoMsg")]
        public class BanInfoMsg : IExtensible
        {
            public BanInfoMsg() {}

            private ulong _Id;
            /// <summary>
            /// BanInfoMsg repeats the first three tags of RelationUser. A RelationUser payload
            /// would therefore decode into it, keeping Sex, State and Msg in the extension store.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id { get { return _Id; } set { _Id = value; } }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account { get { return _Account; } set { _Account = value; } }
            private uint _Icon;
            [ProtoMember(3, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon { get { return _Icon; } set { _Icon = value; } }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 留言板的一条留言
    [global::System.Serializable, ProtoContract(Name="RecentMessage")]
    public class RecentMessage : IExtensible
    {
        public RecentMessage() {}

        private string _Mid;
        /// <summary>
        /// Mid is a string field and Uid a numeric one, so the two ids are not interchangeable in
        /// comparisons.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Mid", DataFormat = DataFormat.Default)]
        public string Mid { get { return _Mid; } set { _Mid = value; } }
        private ulong _Uid;
        [ProtoMember(2, IsRequired = true, Name="Uid", DataFormat = DataFormat.TwosComplement)]
        public ulong Uid { get { return _Uid; } set { _Uid = value; } }
        private string _Account;
        [ProtoMember(3, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
        public string Account { get { return _Account; } set { _Account = value; } }
        private uint _Icon;
        [ProtoMember(4, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
        public uint Icon { get { return _Icon; } set { _Icon = value; } }
        private string _Content;
        [ProtoMember(5, IsRequired = true, Name="Content", DataFormat = DataFormat.Default)]
        public string Content { get { return _Content; } set { _Content = value; } }
        private string _Reply;
        [ProtoMember(6, IsRequired = true, Name="Reply", DataFormat = DataFormat.Default)]
        public string Reply { get { return _Reply; } set { _Reply = value; } }
        private uint _Time;
        [ProtoMember(7, IsRequired = true, Name="Time", DataFormat = DataFormat.TwosComplement)]
        public uint Time { get { return _Time; } set { _Time = value; } }
        private uint _StarNum;
        /// <summary>
        /// StarNum is a separate count field, and this class never derives it from IsStar or keeps
        /// the two consistent.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name="StarNum", DataFormat = DataFormat.TwosComplement)]
        public uint StarNum { get { return _StarNum; } set { _StarNum = value; } }
        private bool _IsStar;
        /// <summary>
        /// A bool goes on the wire as a varint of 0 or 1. Because the member is required, false is
        /// still written.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name="IsStar", DataFormat = DataFormat.Default)]
        public bool IsStar { get { return _IsStar; } set { _IsStar = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 置顶留言 (HTTP 94)
    [global::System.Serializable, ProtoContract(Name="RetGetTopMessages")]
    public class RetGetTopMessages : IExtensible
    {
        public RetGetTopMessages() {}

        /// <summary>
        /// RetGetTopMessages, RetRecentMessages and RetNewMessages share this exact shape of one
        /// repeated tag-1 RecentMessage field. Their bytes are identical, so decoding a reply into
        /// the wrong one of the three raises no error.
        /// </summary>
        private readonly List<RecentMessage> _Msgs = new List<RecentMessage>();
        [ProtoMember(1, Name="Msgs", DataFormat = DataFormat.Default)]
        public List<RecentMessage> Msgs { get { return _Msgs; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 更早的留言 (HTTP 86)
    [global::System.Serializable, ProtoContract(Name="RetRecentMessages")]
    public class RetRecentMessages : IExtensible
    {
        public RetRecentMessages() {}

        private readonly List<RecentMessage> _Msgs = new List<RecentMessage>();
        /// <summary>
        /// The items arrive in the order the sender wrote them, and nothing here sorts them by
        /// Time.
        /// </summary>
        [ProtoMember(1, Name="Msgs", DataFormat = DataFormat.Default)]
        public List<RecentMessage> Msgs { get { return _Msgs; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 更新的留言 (HTTP 93)
    [global::System.Serializable, ProtoContract(Name="RetNewMessages")]
    public class RetNewMessages : IExtensible
    {
        public RetNewMessages() {}

        private readonly List<RecentMessage> _Msgs = new List<RecentMessage>();
        [ProtoMember(1, Name="Msgs", DataFormat = DataFormat.Default)]
        public List<RecentMessage> Msgs { get { return _Msgs; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 申请换账号返回 (accopt 156), Tel 为绑定的手机号
    [global::System.Serializable, ProtoContract(Name="RetAskChangeAcc")]
    public class RetAskChangeAcc : IExtensible
    {
        public RetAskChangeAcc() {}

        private string _Tel;
        /// <summary>
        /// With IsRequired set, the field is always written, so the receiver sees an empty string
        /// rather than an absent field when Tel is empty.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Tel", DataFormat = DataFormat.Default)]
        public string Tel { get { return _Tel; } set { _Tel = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 账号名检查返回 (accopt 160)
    [global::System.Serializable, ProtoContract(Name="CheckAccountRet")]
    public class CheckAccountRet : IExtensible
    {
        public CheckAccountRet() {}

        private bool _Exist;
        /// <summary>
        /// When field 1 is missing, Exist decodes as false, which looks the same as an explicit
        /// false.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Exist", DataFormat = DataFormat.Default)]
        public bool Exist { get { return _Exist; } set { _Exist = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 绑定的手机号 (changetel 150)
    [global::System.Serializable, ProtoContract(Name="UserTel")]
    public class UserTel : IExtensible
    {
        public UserTel() {}

        private string _Tel;
        /// <summary>
        /// UserTel and RetAskChangeAcc have the same single required string at tag 1, so their
        /// payloads decode into each other without error.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Tel", DataFormat = DataFormat.Default)]
        public string Tel { get { return _Tel; } set { _Tel = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
