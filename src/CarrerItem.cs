/*
 * A single clickable tile in the selection list, working in one of two modes set by whichever
 * SetData overload ran last. In Set_Carrer mode a click stores the role id in LocalDataManager,
 * closes the SelectCarrer panel and dispatches USER_CHANGE_CARRER. In Set_RoleIcon mode a click
 * sends an icon request and closes the panel. InitView must run before SetData, because SetData
 * writes to the texture that InitView looks up.
 */
using UnityEngine;

public class CarrerItem : UIBaseView
{
    private RoleConfig _roleCfg;
    private UITexture _roleCarrerIcon;
    private int _type;
    private uint _userIcon;

    protected override void InitView()
    {
        base.InitView();
        _roleCarrerIcon = _opLogicBase.GetComponent<UITexture>("Texture_Icon");
        DisplayObject.SetActive(true);
        UIEventListener.Get(DisplayObject).onClick = OnSelectCarrer;
    }

    public void SetData(RoleConfig cfg)
    {
        _type = SelectCarrerType.Set_Carrer;
        _roleCfg = cfg;
        // The texture name is the role id as text, for example id 3 loads "3".
        _roleCarrerIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(_roleCfg.Id.ToString());
    }

    public void SetData(uint icon)
    {
        _type = SelectCarrerType.Set_RoleIcon;
        _userIcon = icon;
        // Icon textures take a "_2" suffix, so icon 1001 loads "1001_2".
        _roleCarrerIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(_userIcon.ToString()+"_2");
    }

    private void OnSelectCarrer(GameObject go)
    {
        // Any _type other than Set_Carrer takes the icon branch, including 0 when SetData never
        // ran.
        if (_type == SelectCarrerType.Set_Carrer)
        {
            LocalDataManager.CarrerId = _roleCfg.Id;
            Singleton<UIManager>.Instance.CloseUI(GamePanelResName.SelectCarrer);
            EventDispatcher.Instance.DispatchEvent(new PersionalDataEvent(PersionalDataEvent.USER_CHANGE_CARRER));
        }
        else
        {
            Singleton<UserInfoModel>.Instance.ReqSetIcon((int)_userIcon);
            Singleton<UIManager>.Instance.CloseUI(GamePanelResName.SelectCarrer);
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        // This guard lets Dispose run again, or run without a display object. After the first run
        // the references are null and the block is skipped.
        if (_opLogicBase != null && _opLogicBase.m_gameObj != null)
        {
            _opLogicBase.m_gameObj.transform.parent = null;
            UnityEngine.Object.DestroyImmediate(_opLogicBase.m_gameObj);
            _opLogicBase.m_gameObj = null;
            _opLogicBase = null;
        }
    }
}
