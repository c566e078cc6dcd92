/*
 * Offers text-input prompts built on one shared CommonInputPanel, which the manager's constructor
 * creates from a prefab when the singleton is first used. Each Show method replaces the panel's
 * callbacks, so only the latest prompt's handlers run. The panel attaches under the UI root
 * through UIManager.AddChild. A confirm or background click runs the stored callback, clears the
 * text and hides the object for reuse. The remark prompt validates its text before sending it,
 * while the follow prompt sends the raw text and turns reply codes into messages.
 */
using System;
using UnityEngine;
using usercmd;



public class UIComInputPanelMgr : Singleton<UIComInputPanelMgr>
{
    CommonInputPanel _inputPanel;

    public UIComInputPanelMgr()
    {
        _inputPanel = new CommonInputPanel();
        GameObject go = Singleton<GameResMgr>.Instance.GetUIPrefabByName("Pop_CommonInputPanel", false);
        _inputPanel.SetDisplayObject(go);
    }

    /// <summary>
    /// The callBack gets true on confirm and false on a background close, like the confirm dialogs.
    /// </summary>
    public void Show(string title, Action<bool> callBack)
    {
        _inputPanel.Show(title, value => callBack(true), null, () => callBack(false));       
    }

    public void ShowRemarkInput(ulong playerID,string oldRemarkName = null)
    {
        // Reply handler: a null error object is ignored, and only code 0 reacts, showing a success
        // message and reopening the personal info panel for the same player; other codes show
        // nothing.
        Action<RetErrorMsg> OnAddRemakBack = err =>
        {
            if (err == null)
            {
                return;
            }
            int code = (int)err.RetCode;
            switch (code)
            {
                case 0:
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("备注成功");
                    Singleton<UIManager>.Instance.ShowUI(GamePanelResName.PersionalInfo, playerID);                  
                    break;
            }
        };

        Action<string> OnAddRemakSure = (value) =>
        {
            // All whitespace is removed before the checks, so an all-space entry becomes empty and
            // skips the text-safety check.
            value = StrUtil.TrimAll(value);
            value = StrUtil.Trim(value, true);

            if (value.Length > 0 && !unsafeconfig.CheckTextSafe(value))
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg(LanguageManager.GetLanguage("246"));
                return;
            }

            // The limit is measured with StrUtil.GetStringCharLength, not string.Length.
            if (StrUtil.GetStringCharLength(value) > 8)
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("备注名超出长度");
                return;
            }
            // An empty remark passes both checks and is still sent.
            NetworkUpdater.instance.AddRemark(OnAddRemakBack, playerID, value);
        };

        _inputPanel.Show("设置备注名", OnAddRemakSure, oldRemarkName);
    }

    public void ShowAddFriendInput()
    {
        Action<RetErrorMsg> OnAddFollowBack = err =>
        {
            // Codes 0, 16, 11 and 68 each show a message, and success also refreshes the relation
            // view; any other code shows nothing.
            int code = (int)err.RetCode;
            switch (code)
            {
                case 0:
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("关注成功");
                    Singleton<RelationDataModel>.Instance.ShowRelation();
                    break;
                case 16:
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("不能关注自己");
                    break;
                case 11:
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("用户名不存在");
                    break;
                case 68:
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("已关注");
                    break;
            }
        };

        Action<string> OnAddFriendSure = (value) =>
        {
            // The typed user name is sent as entered, with no trimming or validation.
            NetworkUpdater.instance.HttpAddFollow(OnAddFollowBack, value);
        };

        _inputPanel.Show("输入对方用户名", OnAddFriendSure);
    }
}

internal class CommonInputPanel : UIBaseView
{
    private UILabel _titleLabel;
    private GameObject _sureObj;
    private GameObject _backGroundObj;
    private UIInput _inputLabel;
    private Action<string> _sureAction;
    private Action _cancelAction;

    protected override void InitView()
    {
        base.InitView();
        _titleLabel = _opLogicBase.GetComponent<UILabel>("NickNameTitle");
        _sureObj = _opLogicBase.GetGameObject("Button_Land");
        _backGroundObj = _opLogicBase.GetGameObject("Sprite_FuzzyBG");
        _inputLabel = _opLogicBase.GetComponent<UIInput>("Input_Account");
        UIEventListener.Get(_sureObj).onClick = OnSureClick;
        UIEventListener.Get(_backGroundObj).onClick = OnCloseClick;
    }

    public void Show(string title, Action<string> sureAction,string content = null,Action cancelAction = null)
    {
        _titleLabel.text = title;
        _sureAction = sureAction;
        _cancelAction = cancelAction;
        // Prefills the field with content, or clears it when none is given.
        if (string.IsNullOrEmpty(content))
        {
            _inputLabel.value = string.Empty;
        }
        else
        {
            _inputLabel.value = content;
        }
        // Activates the object and parents it under the UI camera on first use; later calls only
        // reactivate it.
        Singleton<UIManager>.Instance.AddChild(DisplayObject);
    }

    private void OnSureClick(GameObject go)
    {
        if (null != _sureAction)
        {
            _sureAction(_inputLabel.value);
        }
        // The callback reads the text before it is cleared, and RemoveChild by default only hides
        // the object so the same panel can be shown again.
        _inputLabel.value = string.Empty;
        Singleton<UIManager>.Instance.RemoveChild(DisplayObject);
        _sureAction = null;
    }

    public void OnCloseClick(GameObject go)
    {
        if (null != _cancelAction)
        {
            _cancelAction();
        }
        _inputLabel.value = string.Empty;
        Singleton<UIManager>.Instance.RemoveChild(DisplayObject);
        _cancelAction = null;
    }
    
}
