/// <summary>
/// 场景单位类型
/// </summary>
public enum UnitType
{
    Hero,       //主角
    Player,     //其他玩家
    Npc,        //服务器NPC(可炸毁的箱子)
    FixedNpc,   //固定NPC(墙)
    Explode,    //爆炸
    NpcExplode, //NPC爆炸特效
    Prop,       //道具
    Bomb,       //炸弹
}
