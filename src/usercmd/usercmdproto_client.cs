/*
 * Defines protobuf-net message classes for blacklist rows, relation counters, follow checks,
 * friend ids, a team address and several leaderboards, plus a ReqCheckTeam message holding one
 * time value. Each class only holds data: protobuf-net reads the ProtoContract and ProtoMember
 * attributes to map every property to a numbered wire field, and none of these types encodes or
 * decodes anything itself. The list replies expose a get-only List of nested row objects, which
 * the serializer appends to on read and walks in order on write. Each class, nested rows included,
 * keeps its own IExtensible slot, so fields under tags it does not declare are kept rather than
 * dropped.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace usercmd
{
    /// <summary>
    /// The Name in ProtoContract only labels the message in generated schemas. The wire carries tag
    /// numbers alone, so renaming a class or property is harmless, but renumbering any ProtoMember
    /// breaks compatibility with whatever produces or reads these bytes.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetBlackList")]
    public class RetBlackList : IExtensible
    {
        /// <summary>
        /// protobuf-net builds instances through this public parameterless constructor before it
        /// fills members, so it must remain if other constructors are added.
        /// </summary>
        public RetBlackList() {}
        
        /// <summary>
        /// This field is readonly and its property has no setter, so protobuf-net adds decoded rows
        /// to this existing list. Merging into an instance that already holds rows therefore adds
        /// to them rather than replacing them. A reply with no rows reads back as an empty list,
        /// never null, and an empty list writes nothing for tag 1.
        /// </summary>
        private readonly List<RetBlackList.BlackUser> _players = new List<RetBlackList.BlackUser>();
        /// <summary>
        /// This is a repeated message field. Each BlackUser is written in list order as its own
        /// length-delimited record under tag 1.
        /// </summary>
        [ProtoMember(1, Name="players", DataFormat = DataFormat.Default)]
        public List<RetBlackList.BlackUser> players
        {
            get { return _players; }
        }

        /// <summary>
        /// One blacklist row. Tags 1 to 6 are required and are written even when they hold zero or
        /// empty values. Tags 7 and 8 are optional and are skipped while they equal their defaults.
        /// </summary>
        [global::System.Serializable, ProtoContract(Name="BlackUser")]
        public class BlackUser : IExtensible
        {
            public BlackUser() {}
            
            private ulong _Id;
            /// <summary>
            /// TwosComplement on an unsigned type means a plain varint. Id 1 takes one byte, while
            /// any id at or above 2^63 needs the full ten.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            /// <summary>
            /// There is no initializer, so Account stays null until it is set or read from the
            /// wire, unlike PassIcon below, which starts empty.
            /// </summary>
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account
            {
                get { return _Account; }
                set { _Account = value; }
            }
            private uint _Icon;
            [ProtoMember(3, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return _Icon; }
                set { _Icon = value; }
            }
            private uint _Sex;
            [ProtoMember(4, IsRequired = true, Name="Sex", DataFormat = DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            private uint _BeKillNum;
            [ProtoMember(5, IsRequired = true, Name="BeKillNum", DataFormat = DataFormat.TwosComplement)]
            public uint BeKillNum
            {
                get { return _BeKillNum; }
                set { _BeKillNum = value; }
            }
            private uint _State;
            [ProtoMember(6, IsRequired = true, Name="State", DataFormat = DataFormat.TwosComplement)]
            public uint State
            {
                get { return _State; }
                set { _State = value; }
            }
            /// <summary>
            /// The empty-string initializer matches the [DefaultValue("")] attribute. protobuf-net
            /// skips an optional member equal to its default, and an absent tag leaves the
            /// initializer in place, so an empty PassIcon and a missing one read back the same. If
            /// this initializer became null while the attribute stayed "", a sent empty string
            /// would not be written and would read back as null.
            /// </summary>
            private string _PassIcon = string.Empty;
            [DefaultValue("")]
            [ProtoMember(7, IsRequired = false, Name="PassIcon", DataFormat = DataFormat.Default)]
            public string PassIcon
            {
                get { return _PassIcon; }
                set { _PassIcon = value; }
            }
            /// <summary>
            /// A uint field already starts at 0, which equals default(uint). An unset RelType is
            /// therefore never sent, and an absent tag 8 reads back as 0.
            /// </summary>
            private uint _RelType;
            [DefaultValue(default(uint))]
            [ProtoMember(8, IsRequired = false, Name="RelType", DataFormat = DataFormat.TwosComplement)]
            public uint RelType
            {
                get { return _RelType; }
                set { _RelType = value; }
            }
            /// <summary>
            /// This store for undeclared fields is created lazily. Messages without unknown tags
            /// keep it null, and it belongs to this row alone.
            /// </summary>
            private IExtension extensionObject;
            /// <summary>
            /// This is an explicit interface implementation, so it is reachable only through an
            /// IExtensible reference. Extensible.GetExtensionObject allocates the store only when
            /// createIfMissing is true.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        /// <summary>
        /// This store is separate from each BlackUser's. Unknown tags inside a row stay on that
        /// row, and unknown top-level tags stay here.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A flat counter message. Tags 1 to 8 are required and always written, while tags 9 to 15 are
    /// written only when they are non-zero or non-null. Example: FollowNum = 300 encodes as the key
    /// byte 0x08 followed by the varint bytes 0xAC 0x02, while MsgAddNum = 0 adds no bytes.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetRelationStat")]
    public class RetRelationStat : IExtensible
    {
        public RetRelationStat() {}
        
        private uint _FollowNum;
        [ProtoMember(1, IsRequired = true, Name="FollowNum", DataFormat = DataFormat.TwosComplement)]
        public uint FollowNum
        {
            get { return _FollowNum; }
            set { _FollowNum = value; }
        }
        private uint _FollowAddNum;
        [ProtoMember(2, IsRequired = true, Name="FollowAddNum", DataFormat = DataFormat.TwosComplement)]
        public uint FollowAddNum
        {
            get { return _FollowAddNum; }
            set { _FollowAddNum = value; }
        }
        private uint _FansNum;
        [ProtoMember(3, IsRequired = true, Name="FansNum", DataFormat = DataFormat.TwosComplement)]
        public uint FansNum
        {
            get { return _FansNum; }
            set { _FansNum = value; }
        }
        private uint _FansAddNum;
        [ProtoMember(4, IsRequired = true, Name="FansAddNum", DataFormat = DataFormat.TwosComplement)]
        public uint FansAddNum
        {
            get { return _FansAddNum; }
            set { _FansAddNum = value; }
        }
        private uint _BlackNum;
        /// <summary>
        /// Because BlackNum is required, a zero still costs two bytes: the key 0x28 for tag 5
        /// followed by 0x00.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name="BlackNum", DataFormat = DataFormat.TwosComplement)]
        public uint BlackNum
        {
            get { return _BlackNum; }
            set { _BlackNum = value; }
        }
        private uint _BlackAddNum;
        [ProtoMember(6, IsRequired = true, Name="BlackAddNum", DataFormat = DataFormat.TwosComplement)]
        public uint BlackAddNum
        {
            get { return _BlackAddNum; }
            set { _BlackAddNum = value; }
        }
        private uint _StarNum;
        [ProtoMember(7, IsRequired = true, Name="StarNum", DataFormat = DataFormat.TwosComplement)]
        public uint StarNum
        {
            get { return _StarNum; }
            set { _StarNum = value; }
        }
        private uint _StarAddNum;
        [ProtoMember(8, IsRequired = true, Name="StarAddNum", DataFormat = DataFormat.TwosComplement)]
        public uint StarAddNum
        {
            get { return _StarAddNum; }
            set { _StarAddNum = value; }
        }
        /// <summary>
        /// The explicit default(uint) initializer behaves like no initializer at all, which is what
        /// BansNum and FriendNum use. Both forms start at 0, matching the [DefaultValue] attribute.
        /// </summary>
        private uint _MsgAddNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(9, IsRequired = false, Name="MsgAddNum", DataFormat = DataFormat.TwosComplement)]
        public uint MsgAddNum
        {
            get { return _MsgAddNum; }
            set { _MsgAddNum = value; }
        }
        private uint _BansNum;
        [DefaultValue(default(uint))]
        [ProtoMember(10, IsRequired = false, Name="BansNum", DataFormat = DataFormat.TwosComplement)]
        public uint BansNum
        {
            get { return _BansNum; }
            set { _BansNum = value; }
        }
        private uint _BansAddNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(11, IsRequired = false, Name="BansAddNum", DataFormat = DataFormat.TwosComplement)]
        public uint BansAddNum
        {
            get { return _BansAddNum; }
            set { _BansAddNum = value; }
        }
        private uint _FriendNum;
        [DefaultValue(default(uint))]
        [ProtoMember(12, IsRequired = false, Name="FriendNum", DataFormat = DataFormat.TwosComplement)]
        public uint FriendNum
        {
            get { return _FriendNum; }
            set { _FriendNum = value; }
        }
        /// <summary>
        /// SnsMsg is a nested message, written as a length-delimited sub-record under tag 13. Its
        /// default is null, so it is omitted when unset and reads back as null when the sender
        /// leaves it out, and readers must check for null before touching its counters.
        /// </summary>
        private SnsDynamicMsg _SnsMsg = null;
        [DefaultValue(null)]
        [ProtoMember(13, IsRequired = false, Name="SnsMsg", DataFormat = DataFormat.Default)]
        public SnsDynamicMsg SnsMsg
        {
            get { return _SnsMsg; }
            set { _SnsMsg = value; }
        }
        /// <summary>
        /// CorpMsg works the same way as SnsMsg. Null means tag 14 was absent, and any non-null
        /// value is written as an embedded record, even if that record is empty.
        /// </summary>
        private CorpDynamicMsg _CorpMsg = null;
        [DefaultValue(null)]
        [ProtoMember(14, IsRequired = false, Name="CorpMsg", DataFormat = DataFormat.Default)]
        public CorpDynamicMsg CorpMsg
        {
            get { return _CorpMsg; }
            set { _CorpMsg = value; }
        }
        /// <summary>
        /// Tag 15 is the highest tag whose key still fits in one byte: (15 &lt;&lt; 3) | 0 = 120. A
        /// new member numbered 16 or above needs a two-byte key.
        /// </summary>
        private uint _Reward = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(15, IsRequired = false, Name="Reward", DataFormat = DataFormat.TwosComplement)]
        public uint Reward
        {
            get { return _Reward; }
            set { _Reward = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// This message is embedded in RetRelationStat.SnsMsg. Every counter is optional with a default
    /// of 0, so an instance with all counters at zero serializes to no bytes. The parent then
    /// writes only the key 0x6A (tag 13, length-delimited) and the length byte 0x00.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="SnsDynamicMsg")]
    public class SnsDynamicMsg : IExtensible
    {
        public SnsDynamicMsg() {}
        
        private uint _LoveNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(1, IsRequired = false, Name="LoveNum", DataFormat = DataFormat.TwosComplement)]
        public uint LoveNum
        {
            get { return _LoveNum; }
            set { _LoveNum = value; }
        }
        private uint _FollowNum = default(uint);
        /// <summary>
        /// Tag numbers are scoped to each message, so this FollowNum at tag 2 is unrelated to
        /// RetRelationStat.FollowNum at tag 1.
        /// </summary>
        [DefaultValue(default(uint))]
        [ProtoMember(2, IsRequired = false, Name="FollowNum", DataFormat = DataFormat.TwosComplement)]
        public uint FollowNum
        {
            get { return _FollowNum; }
            set { _FollowNum = value; }
        }
        private uint _LeaveMsgNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(3, IsRequired = false, Name="LeaveMsgNum", DataFormat = DataFormat.TwosComplement)]
        public uint LeaveMsgNum
        {
            get { return _LeaveMsgNum; }
            set { _LeaveMsgNum = value; }
        }
        /// <summary>
        /// Like the other counters here, StarPhoneNum is sent only when non-zero and reads back as
        /// 0 when its tag is absent.
        /// </summary>
        private uint _StarPhoneNum = default(uint);
        [DefaultValue(default(uint))]
        [ProtoMember(4, IsRequired = false, Name="StarPhoneNum", DataFormat = DataFormat.TwosComplement)]
        public uint StarPhoneNum
        {
            get { return _StarPhoneNum; }
            set { _StarPhoneNum = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Holds one flag row per id under tag 1. Rows keep their wire order, and nothing in this class
    /// pairs them with a request or removes duplicate ids.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetCheckFollows")]
    public class RetCheckFollows : IExtensible
    {
        public RetCheckFollows() {}
        
        /// <summary>
        /// The list follows the same get-only pattern as RetBlackList.players: decoded rows are
        /// appended, and the list is never null.
        /// </summary>
        private readonly List<RetCheckFollows.FollowFlag> _Follows = new List<RetCheckFollows.FollowFlag>();
        [ProtoMember(1, Name="Follows", DataFormat = DataFormat.Default)]
        public List<RetCheckFollows.FollowFlag> Follows
        {
            get { return _Follows; }
        }

        [global::System.Serializable, ProtoContract(Name="FollowFlag")]
        public class FollowFlag : IExtensible
        {
            public FollowFlag() {}
            
            private ulong _Id;
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private bool _IsFollow;
            /// <summary>
            /// DataFormat.Default for a bool is a one-byte varint, 0 or 1. Because IsFollow is
            /// required, false is written explicitly rather than implied by a missing tag.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name="IsFollow", DataFormat = DataFormat.Default)]
            public bool IsFollow
            {
                get { return _IsFollow; }
                set { _IsFollow = value; }
            }
            private uint _FType = default(uint);
            /// <summary>
            /// FType is optional with a default of 0. A row whose FType is 0 omits tag 3, and such
            /// a row reads back indistinguishable from one sent without it.
            /// </summary>
            [DefaultValue(default(uint))]
            [ProtoMember(3, IsRequired = false, Name="FType", DataFormat = DataFormat.TwosComplement)]
            public uint FType
            {
                get { return _FType; }
                set { _FType = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A ranking reply whose Players rows are kept in the order they were decoded. No sorting or
    /// position numbering happens in this class.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetEatNumRankList")]
    public class RetEatNumRankList : IExtensible
    {
        public RetEatNumRankList() {}
        
        /// <summary>
        /// Rows are added by the serializer or by callers through the Players getter. The list
        /// reference itself never changes.
        /// </summary>
        private readonly List<RetEatNumRankList.EatUser> _Players = new List<RetEatNumRankList.EatUser>();
        [ProtoMember(1, Name="Players", DataFormat = DataFormat.Default)]
        public List<RetEatNumRankList.EatUser> Players
        {
            get { return _Players; }
        }

        /// <summary>
        /// EatUser shares the layout of tags 1 to 4 and 7 with the other ranking rows. Tags 5 and 6
        /// hold its two uint counters, both required.
        /// </summary>
        [global::System.Serializable, ProtoContract(Name="EatUser")]
        public class EatUser : IExtensible
        {
            public EatUser() {}
            
            private ulong _Id;
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account
            {
                get { return _Account; }
                set { _Account = value; }
            }
            private uint _Icon;
            [ProtoMember(3, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return _Icon; }
                set { _Icon = value; }
            }
            private uint _Sex;
            [ProtoMember(4, IsRequired = true, Name="Sex", DataFormat = DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            private uint _IncEatNum;
            [ProtoMember(5, IsRequired = true, Name="IncEatNum", DataFormat = DataFormat.TwosComplement)]
            public uint IncEatNum
            {
                get { return _IncEatNum; }
                set { _IncEatNum = value; }
            }
            private uint _AllEatNum;
            [ProtoMember(6, IsRequired = true, Name="AllEatNum", DataFormat = DataFormat.TwosComplement)]
            public uint AllEatNum
            {
                get { return _AllEatNum; }
                set { _AllEatNum = value; }
            }
            /// <summary>
            /// PassIcon follows the same empty-string default pattern as BlackUser.PassIcon, so an
            /// empty value and a missing one decode alike.
            /// </summary>
            private string _PassIcon = string.Empty;
            [DefaultValue("")]
            [ProtoMember(7, IsRequired = false, Name="PassIcon", DataFormat = DataFormat.Default)]
            public string PassIcon
            {
                get { return _PassIcon; }
                set { _PassIcon = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Same wire layout as RetEatNumRankList, but with FansUser rows. The row types are distinct
    /// classes, so moving a row between these lists means copying its fields.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetFansNumRankList")]
    public class RetFansNumRankList : IExtensible
    {
        public RetFansNumRankList() {}
        
        private readonly List<RetFansNumRankList.FansUser> _Players = new List<RetFansNumRankList.FansUser>();
        [ProtoMember(1, Name="Players", DataFormat = DataFormat.Default)]
        public List<RetFansNumRankList.FansUser> Players
        {
            get { return _Players; }
        }

        /// <summary>
        /// FansUser uses the same tag numbers and types as EatUser. Only the names of tags 5 and 6
        /// differ, so the bytes of one row type decode cleanly as the other.
        /// </summary>
        [global::System.Serializable, ProtoContract(Name="FansUser")]
        public class FansUser : IExtensible
        {
            public FansUser() {}
            
            private ulong _Id;
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account
            {
                get { return _Account; }
                set { _Account = value; }
            }
            private uint _Icon;
            [ProtoMember(3, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return _Icon; }
                set { _Icon = value; }
            }
            private uint _Sex;
            [ProtoMember(4, IsRequired = true, Name="Sex", DataFormat = DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            private uint _IncFanNum;
            [ProtoMember(5, IsRequired = true, Name="IncFanNum", DataFormat = DataFormat.TwosComplement)]
            public uint IncFanNum
            {
                get { return _IncFanNum; }
                set { _IncFanNum = value; }
            }
            private uint _AllFanNum;
            [ProtoMember(6, IsRequired = true, Name="AllFanNum", DataFormat = DataFormat.TwosComplement)]
            public uint AllFanNum
            {
                get { return _AllFanNum; }
                set { _AllFanNum = value; }
            }
            private string _PassIcon = string.Empty;
            [DefaultValue("")]
            [ProtoMember(7, IsRequired = false, Name="PassIcon", DataFormat = DataFormat.Default)]
            public string PassIcon
            {
                get { return _PassIcon; }
                set { _PassIcon = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Another ranking reply with the same structure. StarsUser rows carry their two counters at
    /// tags 5 and 6.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetStarsNumRankList")]
    public class RetStarsNumRankList : IExtensible
    {
        public RetStarsNumRankList() {}
        
        private readonly List<RetStarsNumRankList.StarsUser> _Players = new List<RetStarsNumRankList.StarsUser>();
        [ProtoMember(1, Name="Players", DataFormat = DataFormat.Default)]
        public List<RetStarsNumRankList.StarsUser> Players
        {
            get { return _Players; }
        }

        /// <summary>
        /// The required fields 1 to 6 are written even when zero. PassIcon at tag 7 is written only
        /// when it is non-empty.
        /// </summary>
        [global::System.Serializable, ProtoContract(Name="StarsUser")]
        public class StarsUser : IExtensible
        {
            public StarsUser() {}
            
            private ulong _Id;
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account
            {
                get { return _Account; }
                set { _Account = value; }
            }
            private uint _Icon;
            [ProtoMember(3, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return _Icon; }
                set { _Icon = value; }
            }
            private uint _Sex;
            [ProtoMember(4, IsRequired = true, Name="Sex", DataFormat = DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            private uint _IncStarNum;
            [ProtoMember(5, IsRequired = true, Name="IncStarNum", DataFormat = DataFormat.TwosComplement)]
            public uint IncStarNum
            {
                get { return _IncStarNum; }
                set { _IncStarNum = value; }
            }
            private uint _AllStarNum;
            [ProtoMember(6, IsRequired = true, Name="AllStarNum", DataFormat = DataFormat.TwosComplement)]
            public uint AllStarNum
            {
                get { return _AllStarNum; }
                set { _AllStarNum = value; }
            }
            private string _PassIcon = string.Empty;
            [DefaultValue("")]
            [ProtoMember(7, IsRequired = false, Name="PassIcon", DataFormat = DataFormat.Default)]
            public string PassIcon
            {
                get { return _PassIcon; }
                set { _PassIcon = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A repeated ulong field without IsPacked, so every id is written with its own key. Example:
    /// ids 1 and 300 encode as 08 01 08 AC 02.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetFriendIdList")]
    public class RetFriendIdList : IExtensible
    {
        public RetFriendIdList() {}
        
        /// <summary>
        /// Being readonly and get-only, the list starts empty. A reply with no ids leaves it empty
        /// rather than null.
        /// </summary>
        private readonly List<ulong> _Players = new List<ulong>();
        [ProtoMember(1, Name="Players", DataFormat = DataFormat.TwosComplement)]
        public List<ulong> Players
        {
            get { return _Players; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Two required strings that start as null. Each is written as a length prefix followed by
    /// UTF-8 bytes under tags 1 and 2.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetTeamAddr")]
    public class RetTeamAddr : IExtensible
    {
        public RetTeamAddr() {}
        
        private string _Address;
        [ProtoMember(1, IsRequired = true, Name="Address", DataFormat = DataFormat.Default)]
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        private string _Key;
        [ProtoMember(2, IsRequired = true, Name="Key", DataFormat = DataFormat.Default)]
        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A single required uint at tag 1, so even OpenTime = 0 serializes as the two bytes 08 00.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="ReqCheckTeam")]
    public class ReqCheckTeam : IExtensible
    {
        public ReqCheckTeam() {}
        
        private uint _OpenTime;
        [ProtoMember(1, IsRequired = true, Name="OpenTime", DataFormat = DataFormat.TwosComplement)]
        public uint OpenTime
        {
            get { return _OpenTime; }
            set { _OpenTime = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A ranking reply whose LevelUser rows are appended under tag 1 in decode order, as in the
    /// other ranking lists.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="RetGLevelRankList")]
    public class RetGLevelRankList : IExtensible
    {
        public RetGLevelRankList() {}
        
        private readonly List<RetGLevelRankList.LevelUser> _Players = new List<RetGLevelRankList.LevelUser>();
        [ProtoMember(1, Name="Players", DataFormat = DataFormat.Default)]
        public List<RetGLevelRankList.LevelUser> Players
        {
            get { return _Players; }
        }

        /// <summary>
        /// LevelUser skips tag 5: its numbers run 1 to 4 and then 6 to 9. A field 5 from the sender
        /// lands in this row's extension object instead of a property.
        /// </summary>
        [global::System.Serializable, ProtoContract(Name="LevelUser")]
        public class LevelUser : IExtensible
        {
            public LevelUser() {}
            
            private ulong _Id;
            [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private string _Account;
            [ProtoMember(2, IsRequired = true, Name="Account", DataFormat = DataFormat.Default)]
            public string Account
            {
                get { return _Account; }
                set { _Account = value; }
            }
            private uint _Icon;
            [ProtoMember(3, IsRequired = true, Name="Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return _Icon; }
                set { _Icon = value; }
            }
            private uint _Sex;
            [ProtoMember(4, IsRequired = true, Name="Sex", DataFormat = DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            private uint _Level;
            /// <summary>
            /// Level sits at tag 6, not 5. Giving a new member tag 5 would make it decode whatever
            /// the sender writes under that number.
            /// </summary>
            [ProtoMember(6, IsRequired = true, Name="Level", DataFormat = DataFormat.TwosComplement)]
            public uint Level
            {
                get { return _Level; }
                set { _Level = value; }
            }
            private uint _Stars;
            [ProtoMember(7, IsRequired = true, Name="Stars", DataFormat = DataFormat.TwosComplement)]
            public uint Stars
            {
                get { return _Stars; }
                set { _Stars = value; }
            }
            private string _PassIcon = string.Empty;
            [DefaultValue("")]
            [ProtoMember(8, IsRequired = false, Name="PassIcon", DataFormat = DataFormat.Default)]
            public string PassIcon
            {
                get { return _PassIcon; }
                set { _PassIcon = value; }
            }
            private uint _Location;
            /// <summary>
            /// Location is optional with a default of 0, so a row with Location 0 omits tag 9, and
            /// an absent tag reads back as 0.
            /// </summary>
            [DefaultValue(default(uint))]
            [ProtoMember(9, IsRequired = false, Name="Location", DataFormat = DataFormat.TwosComplement)]
            public uint Location
            {
                get { return _Location; }
                set { _Location = value; }
            }
            /// <summary>
            /// This store belongs to each LevelUser row. It is where the undeclared tag 5, or any
            /// other unknown tag, is kept.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        /// <summary>
        /// The top-level store for RetGLevelRankList. It receives unknown tags outside the rows,
        /// and it stays null until protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
