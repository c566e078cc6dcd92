/*
 * Declares the protobuf-net contracts exchanged with the room server. They cover login and its
 * reply, scene loading and the snapshot, players joining, leaving, dying and respawning, rankings,
 * end results, the heartbeat and per-frame batches. Each class is a plain holder: scalars sit
 * behind get/set properties tagged with field numbers, repeated members are get-only lists the
 * serializer appends into, and an extension object keeps unknown fields through a decode and
 * re-encode. MsgPlayer is the shared player record nested in the scene, join and ranking messages.
 * FrameMsgSync bundles FrameMsg entries, each a message number plus encoded bytes.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace usercmd
{
    // 登录房间 (1)
    [global::System.Serializable, ProtoContract(Name="MsgLogin")]
    public class MsgLogin : IExtensible
    {
        /// <summary>
        /// A public parameterless constructor lets protobuf-net create the instance before it fills
        /// in decoded fields; every contract below keeps one for the same reason.
        /// </summary>
        public MsgLogin() {}

        /// <summary>
        /// Strings travel as length-prefixed UTF-8. The two sides must agree on tag numbers, not
        /// property names, so renaming a property leaves the bytes unchanged but renumbering a tag
        /// breaks older peers.
        /// </summary>
        private string _key;
        [ProtoMember(1, IsRequired = true, Name="key", DataFormat = DataFormat.Default)]
        public string key { get { return _key; } set { _key = value; } }
        private string _name;
        [ProtoMember(2, IsRequired = true, Name="name", DataFormat = DataFormat.Default)]
        public string name { get { return _name; } set { _name = value; } }
        private uint _carrer;
        /// <summary>
        /// IsRequired makes protobuf-net write carrer even when it is 0. TwosComplement is the
        /// plain varint, so 5 costs one byte and 200 costs two.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name="carrer", DataFormat = DataFormat.TwosComplement)]
        public uint carrer { get { return _carrer; } set { _carrer = value; } }

        /// <summary>
        /// Storage for fields this class does not declare. It stays null until protobuf-net calls
        /// with createIfMissing true, so a message with no unknown fields allocates nothing here.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit interface member, reachable only through IExtensible; unknown fields saved here
        /// are written back out when the object is serialized again.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 登录房间返回 (1), Address 为 UDP 地址 "ip:port"
    [global::System.Serializable, ProtoContract(Name="MsgLoginResult")]
    public class MsgLoginResult : IExtensible
    {
        public MsgLoginResult() {}

        private bool _ok;
        [ProtoMember(1, IsRequired = true, Name="ok", DataFormat = DataFormat.Default)]
        public bool ok { get { return _ok; } set { _ok = value; } }
        /// <summary>
        /// Address is a single string that the receiver has to split into host and port itself;
        /// nothing in this class parses or checks it.
        /// </summary>
        private string _Address;
        [ProtoMember(2, IsRequired = true, Name="Address", DataFormat = DataFormat.Default)]
        public string Address { get { return _Address; } set { _Address = value; } }
        /// <summary>
        /// conv is an unsigned varint: values up to 2^28 - 1 fit in four bytes, and larger ones
        /// take five.
        /// </summary>
        private uint _conv;
        [ProtoMember(3, IsRequired = true, Name="conv", DataFormat = DataFormat.TwosComplement)]
        public uint conv { get { return _conv; } set { _conv = value; } }
        /// <summary>
        /// A protobuf-net reader whose contract lacks tag 4 still decodes the message. If that
        /// contract is IExtensible like these, it keeps the unknown MapId bytes in its extension
        /// object.
        /// </summary>
        private uint _MapId;
        [ProtoMember(4, IsRequired = true, Name="MapId", DataFormat = DataFormat.TwosComplement)]
        public uint MapId { get { return _MapId; } set { _MapId = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 场景载入完成 (32)
    [global::System.Serializable, ProtoContract(Name="MsgLoadScene")]
    public class MsgLoadScene : IExtensible
    {
        public MsgLoadScene() {}

        private bool _ok;
        [ProtoMember(1, IsRequired = true, Name="ok", DataFormat = DataFormat.Default)]
        public bool ok { get { return _ok; } set { _ok = value; } }
        /// <summary>
        /// Repeated but not packed, so each id is written as its own tag byte plus varint. Skills
        /// [1, 2, 300] cost 2 + 2 + 3 = 7 bytes. An empty list writes nothing and decodes as an
        /// empty list, never null, because the field starts initialized.
        /// </summary>
        private readonly List<uint> _skills = new List<uint>();
        [ProtoMember(2, Name="skills", DataFormat = DataFormat.TwosComplement)]
        public List<uint> skills { get { return _skills; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 场景数据 (33)
    [global::System.Serializable, ProtoContract(Name="MsgSceneResult")]
    public class MsgSceneResult : IExtensible
    {
        public MsgSceneResult() {}

        /// <summary>
        /// Self is an embedded MsgPlayer, written as a length-prefixed sub-message under tag 1.
        /// </summary>
        private MsgPlayer _Self;
        [ProtoMember(1, IsRequired = true, Name="Self", DataFormat = DataFormat.Default)]
        public MsgPlayer Self { get { return _Self; } set { _Self = value; } }
        /// <summary>
        /// Tags 2 to 5 are repeated embedded messages. Each list keeps the order in which its
        /// entries were written, and an empty list adds no bytes at all.
        /// </summary>
        private readonly List<MsgPlayer> _Others = new List<MsgPlayer>();
        [ProtoMember(2, Name="Others", DataFormat = DataFormat.Default)]
        public List<MsgPlayer> Others { get { return _Others; } }
        private readonly List<MsgSceneItem> _Sitems = new List<MsgSceneItem>();
        [ProtoMember(3, Name="Sitems", DataFormat = DataFormat.Default)]
        public List<MsgSceneItem> Sitems { get { return _Sitems; } }
        private readonly List<MsgBomb> _Bombs = new List<MsgBomb>();
        [ProtoMember(4, Name="Bombs", DataFormat = DataFormat.Default)]
        public List<MsgBomb> Bombs { get { return _Bombs; } }
        private readonly List<MsgSceneObj> _Objs = new List<MsgSceneObj>();
        [ProtoMember(5, Name="Objs", DataFormat = DataFormat.Default)]
        public List<MsgSceneObj> Objs { get { return _Objs; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 房间中的玩家; Id 为房间内 id, Uid 为账号 id, 坐标 x100
    [global::System.Serializable, ProtoContract(Name="MsgPlayer")]
    public class MsgPlayer : IExtensible
    {
        public MsgPlayer() {}

        /// <summary>
        /// Id is a uint, the same type as MsgRemovePlayer.id and MsgDeath.Id, while the
        /// account-wide Uid below is a ulong.
        /// </summary>
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        /// <summary>
        /// As a ulong varint, a Uid with its top bit set takes the full ten bytes; small values
        /// take one or two.
        /// </summary>
        private ulong _Uid;
        [ProtoMember(2, IsRequired = true, Name="Uid", DataFormat = DataFormat.TwosComplement)]
        public ulong Uid { get { return _Uid; } set { _Uid = value; } }
        private string _name;
        [ProtoMember(3, IsRequired = true, Name="name", DataFormat = DataFormat.Default)]
        public string name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// tname is a uint, the same type as TeamRank.Tname in RetTeamRankList.
        /// </summary>
        private uint _tname;
        [ProtoMember(4, IsRequired = true, Name="tname", DataFormat = DataFormat.TwosComplement)]
        public uint tname { get { return _tname; } set { _tname = value; } }
        private uint _Carrer;
        [ProtoMember(5, IsRequired = true, Name="Carrer", DataFormat = DataFormat.TwosComplement)]
        public uint Carrer { get { return _Carrer; } set { _Carrer = value; } }
        private uint _KillNum;
        [ProtoMember(6, IsRequired = true, Name="KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum { get { return _KillNum; } set { _KillNum = value; } }
        /// <summary>
        /// Positions are fixed-point integers: a world x of 12.34 travels as 1234 and is read back
        /// by dividing by 100. With TwosComplement, a negative value such as -1234 is sign-extended
        /// to a 10-byte varint, against 2 bytes for 1234.
        /// </summary>
        private int _Realposx;
        [ProtoMember(7, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        /// <summary>
        /// Only x and z are carried; the record has no height coordinate.
        /// </summary>
        private int _Realposz;
        [ProtoMember(8, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }
        /// <summary>
        /// Bools go out as a one-byte varint, 0 or 1, and IsRequired means even false is written.
        /// </summary>
        private bool _BDead;
        [ProtoMember(9, IsRequired = true, Name="BDead", DataFormat = DataFormat.Default)]
        public bool BDead { get { return _BDead; } set { _BDead = value; } }
        private bool _IsSpeaked;
        [ProtoMember(10, IsRequired = true, Name="IsSpeaked", DataFormat = DataFormat.Default)]
        public bool IsSpeaked { get { return _IsSpeaked; } set { _IsSpeaked = value; } }
        /// <summary>
        /// BombNum and PowerNum are plain counts written as unsigned varints, always present
        /// because of IsRequired.
        /// </summary>
        private uint _BombNum;
        [ProtoMember(11, IsRequired = true, Name="BombNum", DataFormat = DataFormat.TwosComplement)]
        public uint BombNum { get { return _BombNum; } set { _BombNum = value; } }
        private uint _PowerNum;
        [ProtoMember(12, IsRequired = true, Name="PowerNum", DataFormat = DataFormat.TwosComplement)]
        public uint PowerNum { get { return _PowerNum; } set { _PowerNum = value; } }
        /// <summary>
        /// Buffs is the record's only list: repeated MsgStartBuff entries under tag 13, decoding to
        /// an empty list when no tag 13 arrives.
        /// </summary>
        private readonly List<MsgStartBuff> _Buffs = new List<MsgStartBuff>();
        [ProtoMember(13, Name="Buffs", DataFormat = DataFormat.Default)]
        public List<MsgStartBuff> Buffs { get { return _Buffs; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 玩家进入 (3)
    [global::System.Serializable, ProtoContract(Name="MsgAddPlayer")]
    public class MsgAddPlayer : IExtensible
    {
        public MsgAddPlayer() {}

        /// <summary>
        /// Wraps a single MsgPlayer, so a newcomer arrives in the same layout as entries in
        /// MsgSceneResult.Others.
        /// </summary>
        private MsgPlayer _player;
        [ProtoMember(1, IsRequired = true, Name="player", DataFormat = DataFormat.Default)]
        public MsgPlayer player { get { return _player; } set { _player = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 玩家离开 (4)
    [global::System.Serializable, ProtoContract(Name="MsgRemovePlayer")]
    public class MsgRemovePlayer : IExtensible
    {
        public MsgRemovePlayer() {}

        /// <summary>
        /// Carries only the uint room id, which matches MsgPlayer.Id in type; no Uid is sent.
        /// </summary>
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public uint id { get { return _id; } set { _id = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 排行 (2)
    [global::System.Serializable, ProtoContract(Name="MsgTop")]
    public class MsgTop : IExtensible
    {
        public MsgTop() {}

        /// <summary>
        /// WatchRoomNum and WatchMeNum are counts. This type does not define the unit of EndTime or
        /// whether Rank starts at 0 or 1.
        /// </summary>
        private uint _WatchRoomNum;
        [ProtoMember(1, IsRequired = true, Name="WatchRoomNum", DataFormat = DataFormat.TwosComplement)]
        public uint WatchRoomNum { get { return _WatchRoomNum; } set { _WatchRoomNum = value; } }
        private uint _WatchMeNum;
        [ProtoMember(2, IsRequired = true, Name="WatchMeNum", DataFormat = DataFormat.TwosComplement)]
        public uint WatchMeNum { get { return _WatchMeNum; } set { _WatchMeNum = value; } }
        private uint _Rank;
        [ProtoMember(3, IsRequired = true, Name="Rank", DataFormat = DataFormat.TwosComplement)]
        public uint Rank { get { return _Rank; } set { _Rank = value; } }
        private uint _KillNum;
        [ProtoMember(4, IsRequired = true, Name="KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum { get { return _KillNum; } set { _KillNum = value; } }
        private uint _EndTime;
        [ProtoMember(5, IsRequired = true, Name="EndTime", DataFormat = DataFormat.TwosComplement)]
        public uint EndTime { get { return _EndTime; } set { _EndTime = value; } }
        /// <summary>
        /// players reuses the full MsgPlayer record, so each ranking entry also carries position,
        /// buffs and the other player fields.
        /// </summary>
        private readonly List<MsgPlayer> _players = new List<MsgPlayer>();
        [ProtoMember(6, Name="players", DataFormat = DataFormat.Default)]
        public List<MsgPlayer> players { get { return _players; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 队伍排行 (45)
    [global::System.Serializable, ProtoContract(Name="RetTeamRankList")]
    public class RetTeamRankList : IExtensible
    {
        public RetTeamRankList() {}

        /// <summary>
        /// Holds the same kinds of values as MsgTop but numbered differently: EndTime is tag 1 here
        /// and tag 5 there. Bytes of one type must never be decoded as the other.
        /// </summary>
        private uint _EndTime;
        [ProtoMember(1, IsRequired = true, Name="EndTime", DataFormat = DataFormat.TwosComplement)]
        public uint EndTime { get { return _EndTime; } set { _EndTime = value; } }
        private uint _WatchRoomNum;
        [ProtoMember(2, IsRequired = true, Name="WatchRoomNum", DataFormat = DataFormat.TwosComplement)]
        public uint WatchRoomNum { get { return _WatchRoomNum; } set { _WatchRoomNum = value; } }
        private uint _WatchMeNum;
        [ProtoMember(3, IsRequired = true, Name="WatchMeNum", DataFormat = DataFormat.TwosComplement)]
        public uint WatchMeNum { get { return _WatchMeNum; } set { _WatchMeNum = value; } }
        /// <summary>
        /// Teams is a list of the nested TeamRank contract, each entry written as its own embedded
        /// message under tag 4.
        /// </summary>
        private readonly List<RetTeamRankList.TeamRank> _Teams = new List<RetTeamRankList.TeamRank>();
        [ProtoMember(4, Name="Teams", DataFormat = DataFormat.Default)]
        public List<RetTeamRankList.TeamRank> Teams { get { return _Teams; } }

        // 一个队伍: Tname 队伍名, Num 人数
        [global::System.Serializable, ProtoContract(Name="TeamRank")]
        public class TeamRank : IExtensible
        {
            public TeamRank() {}

            /// <summary>
            /// Tname is a uint like MsgPlayer.tname, and Num and KillNum are per-team totals as
            /// sent.
            /// </summary>
            private uint _Tname;
            [ProtoMember(1, IsRequired = true, Name="Tname", DataFormat = DataFormat.TwosComplement)]
            public uint Tname { get { return _Tname; } set { _Tname = value; } }
            private uint _Num;
            [ProtoMember(2, IsRequired = true, Name="Num", DataFormat = DataFormat.TwosComplement)]
            public uint Num { get { return _Num; } set { _Num = value; } }
            private uint _KillNum;
            [ProtoMember(3, IsRequired = true, Name="KillNum", DataFormat = DataFormat.TwosComplement)]
            public uint KillNum { get { return _KillNum; } set { _KillNum = value; } }

            /// <summary>
            /// The nested class keeps its own extension object, separate from the outer message's.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 房间结束 (11)
    [global::System.Serializable, ProtoContract(Name="MsgEndRoom")]
    public class MsgEndRoom : IExtensible
    {
        public MsgEndRoom() {}

        /// <summary>
        /// One EndPlayer per entry; the list is empty, not null, when the message carries none.
        /// </summary>
        private readonly List<EndPlayer> _players = new List<EndPlayer>();
        [ProtoMember(1, Name="players", DataFormat = DataFormat.Default)]
        public List<EndPlayer> players { get { return _players; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 结束时一个玩家的成绩; Location 为 国家<<16|城市
    [global::System.Serializable, ProtoContract(Name="EndPlayer")]
    public class EndPlayer : IExtensible
    {
        public EndPlayer() {}

        /// <summary>
        /// Uid is the account id, so results are keyed by account rather than by the room-scope id.
        /// </summary>
        private ulong _Uid;
        [ProtoMember(1, IsRequired = true, Name="Uid", DataFormat = DataFormat.TwosComplement)]
        public ulong Uid { get { return _Uid; } set { _Uid = value; } }
        private string _Name;
        [ProtoMember(2, IsRequired = true, Name="Name", DataFormat = DataFormat.Default)]
        public string Name { get { return _Name; } set { _Name = value; } }
        private uint _Rank;
        [ProtoMember(3, IsRequired = true, Name="Rank", DataFormat = DataFormat.TwosComplement)]
        public uint Rank { get { return _Rank; } set { _Rank = value; } }
        private uint _KillNum;
        [ProtoMember(4, IsRequired = true, Name="KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum { get { return _KillNum; } set { _KillNum = value; } }
        private uint _DeadNum;
        [ProtoMember(5, IsRequired = true, Name="DeadNum", DataFormat = DataFormat.TwosComplement)]
        public uint DeadNum { get { return _DeadNum; } set { _DeadNum = value; } }
        /// <summary>
        /// Money is unsigned, so it cannot carry a negative amount.
        /// </summary>
        private uint _Money;
        [ProtoMember(6, IsRequired = true, Name="Money", DataFormat = DataFormat.TwosComplement)]
        public uint Money { get { return _Money; } set { _Money = value; } }
        /// <summary>
        /// Country sits in the high 16 bits and city in the low 16. Country 3 and city 7 give
        /// 3&lt;&lt;16 | 7 = 196615, and Location &gt;&gt; 16 and Location &amp; 0xFFFF take them
        /// apart. A city above 65535 would spill into the country bits.
        /// </summary>
        private uint _Location;
        [ProtoMember(7, IsRequired = true, Name="Location", DataFormat = DataFormat.TwosComplement)]
        public uint Location { get { return _Location; } set { _Location = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 自己被炸死 (23)
    [global::System.Serializable, ProtoContract(Name="DeathBox")]
    public class DeathBox : IExtensible
    {
        public DeathBox() {}

        /// <summary>
        /// Id is a room-scope id. The killer is given by name only, unlike MsgDeath, which sends
        /// the killer's id.
        /// </summary>
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        private string _killName;
        [ProtoMember(2, IsRequired = true, Name="killName", DataFormat = DataFormat.Default)]
        public string killName { get { return _killName; } set { _killName = value; } }
        /// <summary>
        /// LiveTime, DeadNum and KillNum are unsigned varints; this type does not define the unit
        /// of LiveTime.
        /// </summary>
        private uint _LiveTime;
        [ProtoMember(3, IsRequired = true, Name="LiveTime", DataFormat = DataFormat.TwosComplement)]
        public uint LiveTime { get { return _LiveTime; } set { _LiveTime = value; } }
        private uint _DeadNum;
        [ProtoMember(4, IsRequired = true, Name="DeadNum", DataFormat = DataFormat.TwosComplement)]
        public uint DeadNum { get { return _DeadNum; } set { _DeadNum = value; } }
        private uint _KillNum;
        [ProtoMember(5, IsRequired = true, Name="KillNum", DataFormat = DataFormat.TwosComplement)]
        public uint KillNum { get { return _KillNum; } set { _KillNum = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 玩家死亡 (10)
    [global::System.Serializable, ProtoContract(Name="MsgDeath")]
    public class MsgDeath : IExtensible
    {
        public MsgDeath() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        /// <summary>
        /// killid is a uint room id like Id, so both sides of the kill compare against
        /// MsgPlayer.Id.
        /// </summary>
        private uint _killid;
        [ProtoMember(2, IsRequired = true, Name="killid", DataFormat = DataFormat.TwosComplement)]
        public uint killid { get { return _killid; } set { _killid = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 复活 (9), 请求时为空
    [global::System.Serializable, ProtoContract(Name="MsgRelife")]
    public class MsgRelife : IExtensible
    {
        /// <summary>
        /// As a request the fields stay 0, but IsRequired still writes all three. The empty request
        /// therefore encodes as 6 bytes: three one-byte tags, each followed by a one-byte 0.
        /// </summary>
        public MsgRelife() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        private int _Realposx;
        [ProtoMember(2, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        /// <summary>
        /// The respawn point uses the same x100 fixed-point scale as MsgPlayer.Realposx and
        /// Realposz.
        /// </summary>
        private int _Realposz;
        [ProtoMember(3, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 房间心跳 (12)
    [global::System.Serializable, ProtoContract(Name="ClientHeartBeat")]
    public class ClientHeartBeat : IExtensible
    {
        /// <summary>
        /// Declares no fields, so it encodes to zero bytes and only the message number carries
        /// meaning.
        /// </summary>
        public ClientHeartBeat() {}

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 一帧内的多条消息 (20)
    [global::System.Serializable, ProtoContract(Name="FrameMsgSync")]
    public class FrameMsgSync : IExtensible
    {
        public FrameMsgSync() {}

        /// <summary>
        /// Entries are decoded in the order they were written, and the list is empty rather than
        /// null when none are sent.
        /// </summary>
        private readonly List<FrameMsg> _List = new List<FrameMsg>();
        [ProtoMember(1, Name="List", DataFormat = DataFormat.Default)]
        public List<FrameMsg> List { get { return _List; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 帧消息中的一条: 消息号和内容
    [global::System.Serializable, ProtoContract(Name="FrameMsg")]
    public class FrameMsg : IExtensible
    {
        public FrameMsg() {}

        /// <summary>
        /// cmd is the message number for the payload in Data, written as an unsigned varint.
        /// </summary>
        private uint _cmd;
        [ProtoMember(1, IsRequired = true, Name="cmd", DataFormat = DataFormat.TwosComplement)]
        public uint cmd { get { return _cmd; } set { _cmd = value; } }
        /// <summary>
        /// Data is opaque bytes with a length prefix. Nothing in this class decodes them, so the
        /// reader chooses the message type from cmd.
        /// </summary>
        private byte[] _Data;
        [ProtoMember(2, IsRequired = true, Name="Data", DataFormat = DataFormat.Default)]
        public byte[] Data { get { return _Data; } set { _Data = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
