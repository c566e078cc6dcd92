/*
 * Protocol-buffer contracts for battle traffic, serialised with protobuf-net. Each class maps its
 * properties to numbered fields, and the element types MsgBomb, MsgSceneObj, MsgSceneItem and
 * SItemDelInfo travel inside the list-carrying messages. The wire format depends on field numbers
 * and types, not property names, so renumbering or retyping a field breaks decoding with the peer.
 * Every scalar field is required and written as a plain varint. Each message keeps unknown fields
 * in its extension object, so they survive a decode and re-encode.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace usercmd
{
    // 移动 (6), 方向和坐标 x100
    [global::System.Serializable, ProtoContract(Name="MsgMove")]
    public class MsgMove : IExtensible
    {
        /// <summary>
        /// protobuf-net creates the instance through this parameterless constructor before filling
        /// fields during decoding.
        /// </summary>
        public MsgMove() {}

        private int _X;
        /// <summary>
        /// Field 1 as a varint: X = 300 encodes as tag 08 followed by AC 02. A negative int,
        /// written in two's complement, always takes ten value bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="X", DataFormat = DataFormat.TwosComplement)]
        public int X { get { return _X; } set { _X = value; } }
        private int _Z;
        /// <summary>
        /// IsRequired makes protobuf-net write the field even when it is 0, so a zero Z still costs
        /// two bytes (10 00) instead of being left out.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="Z", DataFormat = DataFormat.TwosComplement)]
        public int Z { get { return _Z; } set { _Z = value; } }
        private int _Realposx;
        [ProtoMember(3, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        private int _Realposz;
        [ProtoMember(4, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }

        /// <summary>
        /// Holds fields this contract does not declare, so data from a peer with a newer schema is
        /// carried through. It stays null until requested with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit implementation, so the store is reachable only through IExtensible; passing the
        /// field by ref lets Extensible create it lazily.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 玩家移动 (7)
    [global::System.Serializable, ProtoContract(Name="MsgPlayerMove")]
    public class MsgPlayerMove : IExtensible
    {
        public MsgPlayerMove() {}

        /// <summary>
        /// Id is unsigned, so its varint never exceeds five bytes, unlike the signed position
        /// fields.
        /// </summary>
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        private int _nextposx;
        /// <summary>
        /// nextposx and nextposz use fields 2 and 3 here and in MsgPlayerStop; each message is
        /// decoded on its own, so shared numbers imply nothing across types.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="nextposx", DataFormat = DataFormat.TwosComplement)]
        public int nextposx { get { return _nextposx; } set { _nextposx = value; } }
        private int _nextposz;
        [ProtoMember(3, IsRequired = true, Name="nextposz", DataFormat = DataFormat.TwosComplement)]
        public int nextposz { get { return _nextposz; } set { _nextposz = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 玩家停止 (8)
    [global::System.Serializable, ProtoContract(Name="MsgPlayerStop")]
    public class MsgPlayerStop : IExtensible
    {
        public MsgPlayerStop() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        private int _nextposx;
        [ProtoMember(2, IsRequired = true, Name="nextposx", DataFormat = DataFormat.TwosComplement)]
        public int nextposx { get { return _nextposx; } set { _nextposx = value; } }
        private int _nextposz;
        [ProtoMember(3, IsRequired = true, Name="nextposz", DataFormat = DataFormat.TwosComplement)]
        public int nextposz { get { return _nextposz; } set { _nextposz = value; } }
        /// <summary>
        /// X and Z are fields 4 and 5 here but 1 and 2 in MsgMove, so the same property name maps
        /// to different numbers in different messages.
        /// </summary>
        private int _X;
        [ProtoMember(4, IsRequired = true, Name="X", DataFormat = DataFormat.TwosComplement)]
        public int X { get { return _X; } set { _X = value; } }
        private int _Z;
        [ProtoMember(5, IsRequired = true, Name="Z", DataFormat = DataFormat.TwosComplement)]
        public int Z { get { return _Z; } set { _Z = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 强制设置位置 (44)
    [global::System.Serializable, ProtoContract(Name="MsgForceSetPlayerPosition")]
    public class MsgForceSetPlayerPosition : IExtensible
    {
        public MsgForceSetPlayerPosition() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        /// <summary>
        /// posx and posz are fields 2 and 3, the same slots nextposx and nextposz take in the move
        /// messages.
        /// </summary>
        private int _posx;
        [ProtoMember(2, IsRequired = true, Name="posx", DataFormat = DataFormat.TwosComplement)]
        public int posx { get { return _posx; } set { _posx = value; } }
        private int _posz;
        [ProtoMember(3, IsRequired = true, Name="posz", DataFormat = DataFormat.TwosComplement)]
        public int posz { get { return _posz; } set { _posz = value; } }
        /// <summary>
        /// Being required, X and Z are sent even when 0, so every forced position carries all five
        /// values.
        /// </summary>
        private int _X;
        [ProtoMember(4, IsRequired = true, Name="X", DataFormat = DataFormat.TwosComplement)]
        public int X { get { return _X; } set { _X = value; } }
        private int _Z;
        [ProtoMember(5, IsRequired = true, Name="Z", DataFormat = DataFormat.TwosComplement)]
        public int Z { get { return _Z; } set { _Z = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 强制设置速度 (84), speed x100
    [global::System.Serializable, ProtoContract(Name="MsgForceSetPlayerSpeed")]
    public class MsgForceSetPlayerSpeed : IExtensible
    {
        public MsgForceSetPlayerSpeed() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        private uint _speed;
        /// <summary>
        /// With the x100 scaling, a speed of 2.5 travels as 250, encoded as FA 01; being unsigned,
        /// it cannot hold a negative speed.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="speed", DataFormat = DataFormat.TwosComplement)]
        public uint speed { get { return _speed; } set { _speed = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 释放技能 (34)
    [global::System.Serializable, ProtoContract(Name="MsgSkillCastReq")]
    public class MsgSkillCastReq : IExtensible
    {
        public MsgSkillCastReq() {}

        private uint _SkillId;
        /// <summary>
        /// All seven fields are required, so every cast request carries all seven values; field 7
        /// still fits a one-byte tag, 38.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="SkillId", DataFormat = DataFormat.TwosComplement)]
        public uint SkillId { get { return _SkillId; } set { _SkillId = value; } }
        private int _X;
        [ProtoMember(2, IsRequired = true, Name="X", DataFormat = DataFormat.TwosComplement)]
        public int X { get { return _X; } set { _X = value; } }
        private int _Z;
        [ProtoMember(3, IsRequired = true, Name="Z", DataFormat = DataFormat.TwosComplement)]
        public int Z { get { return _Z; } set { _Z = value; } }
        private int _Realposx;
        [ProtoMember(4, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        private int _Realposz;
        [ProtoMember(5, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }
        private uint _TargetId;
        /// <summary>
        /// TargetId is written even when 0, so a cast without a target still sends it.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name="TargetId", DataFormat = DataFormat.TwosComplement)]
        public uint TargetId { get { return _TargetId; } set { _TargetId = value; } }
        private uint _Way;
        [ProtoMember(7, IsRequired = true, Name="Way", DataFormat = DataFormat.TwosComplement)]
        public uint Way { get { return _Way; } set { _Way = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 玩家释放技能 (37), CD 毫秒
    [global::System.Serializable, ProtoContract(Name="MsgSkill")]
    public class MsgSkill : IExtensible
    {
        public MsgSkill() {}

        private uint _PlayerId;
        [ProtoMember(1, IsRequired = true, Name="PlayerId", DataFormat = DataFormat.TwosComplement)]
        public uint PlayerId { get { return _PlayerId; } set { _PlayerId = value; } }
        private uint _SkillId;
        [ProtoMember(2, IsRequired = true, Name="SkillId", DataFormat = DataFormat.TwosComplement)]
        public uint SkillId { get { return _SkillId; } set { _SkillId = value; } }
        private uint _CD;
        /// <summary>
        /// CD is in milliseconds: 1500 means a 1.5 s cooldown and encodes as DC 0B.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name="CD", DataFormat = DataFormat.TwosComplement)]
        public uint CD { get { return _CD; } set { _CD = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // buff 开始 (35); Id 为 buff 实例 id
    [global::System.Serializable, ProtoContract(Name="MsgStartBuff")]
    public class MsgStartBuff : IExtensible
    {
        public MsgStartBuff() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        private uint _PlayerId;
        [ProtoMember(2, IsRequired = true, Name="PlayerId", DataFormat = DataFormat.TwosComplement)]
        public uint PlayerId { get { return _PlayerId; } set { _PlayerId = value; } }
        /// <summary>
        /// BuffId names the buff template while Id names this instance, so two buffs of one
        /// template on a player still have distinct Ids.
        /// </summary>
        private uint _BuffId;
        [ProtoMember(3, IsRequired = true, Name="BuffId", DataFormat = DataFormat.TwosComplement)]
        public uint BuffId { get { return _BuffId; } set { _BuffId = value; } }
        private uint _BombNum;
        /// <summary>
        /// BombNum and PowerNum are fields 4 and 5 here but 3 and 4 in MsgEndBuff, which has no
        /// BuffId.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name="BombNum", DataFormat = DataFormat.TwosComplement)]
        public uint BombNum { get { return _BombNum; } set { _BombNum = value; } }
        private uint _PowerNum;
        [ProtoMember(5, IsRequired = true, Name="PowerNum", DataFormat = DataFormat.TwosComplement)]
        public uint PowerNum { get { return _PowerNum; } set { _PowerNum = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // buff 结束 (36)
    [global::System.Serializable, ProtoContract(Name="MsgEndBuff")]
    public class MsgEndBuff : IExtensible
    {
        public MsgEndBuff() {}

        /// <summary>
        /// MsgEndBuff carries no BuffId, so the ended buff is identified by its instance Id
        /// together with PlayerId.
        /// </summary>
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        private uint _PlayerId;
        [ProtoMember(2, IsRequired = true, Name="PlayerId", DataFormat = DataFormat.TwosComplement)]
        public uint PlayerId { get { return _PlayerId; } set { _PlayerId = value; } }
        private uint _BombNum;
        [ProtoMember(3, IsRequired = true, Name="BombNum", DataFormat = DataFormat.TwosComplement)]
        public uint BombNum { get { return _BombNum; } set { _BombNum = value; } }
        private uint _PowerNum;
        [ProtoMember(4, IsRequired = true, Name="PowerNum", DataFormat = DataFormat.TwosComplement)]
        public uint PowerNum { get { return _PowerNum; } set { _PowerNum = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 放炸弹 (13)
    [global::System.Serializable, ProtoContract(Name="ReqBombAdd")]
    public class ReqBombAdd : IExtensible
    {
        public ReqBombAdd() {}

        /// <summary>
        /// The request carries only a position; MsgBomb, sent back inside MsgBombAdd, adds id,
        /// ownerid and templateid around the same two coordinates.
        /// </summary>
        private int _Realposx;
        [ProtoMember(1, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        private int _Realposz;
        [ProtoMember(2, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 炸弹添加 (13)
    [global::System.Serializable, ProtoContract(Name="MsgBombAdd")]
    public class MsgBombAdd : IExtensible
    {
        public MsgBombAdd() {}

        /// <summary>
        /// The list is readonly and created here, so protobuf-net adds decoded bombs to it;
        /// decoding into an instance that already holds bombs appends rather than replaces.
        /// </summary>
        private readonly List<MsgBomb> _bombs = new List<MsgBomb>();
        /// <summary>
        /// A repeated embedded message: each bomb is written as field 1, wire type 2 (tag 0A), with
        /// a length prefix. An empty list writes nothing, so a bombless message encodes to zero
        /// bytes.
        /// </summary>
        [ProtoMember(1, Name="bombs", DataFormat = DataFormat.Default)]
        public List<MsgBomb> bombs { get { return _bombs; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 炸弹
    [global::System.Serializable, ProtoContract(Name="MsgBomb")]
    public class MsgBomb : IExtensible
    {
        public MsgBomb() {}

        /// <summary>
        /// In this file MsgBomb appears only as an element of MsgBombAdd.bombs, never as a message
        /// on its own.
        /// </summary>
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public uint id { get { return _id; } set { _id = value; } }
        private uint _ownerid;
        [ProtoMember(2, IsRequired = true, Name="ownerid", DataFormat = DataFormat.TwosComplement)]
        public uint ownerid { get { return _ownerid; } set { _ownerid = value; } }
        private uint _templateid;
        [ProtoMember(3, IsRequired = true, Name="templateid", DataFormat = DataFormat.TwosComplement)]
        public uint templateid { get { return _templateid; } set { _templateid = value; } }
        private int _Realposx;
        [ProtoMember(4, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        private int _Realposz;
        [ProtoMember(5, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 炸弹爆炸 (15)
    [global::System.Serializable, ProtoContract(Name="MsgBombExp")]
    public class MsgBombExp : IExtensible
    {
        public MsgBombExp() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        /// <summary>
        /// radius is unsigned, so it cannot be negative; a radius of 3 encodes as 10 03.
        /// </summary>
        private uint _radius;
        [ProtoMember(2, IsRequired = true, Name="radius", DataFormat = DataFormat.TwosComplement)]
        public uint radius { get { return _radius; } set { _radius = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 添加场景物件 (21)
    [global::System.Serializable, ProtoContract(Name="MsgAddCellObj")]
    public class MsgAddCellObj : IExtensible
    {
        public MsgAddCellObj() {}

        /// <summary>
        /// Same repeated pattern as MsgBombAdd: MsgSceneObj elements under field 1, appended on
        /// decode, nothing written when empty.
        /// </summary>
        private readonly List<MsgSceneObj> _objs = new List<MsgSceneObj>();
        [ProtoMember(1, Name="objs", DataFormat = DataFormat.Default)]
        public List<MsgSceneObj> objs { get { return _objs; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 场景物件被炸毁 (16)
    [global::System.Serializable, ProtoContract(Name="MsgKillCellObj")]
    public class MsgKillCellObj : IExtensible
    {
        public MsgKillCellObj() {}

        /// <summary>
        /// The only field is required, so even Id 0 produces the two bytes 08 00.
        /// </summary>
        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 场景物件 (箱子), 格子坐标
    [global::System.Serializable, ProtoContract(Name="MsgSceneObj")]
    public class MsgSceneObj : IExtensible
    {
        public MsgSceneObj() {}

        private uint _id;
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public uint id { get { return _id; } set { _id = value; } }
        private uint _templateid;
        [ProtoMember(2, IsRequired = true, Name="templateid", DataFormat = DataFormat.TwosComplement)]
        public uint templateid { get { return _templateid; } set { _templateid = value; } }
        /// <summary>
        /// Cell coordinates are signed ints, so a negative cell index costs ten bytes like any
        /// negative int here.
        /// </summary>
        private int _cellx;
        [ProtoMember(3, IsRequired = true, Name="cellx", DataFormat = DataFormat.TwosComplement)]
        public int cellx { get { return _cellx; } set { _cellx = value; } }
        private int _cellz;
        [ProtoMember(4, IsRequired = true, Name="cellz", DataFormat = DataFormat.TwosComplement)]
        public int cellz { get { return _cellz; } set { _cellz = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 推箱子 (26), Way 1..4
    [global::System.Serializable, ProtoContract(Name="MsgSceneObjPush")]
    public class MsgSceneObjPush : IExtensible
    {
        public MsgSceneObjPush() {}

        private uint _Id;
        [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
        public uint Id { get { return _Id; } set { _Id = value; } }
        /// <summary>
        /// Way is unsigned and values 1..4 each take one byte; nothing in the contract rejects
        /// other values.
        /// </summary>
        private uint _Way;
        [ProtoMember(2, IsRequired = true, Name="Way", DataFormat = DataFormat.TwosComplement)]
        public uint Way { get { return _Way; } set { _Way = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 添加道具 (17)
    [global::System.Serializable, ProtoContract(Name="MsgAddSceneItem")]
    public class MsgAddSceneItem : IExtensible
    {
        public MsgAddSceneItem() {}

        /// <summary>
        /// Repeated MsgSceneItem elements under field 1, appended on decode like the other list
        /// messages.
        /// </summary>
        private readonly List<MsgSceneItem> _sitems = new List<MsgSceneItem>();
        [ProtoMember(1, Name="sitems", DataFormat = DataFormat.Default)]
        public List<MsgSceneItem> sitems { get { return _sitems; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 删除道具 (18)
    [global::System.Serializable, ProtoContract(Name="MsgRemoveSceneItem")]
    public class MsgRemoveSceneItem : IExtensible
    {
        public MsgRemoveSceneItem() {}

        /// <summary>
        /// Each entry pairs a removed item id with the player in eater; several removals can arrive
        /// in one message.
        /// </summary>
        private readonly List<SItemDelInfo> _DelInfos = new List<SItemDelInfo>();
        [ProtoMember(1, Name="DelInfos", DataFormat = DataFormat.Default)]
        public List<SItemDelInfo> DelInfos { get { return _DelInfos; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 场景道具, 格子坐标
    [global::System.Serializable, ProtoContract(Name="MsgSceneItem")]
    public class MsgSceneItem : IExtensible
    {
        public MsgSceneItem() {}

        /// <summary>
        /// Same four fields, numbers and types as MsgSceneObj, so both encode to identical bytes;
        /// only the carrying message tells them apart.
        /// </summary>
        private uint _id;
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public uint id { get { return _id; } set { _id = value; } }
        private uint _templateid;
        [ProtoMember(2, IsRequired = true, Name="templateid", DataFormat = DataFormat.TwosComplement)]
        public uint templateid { get { return _templateid; } set { _templateid = value; } }
        private int _cellx;
        [ProtoMember(3, IsRequired = true, Name="cellx", DataFormat = DataFormat.TwosComplement)]
        public int cellx { get { return _cellx; } set { _cellx = value; } }
        private int _cellz;
        [ProtoMember(4, IsRequired = true, Name="cellz", DataFormat = DataFormat.TwosComplement)]
        public int cellz { get { return _cellz; } set { _cellz = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 被删除的道具和吃掉它的玩家
    [global::System.Serializable, ProtoContract(Name="SItemDelInfo")]
    public class SItemDelInfo : IExtensible
    {
        public SItemDelInfo() {}

        private uint _id;
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public uint id { get { return _id; } set { _id = value; } }
        private uint _eater;
        [ProtoMember(2, IsRequired = true, Name="eater", DataFormat = DataFormat.TwosComplement)]
        public uint eater { get { return _eater; } set { _eater = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 飞行物开始移动 (39)
    [global::System.Serializable, ProtoContract(Name="MsgObjBeginMove")]
    public class MsgObjBeginMove : IExtensible
    {
        public MsgObjBeginMove() {}

        private uint _ObjId;
        [ProtoMember(1, IsRequired = true, Name="ObjId", DataFormat = DataFormat.TwosComplement)]
        public uint ObjId { get { return _ObjId; } set { _ObjId = value; } }
        /// <summary>
        /// ObjType is field 2 in all three flying-object messages, so one value range serves start,
        /// end and fly.
        /// </summary>
        private uint _ObjType;
        [ProtoMember(2, IsRequired = true, Name="ObjType", DataFormat = DataFormat.TwosComplement)]
        public uint ObjType { get { return _ObjType; } set { _ObjType = value; } }
        private int _Realposx;
        [ProtoMember(3, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        private int _Realposz;
        [ProtoMember(4, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }
        private int _X;
        [ProtoMember(5, IsRequired = true, Name="X", DataFormat = DataFormat.TwosComplement)]
        public int X { get { return _X; } set { _X = value; } }
        private int _Z;
        [ProtoMember(6, IsRequired = true, Name="Z", DataFormat = DataFormat.TwosComplement)]
        public int Z { get { return _Z; } set { _Z = value; } }
        private uint _Speed;
        /// <summary>
        /// Speed is field 7 here but field 5 in MsgObjFly, after Realposx and Realposz, since that
        /// message has no X and Z.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name="Speed", DataFormat = DataFormat.TwosComplement)]
        public uint Speed { get { return _Speed; } set { _Speed = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 飞行物结束 (40)
    [global::System.Serializable, ProtoContract(Name="MsgObjEndMove")]
    public class MsgObjEndMove : IExtensible
    {
        public MsgObjEndMove() {}

        /// <summary>
        /// Fields 1 to 4 match MsgObjBeginMove in number and type; the end message simply stops
        /// before X, Z and Speed.
        /// </summary>
        private uint _ObjId;
        [ProtoMember(1, IsRequired = true, Name="ObjId", DataFormat = DataFormat.TwosComplement)]
        public uint ObjId { get { return _ObjId; } set { _ObjId = value; } }
        private uint _ObjType;
        [ProtoMember(2, IsRequired = true, Name="ObjType", DataFormat = DataFormat.TwosComplement)]
        public uint ObjType { get { return _ObjType; } set { _ObjType = value; } }
        private int _Realposx;
        [ProtoMember(3, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        private int _Realposz;
        [ProtoMember(4, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 飞行物飞向目标 (41)
    [global::System.Serializable, ProtoContract(Name="MsgObjFly")]
    public class MsgObjFly : IExtensible
    {
        public MsgObjFly() {}

        /// <summary>
        /// Like MsgObjEndMove plus Speed at field 5; all five fields are required, so a zero speed
        /// is still sent.
        /// </summary>
        private uint _ObjId;
        [ProtoMember(1, IsRequired = true, Name="ObjId", DataFormat = DataFormat.TwosComplement)]
        public uint ObjId { get { return _ObjId; } set { _ObjId = value; } }
        private uint _ObjType;
        [ProtoMember(2, IsRequired = true, Name="ObjType", DataFormat = DataFormat.TwosComplement)]
        public uint ObjType { get { return _ObjType; } set { _ObjType = value; } }
        private int _Realposx;
        [ProtoMember(3, IsRequired = true, Name="Realposx", DataFormat = DataFormat.TwosComplement)]
        public int Realposx { get { return _Realposx; } set { _Realposx = value; } }
        private int _Realposz;
        [ProtoMember(4, IsRequired = true, Name="Realposz", DataFormat = DataFormat.TwosComplement)]
        public int Realposz { get { return _Realposz; } set { _Realposz = value; } }
        private uint _Speed;
        [ProtoMember(5, IsRequired = true, Name="Speed", DataFormat = DataFormat.TwosComplement)]
        public uint Speed { get { return _Speed; } set { _Speed = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
