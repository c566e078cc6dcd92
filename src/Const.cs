/// <summary>
/// Holds shared constants: the unit layer, a light name, a developer flag and two angle offsets.
/// </summary>
public class Const
{
    //角色模型层级
    public const int Layer_Unit = 8;
    ////特效光的名字
    public const string Real_Light = "RealLight";

    public const bool IsDeveLoper = false;

    public const float RightAngleOffset1 = 10f;
    public const float RightAngleOffset2 = 10f;
}

/// <summary>
/// Codes for prop effect kinds.
/// </summary>
public class PropEffectType
{
    public const int ADD_BOMB_NUM = 1;      //增加炸弹数量
    public const int ADD_BOMB_POWER = 2;    //增加炸弹威力
    public const int DEBUFF = 3;            //debuff 道具
}
