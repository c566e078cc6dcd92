/// <summary>
/// 道具配置 (Xml/PropConfig)
/// </summary>
public class PropConfig
{
    public int Id;
    public string Res;
    //1炸弹+1 2威力+1
    public int EffectType;
}
