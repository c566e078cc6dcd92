/// <summary>
/// 场景NPC配置 (Xml/NPCConfig): 墙, 箱子
/// </summary>
public class NPCConfig
{
    public int Id;
    public string WearModelNamename;
    public float Scale;
    public float RotAngle;
    public float EffectTime;
    public string EffectName;
}
