/// <summary>
/// 声音类型
/// </summary>
public enum SoundType
{
    None,       //无(停止背景音乐)
    Bk,         //背景音乐
    Death,      //死亡
    Explode,    //爆炸
    Put,        //放置炸弹
    Buff,       //吃到道具
}
