using UnityEngine;

/// <summary>
/// 点对点工作的挂载点(MainEntry 添加). 本环境不建点对点通道, 房间消息全部经 NetManager.
/// </summary>
public class P2PWorkUpdate : MonoBehaviour
{
    public static P2PWorkUpdate instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>每次发送房间登录后调用; 没有点对点通道要准备.</summary>
    public void Init()
    {
    }
}
