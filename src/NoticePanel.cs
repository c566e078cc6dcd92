/*
 * Shows the notice popup, filled from NoticeDataMgr according to m_curStep. When the first notice
 * is closed and a regular notice exists, the step advances and the popup reopens with that notice.
 */
using UnityEngine;

public class NoticePanel : Pop_NoticePanel
{
    private UILabel _titleLabel;

    public override void Init()
    {
        base.Init();
        _titleLabel = _OPLogicBase.GetGameObject("NoticeTitle").GetComponent<UILabel>();

        UIEventListener.Get(Button_Land).onClick = OnClickClosed;
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        // The incoming argument is discarded; all content comes from NoticeDataMgr.
        base.ShowUI(uiName, null);
        // Steps other than 1 or 2 leave the title and content unchanged.
        switch (Singleton<NoticeDataMgr>.Instance.m_curStep)
        {
            case 1:
                _titleLabel.text = "游戏通知";
                Label_NoticeContent.text = Singleton<NoticeDataMgr>.Instance.FirstNoticText;
                break;

            case 2:
                _titleLabel.text = "游戏公告";
                Label_NoticeContent.text = Singleton<NoticeDataMgr>.Instance.NoticText;
                break;
        }
    }

    private void OnClickClosed(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.Notice);
        // Advancing to step 2 and reopening shows the regular notice right after the first one.
        if (Singleton<NoticeDataMgr>.Instance.m_curStep == 1 && Singleton<NoticeDataMgr>.Instance.NoticText.Length > 0)
        {
            Singleton<NoticeDataMgr>.Instance.m_curStep++;
            Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Notice, null);
        }
    }
}
