/*
 * Defines protobuf-net message contracts for replies that carry one user's detailed profile, a
 * room match list, a follow list and a fans list. Each class only holds data. The serializer reads
 * and writes properties by their ProtoMember tag numbers, so peers must agree on the tag, not on
 * the property name or the declaration order. Required members are written even when they hold
 * their zero value. Optional members with a DefaultValue are skipped when they equal it, and they
 * keep their field initializer when absent on read. Repeated members are get-only lists that the
 * serializer fills in place, and every class keeps unknown fields in its IExtensible extension
 * object so they survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace usercmd
{
    
    /// <summary>
    /// Profile reply for one user. Tags 1 to 14 are required and always written. Tags 15 to 44 are
    /// optional and left off the wire when they equal their declared default, which keeps the
    /// message small for sparse profiles.
    /// </summary>
    [Serializable, ProtoContract(Name=@"RetDetailInfo")]
    public class RetDetailInfo : ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// The backing fields below start at the CLR defaults: 0, false, or null for Account,
        /// Password and Sign. The optional strings declared further down start at "" instead.
        /// </summary>
        private ulong _Id;
        private string _Account;
        private string _Password;
        private uint _Icon;
        private uint _Location;
        private uint _Money;
        private string _Sign;
        private uint _Sex;
        private uint _PlayNum;
        private uint _FirstNum;
        private uint _KillNum;
        private uint _DeadNum;
        private bool _IsFollow;
        private bool _CanModify;
        private uint _FollowNum;
        private uint _FansNum;
        private uint _StarNum;
        private bool _ShowPos;
        private uint _Age;
        private uint _Level;
        private uint _Scores;
        private bool _IsBind;
        private uint _MaxLevel;
        private uint _MaxScores;
        private uint _IconBox;
        private uint _AudienceNum;
        private uint _LoveUseNum;
        private uint _LoveNum;
        private uint _OLState;
        private uint _AudienceTime;
        private uint _BanListNum;
        private bool _IsBanList;
        private uint _Flowers;
        private ulong _CorpId;
        private uint _MvpNum;
        private uint _NewLocation;
        
        /// <summary>
        /// TwosComplement on an unsigned type is a plain varint, with no zigzag step. The key byte
        /// for tag 1 as a varint is (1&lt;&lt;3)|0 = 0x08, so an Id of 1 goes out as 08 01.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        
        /// <summary>
        /// Default format for a string is a length prefix followed by UTF-8 bytes. Being required,
        /// tag 2 is written on every serialization of this message.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"Account", DataFormat = DataFormat.Default)]
        public string Account
        {
            get { return this._Account; }
            set { this._Account = value; }
        }
        
        /// <summary>
        /// Same length-prefixed string encoding as Account under tag 3. Any peer reading this
        /// message expects the value at this tag number.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"Password", DataFormat = DataFormat.Default)]
        public string Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }
        
        /// <summary>
        /// Varint encoding takes seven bits per byte, low group first. For example, 300 is
        /// 0b1_0010_1100, so it is sent as 0xAC (0x2C with the continuation bit set) followed by
        /// 0x02.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name=@"Icon", DataFormat = DataFormat.TwosComplement)]
        public uint Icon
        {
            get { return this._Icon; }
            set { this._Icon = value; }
        }
        
        [ProtoMember(5, IsRequired = true, Name=@"Location", DataFormat = DataFormat.TwosComplement)]
        public uint Location
        {
            get { return this._Location; }
            set { this._Location = value; }
        }
        
        /// <summary>
        /// Required, so a Money of 0 is still written as a key plus a single 00 byte rather than
        /// omitted.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name=@"Money", DataFormat = DataFormat.TwosComplement)]
        public uint Money
        {
            get { return this._Money; }
            set { this._Money = value; }
        }
        
        [ProtoMember(7, IsRequired = true, Name=@"Sign", DataFormat = DataFormat.Default)]
        public string Sign
        {
            get { return this._Sign; }
            set { this._Sign = value; }
        }
        
        [ProtoMember(8, IsRequired = true, Name=@"Sex", DataFormat = DataFormat.TwosComplement)]
        public uint Sex
        {
            get { return this._Sex; }
            set { this._Sex = value; }
        }
        
        /// <summary>
        /// PlayNum, FirstNum, KillNum and DeadNum at tags 9 to 12 are required uint counters with
        /// the same varint layout as Icon.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name=@"PlayNum", DataFormat = DataFormat.TwosComplement)]
        public uint PlayNum
        {
            get { return this._PlayNum; }
            set { this._PlayNum = value; }
        }
        
        [ProtoMember(10, IsRequired = true, Name=@"FirstNum", DataFormat = DataFormat.TwosComplement)]
        public uint FirstNum
        {
            get { return this._FirstNum; }
            set { this._FirstNum = value; }
        }
        
        [ProtoMember(11, IsRequired = true, Name=@"KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum
        {
            get { return this._KillNum; }
            set { this._KillNum = value; }
        }
        
        [ProtoMember(12, IsRequired = true, Name=@"DeadNum", DataFormat = DataFormat.TwosComplement)]
        public uint DeadNum
        {
            get { return this._DeadNum; }
            set { this._DeadNum = value; }
        }
        
        /// <summary>
        /// A bool is a varint 0 or 1. Because the member is required, false still appears on the
        /// wire as a zero byte instead of being dropped.
        /// </summary>
        [ProtoMember(13, IsRequired = true, Name=@"IsFollow", DataFormat = DataFormat.Default)]
        public bool IsFollow
        {
            get { return this._IsFollow; }
            set { this._IsFollow = value; }
        }
        
        [ProtoMember(14, IsRequired = true, Name=@"CanModify", DataFormat = DataFormat.Default)]
        public bool CanModify
        {
            get { return this._CanModify; }
            set { this._CanModify = value; }
        }
        
        /// <summary>
        /// First optional member. A value of 0 matches DefaultValue and is not written, and a
        /// reader that finds no tag 15 leaves the field at its initial 0. Tag 15 is the highest tag
        /// whose key still fits in one byte: (15&lt;&lt;3) = 120.
        /// </summary>
        [ProtoMember(15, IsRequired = false, Name=@"FollowNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint FollowNum
        {
            get { return this._FollowNum; }
            set { this._FollowNum = value; }
        }
        
        /// <summary>
        /// From tag 16 on, the key needs two bytes: (16&lt;&lt;3) = 128 encodes as 0x80 0x01. Each
        /// optional member at these tags therefore costs one extra byte when it is sent.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name=@"FansNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint FansNum
        {
            get { return this._FansNum; }
            set { this._FansNum = value; }
        }
        
        [ProtoMember(17, IsRequired = false, Name=@"StarNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint StarNum
        {
            get { return this._StarNum; }
            set { this._StarNum = value; }
        }
        
        /// <summary>
        /// Optional bool: false equals the default and is never sent, so only true reaches the
        /// wire.
        /// </summary>
        [ProtoMember(18, IsRequired = false, Name=@"ShowPos", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool ShowPos
        {
            get { return this._ShowPos; }
            set { this._ShowPos = value; }
        }
        
        /// <summary>
        /// The initializer "" matches DefaultValue(""), so an absent tag 19 reads back as "" rather
        /// than null. If the two ever differ, a value equal to DefaultValue would be skipped on
        /// write but come back as the initializer on read.
        /// </summary>
        private string _Email = "";
        [ProtoMember(19, IsRequired = false, Name=@"Email", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Email
        {
            get { return this._Email; }
            set { this._Email = value; }
        }
        
        /// <summary>
        /// Optional uint. Age, Level and Scores at tags 20 to 22 are each omitted at 0 and restored
        /// as 0 when missing.
        /// </summary>
        [ProtoMember(20, IsRequired = false, Name=@"Age", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Age
        {
            get { return this._Age; }
            set { this._Age = value; }
        }
        
        [ProtoMember(21, IsRequired = false, Name=@"Level", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Level
        {
            get { return this._Level; }
            set { this._Level = value; }
        }
        
        [ProtoMember(22, IsRequired = false, Name=@"Scores", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Scores
        {
            get { return this._Scores; }
            set { this._Scores = value; }
        }
        
        /// <summary>
        /// Optional bool. As with ShowPos, only true is written.
        /// </summary>
        [ProtoMember(23, IsRequired = false, Name=@"IsBind", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsBind
        {
            get { return this._IsBind; }
            set { this._IsBind = value; }
        }
        
        /// <summary>
        /// MaxLevel and MaxScores follow the same optional-uint rule: 0 is never sent.
        /// </summary>
        [ProtoMember(24, IsRequired = false, Name=@"MaxLevel", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint MaxLevel
        {
            get { return this._MaxLevel; }
            set { this._MaxLevel = value; }
        }
        
        [ProtoMember(25, IsRequired = false, Name=@"MaxScores", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint MaxScores
        {
            get { return this._MaxScores; }
            set { this._MaxScores = value; }
        }
        
        [ProtoMember(26, IsRequired = false, Name=@"IconBox", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint IconBox
        {
            get { return this._IconBox; }
            set { this._IconBox = value; }
        }
        /// <summary>
        /// Readonly list with no setter. The deserializer appends incoming elements to this
        /// existing instance, and callers fill it with Add rather than by assignment.
        /// </summary>
        private readonly List<uint> _IBoxList = new List<uint>();
        /// <summary>
        /// Not packed, so each element is written with its own key. The list [3, 300] becomes D8 01
        /// 03 D8 01 AC 02, where D8 01 is the two-byte key for tag 27. An empty list writes
        /// nothing, and element order is kept.
        /// </summary>
        [ProtoMember(27, Name=@"IBoxList", DataFormat = DataFormat.TwosComplement)]
        public List<uint> IBoxList
        {
            get { return this._IBoxList; }
        }

        /// <summary>
        /// Optional string initialized to "" to match its DefaultValue. An empty NewIcon is left
        /// off the wire.
        /// </summary>
        private string _NewIcon = "";
        [ProtoMember(28, IsRequired = false, Name=@"NewIcon", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string NewIcon
        {
            get { return this._NewIcon; }
            set { this._NewIcon = value; }
        }

        /// <summary>
        /// Same "" default pairing as NewIcon, under tag 29.
        /// </summary>
        private string _PassIcon = "";
        [ProtoMember(29, IsRequired = false, Name=@"PassIcon", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PassIcon
        {
            get { return this._PassIcon; }
            set { this._PassIcon = value; }
        }
        
        /// <summary>
        /// Optional uint. AudienceNum, LoveUseNum, LoveNum, OLState and AudienceTime at tags 30 to
        /// 35 all drop out at 0.
        /// </summary>
        [ProtoMember(30, IsRequired = false, Name=@"AudienceNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint AudienceNum
        {
            get { return this._AudienceNum; }
            set { this._AudienceNum = value; }
        }
        
        /// <summary>
        /// Optional string, sent only when non-empty and read back as "" when absent.
        /// </summary>
        private string _AudienceUrl = "";
        [ProtoMember(31, IsRequired = false, Name=@"AudienceUrl", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string AudienceUrl
        {
            get { return this._AudienceUrl; }
            set { this._AudienceUrl = value; }
        }
        
        [ProtoMember(32, IsRequired = false, Name=@"LoveUseNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint LoveUseNum
        {
            get { return this._LoveUseNum; }
            set { this._LoveUseNum = value; }
        }
        
        [ProtoMember(33, IsRequired = false, Name=@"LoveNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint LoveNum
        {
            get { return this._LoveNum; }
            set { this._LoveNum = value; }
        }
        
        [ProtoMember(34, IsRequired = false, Name=@"OLState", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint OLState
        {
            get { return this._OLState; }
            set { this._OLState = value; }
        }
        
        [ProtoMember(35, IsRequired = false, Name=@"AudienceTime", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint AudienceTime
        {
            get { return this._AudienceTime; }
            set { this._AudienceTime = value; }
        }
        
        
        /// <summary>
        /// Optional string under tag 36, with the same "" initializer and DefaultValue pairing as
        /// the other optional strings.
        /// </summary>
        private string _Remark = "";
        [ProtoMember(36, IsRequired = false, Name=@"Remark", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Remark
        {
            get { return this._Remark; }
            set { this._Remark = value; }
        }

        
        
        /// <summary>
        /// Optional uint. BanListNum is omitted at 0.
        /// </summary>
        [ProtoMember(37, IsRequired = false, Name=@"BanListNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint BanListNum
        {
            get { return this._BanListNum; }
            set { this._BanListNum = value; }
        }
        /// <summary>
        /// Optional bool. IsBanList is written only when true.
        /// </summary>
        [ProtoMember(38, IsRequired = false, Name=@"IsBanList", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsBanList
        {
            get { return this._IsBanList; }
            set { this._IsBanList = value; }
        }
        /// <summary>
        /// Optional uint. Flowers is omitted at 0.
        /// </summary>
        [ProtoMember(39, IsRequired = false, Name=@"Flowers", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Flowers
        {
            get { return this._Flowers; }
            set { this._Flowers = value; }
        }

        /// <summary>
        /// Optional string under tag 40, initialized to "" to match DefaultValue.
        /// </summary>
        private string _Position = "";
        [ProtoMember(40, IsRequired = false, Name=@"Position", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Position
        {
            get { return this._Position; }
            set { this._Position = value; }
        }
        /// <summary>
        /// Optional ulong varint. A CorpId of 0 is not sent, so a reader cannot tell 0 apart from
        /// an absent value.
        /// </summary>
        [ProtoMember(41, IsRequired = false, Name=@"CorpId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong CorpId
        {
            get { return this._CorpId; }
            set { this._CorpId = value; }
        }

        /// <summary>
        /// Optional string under tag 42, paired with CorpId above only by position in the class,
        /// not by any code.
        /// </summary>
        private string _CorpName = "";
        [ProtoMember(42, IsRequired = false, Name=@"CorpName", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CorpName
        {
            get { return this._CorpName; }
            set { this._CorpName = value; }
        }

        /// <summary>
        /// Optional uint. MvpNum is omitted at 0.
        /// </summary>
        [ProtoMember(43, IsRequired = false, Name=@"MvpNum", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint MvpNum
        {
            get { return this._MvpNum; }
            set { this._MvpNum = value; }
        }
        
        /// <summary>
        /// Tag 44 is the highest tag in this message. A new member needs a tag number not used
        /// above, or older readers will misread it.
        /// </summary>
        [ProtoMember(44, IsRequired = false, Name=@"NewLocation", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint NewLocation
        {
            get { return this._NewLocation; }
            set { this._NewLocation = value; }
        }
        
        /// <summary>
        /// Starts null and holds fields read with tags this class does not declare. It stays null
        /// until the serializer asks for it with createIfMissing set.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through IExtensible. The
        /// field is passed by ref so the library can create and store the buffer on demand. With
        /// createIfMissing false it returns whatever is already stored, possibly null.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Reply holding a list of match entries under a single repeated tag.
    /// </summary>
    [Serializable, ProtoContract(Name=@"RetRoomMatchList")]
    public class RetRoomMatchList : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Nested message type. Its tag numbers form their own space, so its tag 1 is unrelated to
        /// the outer class's tag 1.
        /// </summary>
        [Serializable, ProtoContract(Name=@"RoomMatchData")]
        public class RoomMatchData : ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// Unlike _PassIcon, the string fields here start as null.
            /// </summary>
            private ulong _Id;
            private string _Account;
            private uint _Sex;
            private string _NickName;
            private uint _Rank;
            private uint _KillNum;
            private uint _DeadNum;
            private string _PassIcon = "";
            private uint _Icon;
            
            /// <summary>
            /// Required ulong varint, encoded like RetDetailInfo.Id.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return this._Id; }
                set { this._Id = value; }
            }

            [ProtoMember(2, IsRequired = true, Name=@"Account", DataFormat = DataFormat.Default)]
            public string Account
            {
                get { return this._Account; }
                set { this._Account = value; }
            }
            
            [ProtoMember(3, IsRequired = true, Name=@"Sex", DataFormat = DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return this._Sex; }
                set { this._Sex = value; }
            }

            
            /// <summary>
            /// Required length-prefixed string under tag 4.
            /// </summary>
            [ProtoMember(4, IsRequired = true, Name=@"NickName", DataFormat = DataFormat.Default)]
            public string NickName
            {
                get { return this._NickName; }
                set { this._NickName = value; }
            }
            
            /// <summary>
            /// Required uint varint. Rank is written even when 0.
            /// </summary>
            [ProtoMember(5, IsRequired = true, Name=@"Rank", DataFormat = DataFormat.TwosComplement)]
            public uint Rank
            {
                get { return this._Rank; }
                set { this._Rank = value; }
            }

            [ProtoMember(6, IsRequired = true, Name=@"KillNum", DataFormat = DataFormat.TwosComplement)]
            public uint KillNum
            {
                get { return this._KillNum; }
                set { this._KillNum = value; }
            }
            
            [ProtoMember(7, IsRequired = true, Name=@"DeadNum", DataFormat = DataFormat.TwosComplement)]
            public uint DeadNum
            {
                get { return this._DeadNum; }
                set { this._DeadNum = value; }
            }

            /// <summary>
            /// The only optional member here. An empty PassIcon is skipped, and an absent one stays
            /// at the "" initializer.
            /// </summary>
            [ProtoMember(8, IsRequired = false, Name=@"PassIcon", DataFormat = DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string PassIcon
            {
                get { return this._PassIcon; }
                set { this._PassIcon = value; }
            }
            
            /// <summary>
            /// Required even though it sits after the optional tag 8. Declaration order has no
            /// effect on whether it is required or where its tag falls.
            /// </summary>
            [ProtoMember(9, IsRequired = true, Name=@"Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return this._Icon; }
                set { this._Icon = value; }
            }

            /// <summary>
            /// Per-entry store for unknown fields, managed the same way as in RetDetailInfo.
            /// </summary>
            private ProtoBuf.IExtension extensionObject;
            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }
        
        /// <summary>
        /// Readonly list filled in place by the deserializer, one RoomMatchData per incoming tag-1
        /// entry.
        /// </summary>
        private readonly List<RoomMatchData> _Datas = new List<RoomMatchData>();
        /// <summary>
        /// Each entry is written as a length-delimited sub-message with key 0x0A, which is tag 1
        /// with wire type 2. An empty list produces no bytes for this member.
        /// </summary>
        [ProtoMember(1, Name=@"Datas", DataFormat = DataFormat.Default)]
        public List<RoomMatchData> Datas
        {
            get { return this._Datas; }
        }
        
        /// <summary>
        /// Store for unknown top-level fields of the match list reply.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Reply listing RelationUser entries together with two optional coordinates.
    /// </summary>
    [Serializable, ProtoContract(Name=@"RetFollowList")]
    public class RetFollowList : ProtoBuf.IExtensible
    {
    
        /// <summary>
        /// Readonly list of RelationUser values that the deserializer appends to under tag 1.
        /// </summary>
        private readonly List<RelationUser> _Players = new List<RelationUser>();
        [ProtoMember(1, Name=@"Players", DataFormat = DataFormat.Default)]
        public List<RelationUser> Players
        {
            get { return this._Players; }
        }
        
        /// <summary>
        /// Optional double with default 0. A value of exactly 0 is not written, so a real 0 and an
        /// absent value read back the same.
        /// </summary>
        private double _MyLongi;
        [ProtoMember(2, IsRequired = false, Name=@"MyLongi", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double MyLongi
        {
            get { return this._MyLongi; }
            set { this._MyLongi = value; }
        }
        
        /// <summary>
        /// Same default-0 omission as MyLongi, under tag 3.
        /// </summary>
        private double _MyLati;
        [ProtoMember(3, IsRequired = false, Name=@"MyLati", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double MyLati
        {
            get { return this._MyLati; }
            set { this._MyLati = value; }
        }
        
        /// <summary>
        /// Store for unknown fields of the follow list reply.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Reply listing FanUser entries under the lowercase-named tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name=@"RetFansList")]
    public class RetFansList : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Nested entry message. Tags 1 to 5 are required and tags 6 to 8 are optional.
        /// </summary>
        [Serializable, ProtoContract(Name=@"FanUser")]
        public class FanUser : ProtoBuf.IExtensible
        {
        
            private ulong _Id;
            private string _Account;
            private uint _Icon;
            private uint _Sex;
            private uint _State;
            /// <summary>
            /// The only string here given a "" start value, matching its DefaultValue below.
            /// </summary>
            private string _PassIcon = "";
            private uint _IsNew;
            private uint _RelType;
            
            [ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return this._Id; }
                set { this._Id = value; }
            }

            
            [ProtoMember(2, IsRequired = true, Name=@"Account", DataFormat = DataFormat.Default)]
            public string Account
            {
                get { return this._Account; }
                set { this._Account = value; }
            }
            
            /// <summary>
            /// Required uint varint. Icon, Sex and State at tags 3 to 5 are written even when 0.
            /// </summary>
            [ProtoMember(3, IsRequired = true, Name=@"Icon", DataFormat = DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return this._Icon; }
                set { this._Icon = value; }
            }
            
            [ProtoMember(4, IsRequired = true, Name=@"Sex", DataFormat = DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return this._Sex; }
                set { this._Sex = value; }
            }
            
            [ProtoMember(5, IsRequired = true, Name=@"State", DataFormat = DataFormat.TwosComplement)]
            public uint State
            {
                get { return this._State; }
                set { this._State = value; }
            }
            
            /// <summary>
            /// Attribute order does not matter. DefaultValue applies to the member whether it is
            /// listed before or after ProtoMember.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            [ProtoMember(6, IsRequired = false, Name=@"PassIcon", DataFormat = DataFormat.Default)]
            public string PassIcon
            {
                get { return this._PassIcon; }
                set { this._PassIcon = value; }
            }
            
            /// <summary>
            /// Optional uint. IsNew is left off at 0.
            /// </summary>
            [ProtoMember(7, IsRequired = false, Name=@"IsNew", DataFormat = DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint IsNew
            {
                get { return this._IsNew; }
                set { this._IsNew = value; }
            }
            
            /// <summary>
            /// Optional uint. RelType is left off at 0 and read back as 0 when missing.
            /// </summary>
            [ProtoMember(8, IsRequired = false, Name=@"RelType", DataFormat = DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint RelType
            {
                get { return this._RelType; }
                set { this._RelType = value; }
            }

            /// <summary>
            /// Per-entry store for unknown fields.
            /// </summary>
            private ProtoBuf.IExtension extensionObject;
            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Readonly list that the serializer appends FanUser entries to.
        /// </summary>
        private readonly List<FanUser> _players = new List<FanUser>();
        /// <summary>
        /// The lowercase Name only affects the schema name. On the wire only tag 1 identifies the
        /// field.
        /// </summary>
        [ProtoMember(1, Name=@"players", DataFormat = DataFormat.Default)]
        public List<FanUser> players
        {
            get { return this._players; }
        }

        /// <summary>
        /// Store for unknown fields of the fans list reply, created only on request.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
    }
    
}
