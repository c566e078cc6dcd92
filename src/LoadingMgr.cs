/*
 * Loads the loading-screen prefab once, caches its description label, and adds the prefab to the
 * UI root or removes it. Both public calls run Init first, so either one can be called first.
 */
using UnityEngine;

public class LoadingMgr : Singleton<LoadingMgr> {

    private GameObject _uiLoading;
    private UILabel _labelLoadDes;
    private bool _blIsInited = false;

    private void Init()
    {
        if (_blIsInited)
        {
            return;
        }
        //加载界面元素
        if (_uiLoading == null)
        {
            // The prefab is fetched only when no object is cached yet, so every show and close
            // reuses the same object.
            _uiLoading = Singleton<GameResMgr>.Instance.GetUIPrefabByName(GamePanelResName.Loading, false);
            _labelLoadDes = _uiLoading.transform.Find("Label_Des").GetComponent<UILabel>();
        }
        _blIsInited = true;
    }

    public void ShowLoadingContent(string content)
    {
        Init();
        _labelLoadDes.text = content;

        Singleton<UIManager>.Instance.AddChild(_uiLoading);
    }

    public void CloseLoading()
    {
        Init();
        Singleton<UIManager>.Instance.RemoveChild(_uiLoading);
    }
}
