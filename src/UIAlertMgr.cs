/*
 * Shows one confirm box at a time from two cached prefabs, one with a title and one without. Each
 * prefab is wrapped once in an OPLogicBase with its click handlers, then filled with new texts on
 * every show. The shared fields hold the box on screen, its callback and whether a background
 * click may close it. Every way out goes through CloseAlert, which removes the box and reports
 * true or false once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 确认框: 有标题/无标题两个预设; 确定回调true, 取消(或点背景关闭)回调false.
/// SingleBtn只有确定按钮, DoubleBtn有确定和取消; canClose为false时点背景不能关闭
/// </summary>
public class UIAlertMgr : Singleton<UIAlertMgr>
{
    /// <summary>
    /// Keyed by prefab name; a wrapper and its wired handlers are built on first use and reused
    /// after that.
    /// </summary>
    private Dictionary<string, OPLogicBase> _dictAlert = new Dictionary<string, OPLogicBase>();
    private GameObject _curAlertObj;
    private Action<bool> _callBack;
    private bool _blCanClose;

    public void ShowNoTitleConfirm(string content, ConfirmType type, bool canClose, Action<bool> callBack, string okText, string cancelText)
    {
        ShowConfirm(GameConfirmResName.NOTITLE_ALERT, null, content, type, canClose, callBack, okText, cancelText);
    }

    public void ShowTitleConfirm(string title, string content, ConfirmType type, bool canClose, Action<bool> callBack, string okText, string cancelText)
    {
        ShowConfirm(GameConfirmResName.INCLUDE_TITLE_ALERT, title, content, type, canClose, callBack, okText, cancelText);
    }

    private void ShowConfirm(string resName, string title, string content, ConfirmType type, bool canClose, Action<bool> callBack, string okText, string cancelText)
    {
        //新的确认框顶替旧的, 旧的按取消处理
        if (_curAlertObj != null)
        {
            // A box still on screen is closed first, so its caller receives false before the new
            // box takes over the shared fields.
            CloseAlert(false);
        }

        OPLogicBase logic;
        if (!_dictAlert.TryGetValue(resName, out logic))
        {
            logic = new OPLogicBase();
            logic.SetPanelRoot(Singleton<GameResMgr>.Instance.GetUIPrefabByName(resName));
            UIEventListener.Get(logic.GetGameObject("Button_Ok")).onClick = OnClickOk;
            UIEventListener.Get(logic.GetGameObject("Button_Cancel")).onClick = OnClickCancel;
            UIEventListener.Get(logic.GetGameObject("Sprite_FuzzyBG")).onClick = OnClickBG;
            _dictAlert.Add(resName, logic);
        }

        // A null title leaves the label's previous text; the no-title variant always passes null.
        if (title != null)
        {
            logic.GetComponent<UILabel>("Label_Title").text = title;
        }
        logic.GetComponent<UILabel>("Label_Content").text = content;
        GetButtonLabel(logic.GetGameObject("Button_Ok"), "Label_Ok").text = okText;
        GameObject cancelBtn = logic.GetGameObject("Button_Cancel");
        GetButtonLabel(cancelBtn, "Label_Cancel").text = cancelText;
        // In SingleBtn mode the cancel button is hidden, but its label text is still set.
        cancelBtn.SetActive(type == ConfirmType.DoubleBtn);

        _blCanClose = canClose;
        _callBack = callBack;
        _curAlertObj = logic.m_gameObj;
        // The cached object is attached again on each show, since CloseAlert removed it.
        Singleton<UIManager>.Instance.AddChild(_curAlertObj);
    }

    //按钮上的文字在按钮节点下找
    private UILabel GetButtonLabel(GameObject btn, string name)
    {
        OPLogicBase btnLogic = new OPLogicBase();
        btnLogic.SetPanelRoot(btn);
        return btnLogic.GetComponent<UILabel>(name);
    }

    private void OnClickOk(GameObject go)
    {
        CloseAlert(true);
    }

    private void OnClickCancel(GameObject go)
    {
        CloseAlert(false);
    }

    private void OnClickBG(GameObject go)
    {
        // With canClose false, a background click does nothing and the box stays open.
        if (_blCanClose)
        {
            CloseAlert(false);
        }
    }

    private void CloseAlert(bool value)
    {
        // A second close, such as a click landing after the box was already closed, does nothing
        // and does not call back again.
        if (_curAlertObj == null)
        {
            return;
        }
        Singleton<UIManager>.Instance.RemoveChild(_curAlertObj);
        _curAlertObj = null;
        //先清掉再回调, 回调里可以再打开确认框
        Action<bool> callBack = _callBack;
        _callBack = null;
        if (callBack != null)
        {
            callBack(value);
        }
    }
}
