/*
 * Declares the protobuf-net contracts for the team server. They cover login, online friends,
 * invitations and replies, the member list, starting a game, renaming, creating and dissolving a
 * team, the heartbeat, notices and pushes. They follow the room contracts' pattern of tagged
 * get/set scalars, get-only lists and a per-class extension object. Message numbers here form
 * their own series, so 1 is the team login just as 1 is the room login. Several requests carry no
 * fields, and RetDissolveTeam and RetCreateTeam serve both directions.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace usercmd
{
    // 登录组队服务器 (1)
    [global::System.Serializable, ProtoContract(Name="ReqTeamLogin")]
    public class ReqTeamLogin : IExtensible
    {
        public ReqTeamLogin() {}

        /// <summary>
        /// Name is tag 1 and Key is tag 2 here, the reverse of MsgLogin, where key is tag 1; each
        /// contract must be encoded with its own type.
        /// </summary>
        private string _Name;
        [ProtoMember(1, IsRequired = true, Name="Name", DataFormat = DataFormat.Default)]
        public string Name { get { return _Name; } set { _Name = value; } }
        private string _Key;
        [ProtoMember(2, IsRequired = true, Name="Key", DataFormat = DataFormat.Default)]
        public string Key { get { return _Key; } set { _Key = value; } }

        /// <summary>
        /// Each class here, nested ones included, keeps its own lazily created store for unknown
        /// fields, re-emitted when the object is serialized.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 登录组队服务器返回 (1), RemTime 秒
    [global::System.Serializable, ProtoContract(Name="RetTeamLogin")]
    public class RetTeamLogin : IExtensible
    {
        public RetTeamLogin() {}

        /// <summary>
        /// RemTime is in seconds: 90 fits in one varint byte, while 3600 needs two.
        /// </summary>
        private uint _RemTime;
        [ProtoMember(1, IsRequired = true, Name="RemTime", DataFormat = DataFormat.TwosComplement)]
        public uint RemTime { get { return _RemTime; } set { _RemTime = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 在线好友列表 (2)
    [global::System.Serializable, ProtoContract(Name="ReqOnlineFriendList")]
    public class ReqOnlineFriendList : IExtensible
    {
        /// <summary>
        /// No fields: the request is an empty body identified only by its message number.
        /// </summary>
        public ReqOnlineFriendList() {}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 在线好友列表返回 (2)
    [global::System.Serializable, ProtoContract(Name="RetOnlineFriendList")]
    public class RetOnlineFriendList : IExtensible
    {
        public RetOnlineFriendList() {}

        /// <summary>
        /// Players decodes to an empty list, never null, when no entries are sent.
        /// </summary>
        private readonly List<RetOnlineFriendList.FriendData> _Players = new List<RetOnlineFriendList.FriendData>();
        [ProtoMember(1, Name="Players", DataFormat = DataFormat.Default)]
        public List<RetOnlineFriendList.FriendData> Players { get { return _Players; } }

        // 在线好友; State 为 PlayerGameState
        [global::System.Serializable, ProtoContract(Name="FriendData")]
        public class FriendData : IExtensible
        {
            /// <summary>
            /// The nested class is its own contract; protobuf-net encodes each entry as an embedded
            /// message under the outer tag 1.
            /// </summary>
            public FriendData() {}

            /// <summary>
            /// Id is a ulong account id paired with the Account string; ReqTeamInvite.Ids uses the
            /// same ulong type.
            /// </summary>
            private ulong _Id;
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id { get { return _Id; } set { _Id = value; } }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account { get { return _Account; } set { _Account = value; } }
            /// <summary>
            /// State is carried as a plain uint rather than an enum, so any value decodes without
            /// error.
            /// </summary>
            private uint _State;
            [ProtoMember(3, IsRequired = true, Name="State", DataFormat = DataFormat.TwosComplement)]
            public uint State { get { return _State; } set { _State = value; } }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 邀请好友 (3)
    [global::System.Serializable, ProtoContract(Name="ReqTeamInvite")]
    public class ReqTeamInvite : IExtensible
    {
        public ReqTeamInvite() {}

        /// <summary>
        /// Ids lets one request invite several players. Each id is written as its own tag byte plus
        /// varint, so inviting ids 5 and 9 costs four bytes.
        /// </summary>
        private readonly List<ulong> _Ids = new List<ulong>();
        [ProtoMember(1, Name="Ids", DataFormat = DataFormat.TwosComplement)]
        public List<ulong> Ids { get { return _Ids; } }
        /// <summary>
        /// InvType also appears in RetTeamInvite and ReqDoInvite with the same uint type, so one
        /// value can pass through the invite, the notice and the reply.
        /// </summary>
        private uint _InvType;
        [ProtoMember(2, IsRequired = true, Name="InvType", DataFormat = DataFormat.TwosComplement)]
        public uint InvType { get { return _InvType; } set { _InvType = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 收到邀请 (3)
    [global::System.Serializable, ProtoContract(Name="RetTeamInvite")]
    public class RetTeamInvite : IExtensible
    {
        public RetTeamInvite() {}

        /// <summary>
        /// LeaderId is the same ulong type that ReqDoInvite sends in its own LeaderId field.
        /// </summary>
        private ulong _LeaderId;
        [ProtoMember(1, IsRequired = true, Name="LeaderId", DataFormat = DataFormat.TwosComplement)]
        public ulong LeaderId { get { return _LeaderId; } set { _LeaderId = value; } }
        private uint _InvType;
        [ProtoMember(2, IsRequired = true, Name="InvType", DataFormat = DataFormat.TwosComplement)]
        public uint InvType { get { return _InvType; } set { _InvType = value; } }
        /// <summary>
        /// InvName is a string, while the inviter is identified numerically by LeaderId.
        /// </summary>
        private string _InvName;
        [ProtoMember(3, IsRequired = true, Name="InvName", DataFormat = DataFormat.Default)]
        public string InvName { get { return _InvName; } set { _InvName = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 回应邀请 (4): Op 1 同意, 2 拒绝或离开队伍
    [global::System.Serializable, ProtoContract(Name="ReqDoInvite")]
    public class ReqDoInvite : IExtensible
    {
        public ReqDoInvite() {}

        private ulong _LeaderId;
        [ProtoMember(1, IsRequired = true, Name="LeaderId", DataFormat = DataFormat.TwosComplement)]
        public ulong LeaderId { get { return _LeaderId; } set { _LeaderId = value; } }
        /// <summary>
        /// Op values other than 1 and 2 have no meaning defined here; being a uint, any value still
        /// encodes and decodes.
        /// </summary>
        private uint _Op;
        [ProtoMember(2, IsRequired = true, Name="Op", DataFormat = DataFormat.TwosComplement)]
        public uint Op { get { return _Op; } set { _Op = value; } }
        private uint _InvType;
        [ProtoMember(3, IsRequired = true, Name="InvType", DataFormat = DataFormat.TwosComplement)]
        public uint InvType { get { return _InvType; } set { _InvType = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 回应邀请返回 (4)
    [global::System.Serializable, ProtoContract(Name="RetDoInvite")]
    public class RetDoInvite : IExtensible
    {
        public RetDoInvite() {}

        /// <summary>
        /// RetCode is a bare uint with no values defined in this type, and IsRequired means a 0
        /// code is still written.
        /// </summary>
        private uint _RetCode;
        [ProtoMember(1, IsRequired = true, Name="RetCode", DataFormat = DataFormat.TwosComplement)]
        public uint RetCode { get { return _RetCode; } set { _RetCode = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 队伍成员列表 (5)
    [global::System.Serializable, ProtoContract(Name="ReqTeamInviteList")]
    public class ReqTeamInviteList : IExtensible
    {
        /// <summary>
        /// Like ReqOnlineFriendList, an empty body whose message number is the whole request.
        /// </summary>
        public ReqTeamInviteList() {}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 队伍成员列表返回 (5)
    [global::System.Serializable, ProtoContract(Name="RetTeamInviteList")]
    public class RetTeamInviteList : IExtensible
    {
        public RetTeamInviteList() {}

        /// <summary>
        /// Members is a list of nested MemberData, empty rather than null when no members are sent.
        /// </summary>
        private readonly List<RetTeamInviteList.MemberData> _Members = new List<RetTeamInviteList.MemberData>();
        [ProtoMember(1, Name="Members", DataFormat = DataFormat.Default)]
        public List<RetTeamInviteList.MemberData> Members { get { return _Members; } }

        // 队伍成员
        [global::System.Serializable, ProtoContract(Name="MemberData")]
        public class MemberData : IExtensible
        {
            public MemberData() {}

            /// <summary>
            /// Id and Account form the same ulong-plus-string pair as FriendData, with Name as a
            /// separate string.
            /// </summary>
            private ulong _Id;
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id { get { return _Id; } set { _Id = value; } }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account { get { return _Account; } set { _Account = value; } }
            private string _Name;
            [ProtoMember(3, IsRequired = true, Name="Name", DataFormat = DataFormat.Default)]
            public string Name { get { return _Name; } set { _Name = value; } }
            /// <summary>
            /// Icon is an unsigned varint with no mapping defined in this type.
            /// </summary>
            private uint _Icon;
            [ProtoMember(4, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon { get { return _Icon; } set { _Icon = value; } }
            /// <summary>
            /// IsLeader is a per-entry flag; the contract itself does not limit how many entries
            /// set it.
            /// </summary>
            private bool _IsLeader;
            [ProtoMember(5, IsRequired = true, Name="IsLeader", DataFormat = DataFormat.Default)]
            public bool IsLeader { get { return _IsLeader; } set { _IsLeader = value; } }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 开始游戏 (6)
    [global::System.Serializable, ProtoContract(Name="ReqStartGame")]
    public class ReqStartGame : IExtensible
    {
        public ReqStartGame() {}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 开始游戏返回 (6): 房间地址 "ip:port" 和 key
    [global::System.Serializable, ProtoContract(Name="RetStartGame")]
    public class RetStartGame : IExtensible
    {
        public RetStartGame() {}

        /// <summary>
        /// Address has the same string form as MsgLoginResult.Address, and Key is a string like
        /// MsgLogin.key on the room side.
        /// </summary>
        private string _Address;
        [ProtoMember(1, IsRequired = true, Name="Address", DataFormat = DataFormat.Default)]
        public string Address { get { return _Address; } set { _Address = value; } }
        private string _Key;
        [ProtoMember(2, IsRequired = true, Name="Key", DataFormat = DataFormat.Default)]
        public string Key { get { return _Key; } set { _Key = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 改昵称 (7)
    [global::System.Serializable, ProtoContract(Name="ReqChangeName")]
    public class ReqChangeName : IExtensible
    {
        public ReqChangeName() {}

        /// <summary>
        /// The new name is sent as UTF-8; this contract enforces no length or character rule.
        /// </summary>
        private string _Name;
        [ProtoMember(1, IsRequired = true, Name="Name", DataFormat = DataFormat.Default)]
        public string Name { get { return _Name; } set { _Name = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 改昵称返回 (7)
    [global::System.Serializable, ProtoContract(Name="RetChangeName")]
    public class RetChangeName : IExtensible
    {
        public RetChangeName() {}

        /// <summary>
        /// Same shape as RetDoInvite: a single required uint result code.
        /// </summary>
        private uint _RetCode;
        [ProtoMember(1, IsRequired = true, Name="RetCode", DataFormat = DataFormat.TwosComplement)]
        public uint RetCode { get { return _RetCode; } set { _RetCode = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 解散队伍 (8), 请求和返回都用它
    [global::System.Serializable, ProtoContract(Name="RetDissolveTeam")]
    public class RetDissolveTeam : IExtensible
    {
        /// <summary>
        /// No fields, so it encodes to zero bytes whichever side sends it.
        /// </summary>
        public RetDissolveTeam() {}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 组队心跳 (10)
    [global::System.Serializable, ProtoContract(Name="ReqHeartBeat")]
    public class ReqHeartBeat : IExtensible
    {
        /// <summary>
        /// A separate type from the room's ClientHeartBeat, though both are empty.
        /// </summary>
        public ReqHeartBeat() {}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 滚动公告 (12), LastTm 秒
    [global::System.Serializable, ProtoContract(Name="RetSendNotice")]
    public class RetSendNotice : IExtensible
    {
        public RetSendNotice() {}

        /// <summary>
        /// LastTm is a count of seconds: 30 fits in one varint byte, and 600 needs two.
        /// </summary>
        private uint _LastTm;
        [ProtoMember(1, IsRequired = true, Name="LastTm", DataFormat = DataFormat.TwosComplement)]
        public uint LastTm { get { return _LastTm; } set { _LastTm = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 推送 (13), MsgType 3 为被关注
    [global::System.Serializable, ProtoContract(Name="RetPushMsgCmd")]
    public class RetPushMsgCmd : IExtensible
    {
        public RetPushMsgCmd() {}

        /// <summary>
        /// MsgType is a plain uint. Only 3 is given a meaning in the type comment, and FUser is
        /// marked required whatever its value.
        /// </summary>
        private uint _MsgType;
        [ProtoMember(1, IsRequired = true, Name="MsgType", DataFormat = DataFormat.TwosComplement)]
        public uint MsgType { get { return _MsgType; } set { _MsgType = value; } }
        /// <summary>
        /// FUser is an embedded FollowUser message written under tag 2.
        /// </summary>
        private RetPushMsgCmd.FollowUser _FUser;
        [ProtoMember(2, IsRequired = true, Name="FUser", DataFormat = DataFormat.Default)]
        public RetPushMsgCmd.FollowUser FUser { get { return _FUser; } set { _FUser = value; } }

        // 关注我的玩家
        [global::System.Serializable, ProtoContract(Name="FollowUser")]
        public class FollowUser : IExtensible
        {
            /// <summary>
            /// Constructed by protobuf-net when tag 2 arrives, before Id and Account are filled in.
            /// </summary>
            public FollowUser() {}

            private ulong _Id;
            /// <summary>
            /// Id and Account identify the follower with the same ulong-plus-string pair used by
            /// FriendData and MemberData.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id { get { return _Id; } set { _Id = value; } }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account { get { return _Account; } set { _Account = value; } }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 创建队伍 (14), 请求和返回都用它
    [global::System.Serializable, ProtoContract(Name="RetCreateTeam")]
    public class RetCreateTeam : IExtensible
    {
        /// <summary>
        /// Empty like RetDissolveTeam, so it is zero bytes on the wire in either direction.
        /// </summary>
        public RetCreateTeam() {}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
