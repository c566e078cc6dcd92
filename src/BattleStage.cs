/*
 * Drives entry into a battle map. Begin loads the NPC asset bundle, whose callback loads the map's
 * scene bundle, whose callback starts an asynchronous level load named by the map ID. Update waits
 * for that load, runs one-time scene setup and the server notice when it finishes, then forwards
 * every later frame to the scene manager. End clears the managers and resets the flag and load
 * handle so the stage can begin again.
 */
using UnityEngine;

/// <summary>
/// 正式战斗场景
/// </summary>
public class BattleStage : GameStage
{
    /// <summary>
    /// Becomes true once the loaded scene has been set up; until then Update never ticks the scene
    /// manager.
    /// </summary>
    public bool m_flStageStartRun;

    AssetBundle _sceneAssetBundle;
    AsyncOperation _sceneAsync;

    uint _mapID;
    public BattleStage()
        : base()
    { }
    public override void Begin()
    {
        base.Begin();
        m_flStageStartRun = false;
        _sceneAsync = null;

        // Read once here and used for both the scene bundle and the level name.
        _mapID = Singleton<BallCmdModel>.Instance.m_mapID;
        Singleton<GameResMgr>.Instance.LoadNpcAssetBundler(OnNpcAssetBundlerComplete);
    }

    void OnNpcAssetBundlerComplete()
    {
        Singleton<GameResMgr>.Instance.LoadSceneAssetBundler(_mapID, OnSceneAssetBundleComplete);
    }

    void OnSceneAssetBundleComplete(AssetBundle ab)
    {
        _sceneAssetBundle = ab;
        // The level name is the map ID as a decimal string, so map 3 loads the level "3".
        _sceneAsync = Application.LoadLevelAsync(_mapID.ToString());
    }

    public override void Update()
    {
        base.Update();

        if(!m_flStageStartRun)
        {
            // Stays null until both bundle callbacks have run, so these frames do nothing.
            if (_sceneAsync == null)
                return;

            if(_sceneAsync.isDone)
            {
                m_flStageStartRun = true;

                SetLightLayer();

                Singleton<GameUnitResPool>.Instance.InitFixedUnitRes();
                Singleton<SceneMgr>.Instance.InitScene(Singleton<BallCmdModel>.Instance.m_mapID);

                //进入完成场景，需请求服务器信息
                Singleton<BallCmdModel>.Instance.ReqLoadSceneComplete();
                // Returning here means the scene manager first updates on the next frame.
                return;
            }
        }

        Singleton<SceneMgr>.Instance.Update();
    }


    //设置场景灯光的剔除层
    void SetLightLayer()
    {
        GameObject objRealLight = GameObject.Find(Const.Real_Light);
        if (objRealLight != null)
        {
            Light lightReal = objRealLight.GetComponent<Light>();
            // The mask 256 has only bit 8 set, so this light affects only objects on layer 8.
            lightReal.cullingMask = 256;
        }
    }

    public override void End()
    {
        base.End();
        Singleton<SceneMgr>.Instance.Clear();
        _sceneAssetBundle = null;

        Singleton<EffectManager>.Instance.Clear();
        SrvMoveMgr.Instance.Clear();
        CollisionCheckMgr.Instance.Clear();

        // Reset so a later Begin waits for a fresh load.
        m_flStageStartRun = false;
        _sceneAsync = null;
    }
}
