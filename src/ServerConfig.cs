/// <summary>
/// 服务器列表 (Xml/ServerConfig)
/// </summary>
public class ServerConfig
{
    public int Key;
    //显示名
    public string res;
    //登录服地址
    public string login;
}
