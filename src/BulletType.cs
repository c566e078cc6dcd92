/// <summary>
/// 抛出物类型, 顺序与 BulletMgr.m_arrBulletTypeName 及服务器 ObjType 一致
/// </summary>
public enum BulletType
{
    Cell = 0,
    Player = 1,
    Bomb = 2,
    Itembase = 3,
    NpcBox = 4,
    Dart = 5,
}
