/// <summary>
/// 网络状况观察: 每帧看房间连接, 连接状态改变时记日志.
/// </summary>
public class NetSurveyMgr : Singleton<NetSurveyMgr>
{
    /// <summary>
    /// Starts false, so the first Update logs only if the room is already connected; after that,
    /// only changes of state are logged.
    /// </summary>
    private bool m_blLastConnected;

    public void Update()
    {
        bool connected = NetManager.instance.isConnected;
        if (connected != m_blLastConnected)
        {
            m_blLastConnected = connected;
            Debuger.Log("[NetSurveyMgr.Update() => 房间连接" + (connected ? "已建立" : "已断开") + "]");
        }
    }
}
