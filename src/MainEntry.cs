/*
 * Unity entry component. Awake attaches the network, sound, voice and P2P components to its own
 * object. Start sets up local data and the stage machine and enters the login stage. Update drives
 * several singletons every frame.
 */
using UnityEngine;

/// <summary>
/// 启动入口: 挂上场景里应有的管理器, 初始化本地数据与阶段状态机, 进入登录阶段, 每帧驱动没有别人驱动的模块
/// </summary>
public class MainEntry : MonoBehaviour
{
    //开发模式: 资源从Resources加载
    public static bool m_flIsDev = true;
    //是否由服务器驱动移动
    public static bool MoveByServer = false;

    public static MainEntry Instance;

    void Awake()
    {
        Instance = this;

        gameObject.AddComponent<NetworkUpdater>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<MicPhoneCenterPlugins>();
        gameObject.AddComponent<MicPhoneCenter>();
        gameObject.AddComponent<P2PWorkUpdate>();
    }

    void Start()
    {
        LocalDataManager.Init();
        Singleton<GameStageMachine>.Instance.Init();
        Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Login);
        Singleton<NoticeDataMgr>.Instance.NoticeSetUp();
    }

    void Update()
    {
        Singleton<GameStageMachine>.Instance.Update();
        Singleton<EffectManager>.Instance.Update();
        Singleton<GameUnitResPool>.Instance.Update();
        Singleton<FrameMsgProcess>.Instance.Update();
        Singleton<PopMessageItemMgr>.Instance.Update();
        TimerHeap.Tick();
        // Loom.Tick runs last each frame, so results that worker threads queued, such as HttpGet
        // replies, are handled on the main thread after the other updates.
        Loom.Tick();
    }
}
