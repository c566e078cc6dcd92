using UnityEngine;

/*
 * 客户端里Buff的收到服务器的后缀数据后的特殊表现
 * 如隐身，两层buff的叠加，禁锢，脱离控制等
*/ 

public class BuffClientStatu
{
    //隐身
    public const int BUFF_STEALTH = 1;
    //脱离控制
    public const int BUFF_OUTOFCONTROL = 2;
    //禁锢
    public const int BUFF_DETENTION = 3;
}
