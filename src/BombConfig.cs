/// <summary>
/// 炸弹配置 (Xml/BombConfig)
/// </summary>
public class BombConfig
{
    public int Id;
    public string SelfResModel;
    public string OtherResModel;
    public string ExplodeCenter;
    public string ExplodeEdge;
    //爆炸特效持续时间(秒)
    public float DelayTime;
}
