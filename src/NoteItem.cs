/*
 * Binds one RecentMessage to a recycled list row. SetInfo fills the labels, decides which buttons
 * appear, and estimates m_flHeight from the wrapped text so the scroll view can stack rows;
 * IsVisible tests that height against the fixed viewport. Liking calls the server directly and,
 * when the callback runs, patches the shared message object. Reply and delete only raise a
 * PersionalEvent carrying the message, for the board view to handle. m_curMsgData is replaced on
 * every SetInfo, so late callbacks check it before refreshing.
 */
using System;
using UnityEngine;
using usercmd;

/// <summary>
/// 留言板的一条留言(UILoopScrollView循环使用): 头像, 账号, 内容, 主人回复, 时间, 点赞; 回复和删除交给留言板
/// </summary>
public class NoteItem : UIBaseView
{
    //滚动区可视高度(与UILoopScrollView尾部底图的480一致), 列表从0往下排
    private const float VIEW_HEIGHT = 480f;
    /// <summary>
    /// Measured in the units of StrUtil.GetStringCharLength and used only for the height estimate;
    /// the label wraps on its own.
    /// </summary>
    private const int LINE_CHAR_COUNT = 40;
    private const float LINE_HEIGHT = 26f;

    private UITexture _icon;
    private UILabel _nameLabel;
    private UILabel _contentLabel;
    private UILabel _replyLabel;
    private UILabel _timeLabel;
    private UILabel _likeLabel;
    private GameObject _likedObj;
    private GameObject _topObj;
    private GameObject _replyBtn;
    private GameObject _deleteBtn;

    /// <summary>
    /// Set and read by the owning list; nothing in this class uses it.
    /// </summary>
    public int m_dataIndex { get; set; }
    public RecentMessage m_curMsgData { get; private set; }
    /// <summary>
    /// Estimated pixel height of the row; it is zero until SetInfo has run.
    /// </summary>
    public float m_flHeight { get; private set; }

    public Vector3 localPosition
    {
        get { return DisplayObject.transform.localPosition; }
        set { DisplayObject.transform.localPosition = value; }
    }

    //与可视区有重叠
    public bool IsVisible
    {
        get
        {
            float top = localPosition.y;
            // y is the row's top edge and rows grow downward, so the row overlaps the band from
            // -480 to 0 when its top is not below -480 and its bottom (top - height) is not above
            // 0. For example, top -450 with height 122 puts the bottom at -572, and the row still
            // counts as visible.
            return top >= -VIEW_HEIGHT && top - m_flHeight <= 0;
        }
    }

    protected override void InitView()
    {
        base.InitView();
        _icon = _opLogicBase.GetComponent<UITexture>("Texture_Head");
        _nameLabel = _opLogicBase.GetComponent<UILabel>("Label_Name");
        _contentLabel = _opLogicBase.GetComponent<UILabel>("Label_Content");
        _replyLabel = _opLogicBase.GetComponent<UILabel>("Label_Reply");
        _timeLabel = _opLogicBase.GetComponent<UILabel>("Label_Time");
        _likeLabel = _opLogicBase.GetComponent<UILabel>("Label_Like");
        _likedObj = _opLogicBase.GetGameObject("Texture_Liked");
        _topObj = _opLogicBase.GetGameObject("Sprite_Top");
        _replyBtn = _opLogicBase.GetGameObject("Button_Reply");
        _deleteBtn = _opLogicBase.GetGameObject("Button_Delete");

        UIEventListener.Get(_opLogicBase.GetGameObject("Button_Like")).onClick = OnClickLike;
        UIEventListener.Get(_replyBtn).onClick = OnClickReply;
        UIEventListener.Get(_deleteBtn).onClick = OnClickDelete;
    }

