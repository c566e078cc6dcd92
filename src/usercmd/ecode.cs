/*
 * Defines the protobuf-net message contracts in the usercmd namespace that the program serializes
 * to and from the protocol buffers wire format. They cover a money-state reply, a ranked user
 * list, corp records, member and invitation lists, rights and code messages, a join-state message
 * and an envelope-check reply. Several messages nest others: RetLoveNumRankList holds LoveUser
 * entries, RetCorpDetail carries a CorpInfo plus an optional CreateCorpSchedule,
 * RetCorpMembersList holds CorpUser entries and CorpInviting holds InvitingItem entries. Each
 * class keeps plain backing fields behind properties and tags each property with a field number
 * that fixes its place on the wire. Each class also implements IExtensible, so unknown tags read
 * from the wire are kept per instance instead of being dropped.
 */
using System;
using System.Collections.Generic;

namespace usercmd
{
    /// <summary>
    /// Reply with three unsigned values. Only State is required, so ETime and EMoney may be missing
    /// on the wire and then stay 0 after reading.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"RetEMoneyState")]
    public class RetEMoneyState : ProtoBuf.IExtensible
    {
        private uint _State;
        private uint _ETime;
        private uint _EMoney;
        /// <summary>
        /// Holds any tags this class does not declare, so a message carrying extra fields can be
        /// read and written again without losing them. It stays null until protobuf-net asks for it
        /// with createIfMissing set to true.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Empty parameterless constructor. protobuf-net can build instances through it when
        /// reading, after the field initializers have set the starting values.
        /// </summary>
        public RetEMoneyState() { }

        /// <summary>
        /// IsRequired makes protobuf-net write tag 1 even when State is 0, so State is present in
        /// every message this class writes. TwosComplement on a uint is a plain varint, so 5 takes
        /// one byte and 300 takes two.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// DefaultValue(0) together with IsRequired false lets protobuf-net skip ETime when it is
        /// 0. A reader then gets no tag and keeps its own 0, so a sent 0 and an unsent field look
        /// the same.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ETime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint ETime
        {
            get { return _ETime; }
            set { _ETime = value; }
        }

        /// <summary>
        /// Same rule as ETime: an EMoney of 0 is not written and reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"EMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint EMoney
        {
            get { return _EMoney; }
            set { _EMoney = value; }
        }

        /// <summary>
        /// Explicit interface member called by protobuf-net. It passes the field by ref, so the
        /// shared helper can create the extension object on first need and store it here. When
        /// createIfMissing is false and nothing has been stored yet, the helper hands back null.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply holding one repeated field of LoveUser entries. Protocol buffers keep repeated entries
    /// in the order they were written, and no field holds a position, so a receiver that needs a
    /// rank takes it from the list index.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RetLoveNumRankList")]
    public class RetLoveNumRankList : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// List entry with six required fields (tags 1 to 6), which are written even at their
        /// defaults, and two optional ones. Its tag numbers belong to LoveUser alone, so tag 1 here
        /// does not clash with tag 1 of the enclosing list.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoveUser")]
        public class LoveUser : global::ProtoBuf.IExtensible
        {
            private ulong _Id;
            /// <summary>
            /// No initializer, so a new LoveUser holds null here until Account is set, unlike
            /// _PassIcon, which starts as an empty string.
            /// </summary>
            private string _Account;
            private uint _Icon;
            private uint _Sex;
            private uint _Location;
            private uint _AllLoveNum;
            /// <summary>
            /// Starts as the empty string, matching the DefaultValue on PassIcon, so a fresh entry
            /// writes no tag 7 unless a non-empty value is set.
            /// </summary>
            private string _PassIcon = "";
            private uint _AddLoveNum;
            private global::ProtoBuf.IExtension extensionObject;

            /// <summary>
            /// A ulong written as a varint. Small ids take a byte or two, while values of 2^63 and
            /// above take the full ten bytes.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public ulong Id
            {
                get { return _Id; }
                set { _Id = value; }
            }

            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Account", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Account
            {
                get { return _Account; }
                set { _Account = value; }
            }

            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint Icon
            {
                get { return _Icon; }
                set { _Icon = value; }
            }

            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"Sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }

            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"Location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint Location
            {
                get { return _Location; }
                set { _Location = value; }
            }

            /// <summary>
            /// Required, so AllLoveNum is written even when it is 0. The optional AddLoveNum below
            /// is skipped at 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"AllLoveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint AllLoveNum
            {
                get { return _AllLoveNum; }
                set { _AllLoveNum = value; }
            }

            /// <summary>
            /// While PassIcon equals the empty string it is left off the wire, and a reader that
            /// gets no tag 7 keeps the empty string from the initializer rather than null.
            /// </summary>
            [global::System.ComponentModel.DefaultValue("")]
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"PassIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string PassIcon
            {
                get { return _PassIcon; }
                set { _PassIcon = value; }
            }

