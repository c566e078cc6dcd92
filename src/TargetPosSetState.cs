/// <summary>
/// 目标点由谁设置
/// </summary>
public enum TargetPosSetState
{
    Server,     //服务器
    Client,     //客户端
}