    public void SetInfo(RecentMessage msg, bool isTop)
    {
        m_curMsgData = msg;
        uint iconId = msg.Icon;
        // Icon ids outside 1001..1006 fall back to 1001, so the texture name is always built from
        // an id in that range.
        if (iconId < 1001 || iconId > 1006) iconId = 1001;
        _icon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(iconId + "_3");
        _nameLabel.text = msg.Account;
        _contentLabel.text = msg.Content;
        // Time is in Unix seconds and is shown in the device's local time zone.
        _timeLabel.text = DateTimeOffset.FromUnixTimeSeconds(msg.Time).LocalDateTime.ToString("MM-dd HH:mm");
        _topObj.SetActive(isTop);

        bool hasReply = !string.IsNullOrEmpty(msg.Reply);
        _replyLabel.gameObject.SetActive(hasReply);
        // The label is cleared as well as hidden because the row is reused and its text feeds the
        // height calculation below.
        _replyLabel.text = hasReply ? "主人回复：" + msg.Reply : string.Empty;

        // 留言板主人可以回复和删除, 留言者可以删除自己的留言
        bool isMyBoard = Singleton<PersionalDataModel>.Instance.m_uid == LocalDataManager.ID;
        // Reply is shown only to the board owner and only while the message has no reply; delete
        // is shown to the owner or to the message's author.
        _replyBtn.SetActive(isMyBoard && !hasReply);
        _deleteBtn.SetActive(isMyBoard || msg.Uid == LocalDataManager.ID);
        RefreshLike();

        // A fixed 70 px plus 26 px per estimated line; the reply's line count uses the label text,
        // prefix included. Example: content measuring 85 gives (85-1)/40+1 = 3 lines, so a row
        // without a reply is 70 + 78 = 148.
        m_flHeight = 70f + LINE_HEIGHT * GetLineCount(msg.Content) + (hasReply ? LINE_HEIGHT * GetLineCount(_replyLabel.text) : 0f);
    }

    private int GetLineCount(string text)
    {
        int length = StrUtil.GetStringCharLength(text);
        // Ceiling division by 40, with empty text still counted as one line: a length of 40 gives
        // 1 line and 41 gives 2.
        return length <= 0 ? 1 : (length - 1) / LINE_CHAR_COUNT + 1;
    }

    private void RefreshLike()
    {
        _likeLabel.text = m_curMsgData.StarNum.ToString();
        _likedObj.SetActive(m_curMsgData.IsStar);
    }

    /// <summary>
    /// 点赞/取消点赞, 成功后改本条数据
    /// </summary>
    private void OnClickLike(GameObject go)
    {
        // Captured locally, so a row recycled to another message before the reply arrives still
        // updates the message that was clicked.
        RecentMessage msg = m_curMsgData;
        if (msg == null)
        {
            return;
        }
        // The toggle reads IsStar again when it runs and flips whatever state the message has at
        // that moment; the count never drops below zero.
        Action<RetErrorMsg> callBack = NetworkUpdater.CheckBack(() =>
        {
            if (msg.IsStar)
            {
                msg.IsStar = false;
                msg.StarNum = msg.StarNum > 0 ? msg.StarNum - 1 : 0;
            }
            else
            {
                msg.IsStar = true;
                msg.StarNum++;
            }
            // Refreshes only if this row still shows the same message.
            if (m_curMsgData == msg)
            {
                RefreshLike();
            }
        });
        // The request is chosen from the state at click time: a liked message sends an unlike, any
        // other sends a like.
        if (msg.IsStar)
        {
            NetworkUpdater.instance.RetDelMsgStar(callBack, msg.Mid);
        }
        else
        {
            NetworkUpdater.instance.RetAddMesStar(callBack, msg.Mid);
        }
    }

    private void OnClickReply(GameObject go)
    {
        DispatchNoteEvent(PersionalEvent.NOTE_REPLY);
    }

    private void OnClickDelete(GameObject go)
    {
        DispatchNoteEvent(PersionalEvent.NOTE_DEL);
    }

    private void DispatchNoteEvent(string type)
    {
        // Nothing is dispatched until SetInfo has bound a message.
        if (m_curMsgData == null)
        {
            return;
        }
        // Both the id and the object travel with the event. The board view uses the object for the
        // reply target and for local removal, and the id for the delete request.
        PersionalEvent evt = new PersionalEvent(type);
        evt.m_strMid = m_curMsgData.Mid;
        evt.m_msgData = m_curMsgData;
        EventDispatcher.Instance.DispatchEvent(evt);
    }
}