            /// <summary>
            /// Optional counter, omitted when 0. A reader cannot tell a sent 0 from a missing
            /// field.
            /// </summary>
            [global::System.ComponentModel.DefaultValue(default(uint))]
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"AddLoveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint AddLoveNum
            {
                get { return _AddLoveNum; }
                set { _AddLoveNum = value; }
            }

            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }


        /// <summary>
        /// The list is created once and is readonly, which is why Players has no setter.
        /// protobuf-net adds decoded entries to this existing list, so merging into an instance
        /// that already holds entries appends to them rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LoveUser> _Players = new global::System.Collections.Generic.List<LoveUser>();
        /// <summary>
        /// Not required: an empty list writes nothing at all. A reader still sees an empty list,
        /// not null, because the field initializer runs when the instance is built.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"Players", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LoveUser> Players
        {
            get { return _Players; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Message with a single optional counter. When CorpInvitNum is 0 the message is written with
    /// no fields.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"CorpDynamicMsg")]
    public class CorpDynamicMsg : ProtoBuf.IExtensible
    {
        private uint _CorpInvitNum;
        private global::ProtoBuf.IExtension extensionObject;

        public CorpDynamicMsg() { }

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"CorpInvitNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint CorpInvitNum
        {
            get { return _CorpInvitNum; }
            set { _CorpInvitNum = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Record for one corp. CorpId, Status, Name and Leader are required and written even at their
    /// defaults, while the other nine fields are optional and skipped when they hold their starting
    /// values.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"CorpInfo")]
    public class CorpInfo : ProtoBuf.IExtensible
    {
        public CorpInfo()
        {
        }

        private ulong _CorpId;
        /// <summary>
        /// An int with TwosComplement: a negative Status is sign-extended to 64 bits on the wire,
        /// so -1 takes ten bytes while 1 takes one.
        /// </summary>
        private int _Status;
        /// <summary>
        /// No initializer, so Name starts null even though its tag is required. Logo and Desc below
        /// start as empty strings instead.
        /// </summary>
        private string _Name;
        private int _ClassicLogo;
        private string _Logo = "";
        private ulong _Leader;
        private int _InviteRight;
        private int _MaxMemCnt;
        private int _MemCnt;
        private string _Desc = "";
        private uint _IconBox;
        private uint _Level;
        private uint _Scores;
        private global::ProtoBuf.IExtension extensionObject;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CorpId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong CorpId
        {
            get { return _CorpId; }
            set { _CorpId = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Optional int, skipped at 0. Like Status, a negative value costs ten bytes when written.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ClassicLogo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ClassicLogo
        {
            get { return _ClassicLogo; }
            set { _ClassicLogo = value; }
        }
        
        /// <summary>
        /// Logo and ClassicLogo are independent fields; nothing here requires one when the other is
        /// set. Logo is skipped while it equals its empty-string start.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Logo", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Logo
        {
            get { return _Logo; }
            set { _Logo = value; }
        }

        /// <summary>
        /// Required ulong, written even when 0, and encoded the same way as CorpId.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"Leader", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong Leader
        {
            get { return _Leader; }
            set { _Leader = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"InviteRight", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int InviteRight
        {
            get { return _InviteRight; }
            set { _InviteRight = value; }
        }

        /// <summary>
        /// The setters accept any int, negatives included. Nothing here keeps MemCnt at or below
        /// MaxMemCnt, so a record such as 12 of 10 is stored and sent as given.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"MaxMemCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MaxMemCnt
        {
            get { return _MaxMemCnt; }
            set { _MaxMemCnt = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"MemCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MemCnt
        {
            get { return _MemCnt; }
            set { _MemCnt = value; }
        }

        /// <summary>
        /// Skipped on the wire while Desc equals the empty string it starts with.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"Desc", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        /// <summary>
        /// IconBox, Level and Scores are optional uints. Each one is omitted while it is 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"IconBox", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint IconBox
        {
            get { return _IconBox; }
            set { _IconBox = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"Scores", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Scores
        {
            get { return _Scores; }
            set { _Scores = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required counts and one optional string. The setters do not relate NowSignCnt to
    /// RequiredSignNum, so 3 of 5 and 6 of 5 are both kept as set.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"CreateCorpSchedule")]
    public class CreateCorpSchedule : ProtoBuf.IExtensible
    {
        private int _RequiredSignNum;
        private int _NowSignCnt;
        /// <summary>
        /// Starts empty to match its DefaultValue, so SignedAccount is only written once a
        /// non-empty value is assigned.
        /// </summary>
        private string _SignedAccount = "";
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Required ints, written even at 0. A negative value would take ten bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"RequiredSignNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RequiredSignNum
        {
            get { return _RequiredSignNum; }
            set { _RequiredSignNum = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"NowSignCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NowSignCnt
        {
            get { return _NowSignCnt; }
            set { _NowSignCnt = value; }
        }

        [global::System.ComponentModel.DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"SignedAccount", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SignedAccount
        {
            get { return _SignedAccount; }
            set { _SignedAccount = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply that nests a CorpInfo at tag 1 and an optional CreateCorpSchedule at tag 2, each
    /// encoded as a length-prefixed sub-message.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"RetCorpDetail")]
    public class RetCorpDetail : ProtoBuf.IExtensible
    {
        /// <summary>
        /// No initializer, so a new RetCorpDetail holds null here until CorpInfo is assigned.
        /// </summary>
        private CorpInfo _CorpInfo;
        /// <summary>
        /// Starts null, matching DefaultValue(null). While it stays null, tag 2 is not written, and
        /// a reader that gets no tag 2 keeps null, so null is how a receiver sees that no schedule
        /// was sent.
        /// </summary>
        private CreateCorpSchedule _CreateSchedule = null;
        private global::ProtoBuf.IExtension extensionObject;

        public RetCorpDetail() { }

        /// <summary>
        /// For a class-typed property, DataFormat.Default makes protobuf-net write the CorpInfo as
        /// a nested message with its own tag numbering.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CorpInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public CorpInfo CorpInfo
        {
            get { return _CorpInfo; }
            set { _CorpInfo = value; }
        }


        [global::System.ComponentModel.DefaultValue(null)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"CreateSchedule", DataFormat = ProtoBuf.DataFormat.Default)]
        public CreateCorpSchedule CreateSchedule
        {
            get { return _CreateSchedule; }
            set { _CreateSchedule = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Member record in which eight fields are required and only PassIcon is optional. Account is
    /// declared first but carries tag 2, while Id carries tag 1; the tag numbers, not the
    /// declaration order, decide the wire layout.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"CorpUser")]
    public class CorpUser : ProtoBuf.IExtensible
    {
        private string _Account;
        private ulong _Id;
        private uint _Icon;
        private uint _Sex;
        /// <summary>
        /// Like _Account, this has no initializer, so Msg starts null. _PassIcon starts as the
        /// empty string.
        /// </summary>
        private string _Msg;
        private uint _State;
        private uint _Level;
        private uint _Scores;
        private string _PassIcon = "";
        private ProtoBuf.IExtension extensionObject;

        #region 构建函数
        public CorpUser()
        {
        }
        #endregion

        /// <summary>
        /// Required ulong varint. Values of 2^63 and above take ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Account", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Account
        {
            get { return _Account; }
            set { _Account = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Icon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"Sex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"Msg", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Msg
        {
            get { return _Msg; }
            set { _Msg = value; }
        }

        /// <summary>
        /// State, Level and Scores are required here, so they are written even at 0. In CorpInfo
        /// and InvitingItem, Level and Scores are optional.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"State", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint State
        {
            get { return _State; }
            set { _State = value; }
        }

        [ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        [ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"Scores", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Scores
        {
            get { return _Scores; }
            set { _Scores = value; }
        }

        /// <summary>
        /// Omitted while PassIcon equals the empty string set by its initializer.
        /// </summary>
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"PassIcon", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string PassIcon
        {
            get { return _PassIcon; }
            set { _PassIcon = value; }
        }

        global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply wrapping CorpUser entries in one repeated field, in the same pattern as
    /// RetLoveNumRankList.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"RetCorpMembersList")]
    public class RetCorpMembersList : ProtoBuf.IExtensible
    {
        public RetCorpMembersList()
        {

        }

        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Get-only. Entries are added through the returned list, and an empty list writes no tag
        /// 1.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"Players", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<CorpUser> Players
        {
            get { return _Players; }
        }

        /// <summary>
        /// Declared after the property, but the field initializer still runs before the constructor
        /// body, so Players never returns null.
        /// </summary>
        private readonly System.Collections.Generic.List<CorpUser> _Players = new System.Collections.Generic.List<CorpUser>();
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Invitation entry in which only CorpId and InviteType are required. The three strings start
    /// empty and the numbers at 0, so an item with only the required fields set writes just tags 1
    /// and 2.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"InvitingItem")]
    public class InvitingItem : ProtoBuf.IExtensible
    {
        public InvitingItem()
        {
        }

        private ulong _CorpId;
        private int _InviteType;
        private string _CorpName = "";
        private string _Account = "";
        private int _ClassicLogo;
        private string _Logo = "";
        /// <summary>
        /// Sex is an int here, whereas LoveUser and CorpUser declare it uint. For values of 0 and
        /// above, the varint bytes are the same.
        /// </summary>
        private int _Sex;
        /// <summary>
        /// A 64-bit signed value with TwosComplement. Positive values take as few bytes as they
        /// need, and negative ones take ten.
        /// </summary>
        private long _TTL;
        private uint _IconBox;
        private uint _Level;
        private uint _Scores;
        private global::ProtoBuf.IExtension extensionObject;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CorpId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong CorpId
        {
            get { return _CorpId; }
            set { _CorpId = value; }
        }

        /// <summary>
        /// Required int, written even when 0.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"InviteType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int InviteType
        {
            get { return _InviteType; }
            set { _InviteType = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"CorpName", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CorpName
        {
            get { return _CorpName; }
            set { _CorpName = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Account", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Account
        {
            get { return _Account; }
            set { _Account = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"ClassicLogo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ClassicLogo
        {
            get { return _ClassicLogo; }
            set { _ClassicLogo = value; }
        }
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Logo", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Logo
        {
            get { return _Logo; }
            set { _Logo = value; }
        }

        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Sex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }

        /// <summary>
        /// With DefaultValue(0L), a TTL of 0 is not written and reads back as 0.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"TTL", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long TTL
        {
            get { return _TTL; }
            set { _TTL = value; }
        }

        /// <summary>
        /// IconBox, Level and Scores repeat the optional pattern from CorpInfo and are skipped at
        /// 0.
        /// </summary>
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"IconBox", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint IconBox
        {
            get { return _IconBox; }
            set { _IconBox = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(uint))]
        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"Scores", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Scores
        {
            get { return _Scores; }
            set { _Scores = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs a repeated list of InvitingItem with a required TotalNum. The two are set
    /// independently, so for example two items can be sent with TotalNum 10.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"CorpInviting")]
    public class CorpInviting : ProtoBuf.IExtensible
    {
        public CorpInviting()
        {
        }

        private ProtoBuf.IExtension extensionObject;
        [ProtoBuf.ProtoMember(1, Name = @"Inviting", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<InvitingItem> Inviting
        {
            // Get-only, backed by a readonly list created at construction. Decoded items are
            // appended to it.
            get { return _Inviting; }
        }

        private readonly System.Collections.Generic.List<InvitingItem> _Inviting = new System.Collections.Generic.List<InvitingItem>();

        private int _TotalNum;
        /// <summary>
        /// Required, so TotalNum is written even when it is 0 and the list is empty.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"TotalNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TotalNum
        {
            get { return _TotalNum; }
            set { _TotalNum = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries one required unsigned value, written even when it is 0.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"UserPbeRight")]
    public class UserPbeRight : ProtoBuf.IExtensible
    {
        public UserPbeRight()
        {
        }

        private uint _Right;
        private global::ProtoBuf.IExtension extensionObject;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Right", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Right
        {
            get { return _Right; }
            set { _Right = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs a required string with a required unsigned value. Both tags are written even at their
    /// defaults.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"PbeCode")]
    public class PbeCode : ProtoBuf.IExtensible
    {
        public PbeCode()
        {
        }

        /// <summary>
        /// No initializer, so Code starts null until it is set.
        /// </summary>
        private string _Code;
        private uint _Right;
        private global::ProtoBuf.IExtension extensionObject;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Code", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Right", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Right
        {
            get { return _Right; }
            set { _Right = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Required State plus an optional LeaderId.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"YaoJoinGame")]
    public class YaoJoinGame : ProtoBuf.IExtensible
    {
        private uint _State;
        private ulong _LeaderId;
        private ProtoBuf.IExtension extensionObject;

        public YaoJoinGame() { }

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"State", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// LeaderId is omitted while it is 0, so a receiver cannot tell a LeaderId of 0 from one
        /// that was never sent.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"LeaderId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public ulong LeaderId
        {
            get { return _LeaderId; }
            set { _LeaderId = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply with two required fields: a bool and an unsigned count.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"RetCheckRedEnvelope")]
    public class RetCheckRedEnvelope : ProtoBuf.IExtensible
    {
        private bool _HaveEnv;
        private uint _UNum;
        private global::ProtoBuf.IExtension extensionObject;

        public RetCheckRedEnvelope() { }

        /// <summary>
        /// DataFormat.Default on a bool writes a one-byte varint of 0 or 1. Because the field is
        /// required, false is written too.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"HaveEnv", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool HaveEnv
        {
            get { return _HaveEnv; }
            set { _HaveEnv = value; }
        }

        /// <summary>
        /// Required, so UNum is written even when it is 0.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"UNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint UNum
        {
            get { return _UNum; }
            set { _UNum = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
