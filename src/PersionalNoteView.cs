/*
 * Drives a profile's guestbook around one UILoopScrollView. ReloadNotes clears the list and chains
 * a top-messages request into the first page of recent messages; OnLoadMore pages backward from
 * the last message; CheckNewNotes asks for anything newer than the first message and reloads if
 * any exists. Every network callback captures the uid it was sent for and drops its result if _uid
 * has changed since. Rows raise NOTE_REPLY and NOTE_DEL, which set the reply target or confirm and
 * send a delete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using usercmd;

/// <summary>
/// 个人主页的留言板: 置顶留言+最近留言(循环列表), 点列表尾部加载更早的留言; 留言, 主人回复, 删除
/// </summary>
public class PersionalNoteView : UIBaseView
{
    private UILoopScrollView _loopScrollView;
    private UIInput _noteInput;
    private UILabel _replyTipsLabel;
    private UILabel _moreLabel;
    private GameObject _noDataObj;

    /// <summary>
    /// Owner of the board being shown; every callback compares against it.
    /// </summary>
    private ulong _uid;
    /// <summary>
    /// Becomes true once a load has started, so the first Show always loads.
    /// </summary>
    private bool _blLoaded;
    /// <summary>
    /// Blocks overlapping OnLoadMore requests until the reply for the current uid arrives or the
    /// list is reloaded.
    /// </summary>
    private bool _blLoadingMore;
    //正在回复的留言, 为空时是普通留言
    private RecentMessage _replyMsg;

    protected override void InitView()
    {
        base.InitView();
        // The template row is hidden, and the scroll view uses it as the prototype for its rows.
        GameObject noteItemPrefab = _opLogicBase.GetGameObject("UI_NoteItem");
        noteItemPrefab.SetActive(false);
        GameObject endObj = _opLogicBase.GetGameObject("GameObj_NoteEnd");
        _loopScrollView = DisplayObject.AddComponent<UILoopScrollView>();
        _loopScrollView.InitGameObj(noteItemPrefab, _opLogicBase.GetGameObject("NoteListPanel"), endObj);

        _moreLabel = _opLogicBase.GetComponent<UILabel>("Label_More");
        _noDataObj = _opLogicBase.GetGameObject("Label_NoData");
        _noDataObj.GetComponent<UILabel>().text = "还没有留言";
        _noteInput = _opLogicBase.GetComponent<UIInput>("Input_Note");
        _replyTipsLabel = _opLogicBase.GetComponent<UILabel>("Label_ReplyTips");

        UIEventListener.Get(endObj).onClick = OnLoadMore;
        UIEventListener.Get(_opLogicBase.GetGameObject("Button_Send")).onClick = OnSend;
        UIEventListener.Get(_replyTipsLabel.gameObject).onClick = OnCancelReply;
    }

    protected override void AddEvent()
    {
        EventDispatcher.Instance.AddEventListener(PersionalEvent.NOTE_REPLY, OnNoteReply);
        EventDispatcher.Instance.AddEventListener(PersionalEvent.NOTE_DEL, OnNoteDel);
    }

    protected override void RemoveEvent()
    {
        EventDispatcher.Instance.RemoveEventListener(PersionalEvent.NOTE_REPLY, OnNoteReply);
        EventDispatcher.Instance.RemoveEventListener(PersionalEvent.NOTE_DEL, OnNoteDel);
    }

    /// <summary>
    /// arg为主页的玩家uid; 换了玩家重新加载, 同一玩家只查有没有新留言
    /// </summary>
    public override void Show(object arg = null)
    {
        // arg must be present and print as an unsigned integer; a null arg throws here.
        ulong uid = ulong.Parse(arg.ToString());
        base.Show(arg);
        // Drops any reply target left over from an earlier visit.
        SetReplyMsg(null);
        if (uid != _uid || !_blLoaded)
        {
            _uid = uid;
            ReloadNotes();
        }
        else
        {
            CheckNewNotes();
        }
    }

    public override void Hide(object arg = null)
    {
        base.Hide(arg);
        SetReplyMsg(null);
    }

    /// <summary>
    /// 清空后先取置顶留言, 再取第一页最近留言
    /// </summary>
    private void ReloadNotes()
    {
        ulong uid = _uid;
        // Set before the requests go out, so a second Show while they are pending checks for new
        // notes instead of reloading again.
        _blLoaded = true;
        _blLoadingMore = false;
        _loopScrollView.ClearAllNote();
        _noDataObj.SetActive(false);
        _moreLabel.text = string.Empty;

        Action<RetRecentMessages, RetErrorMsg> recentBack = (RetRecentMessages msg, RetErrorMsg err) =>
        {
            // A null reply is ignored, which leaves the end tips blank.
            if (uid != _uid || msg == null)
            {
                return;
            }
            _loopScrollView.AddNormalMsg(msg.Msgs);
            // A non-empty page means more may exist; an empty page shows the "no more" text.
            RefreshEndTips(msg.Msgs.Count > 0);
        };
        Action<RetGetTopMessages, RetErrorMsg> topBack = (RetGetTopMessages msg, RetErrorMsg err) =>
        {
            if (uid != _uid)
            {
                return;
            }
            if (msg != null)
            {
                _loopScrollView.AddTopMsg(msg.Msgs);
            }
            // Chained here so top messages are always added before the recent page, even when the
            // top reply is null.
            NetworkUpdater.instance.RetNextMessage(recentBack, uid, string.Empty);
        };
        NetworkUpdater.instance.GetTopMessages(topBack, uid);
    }

    /// <summary>
    /// 查询比最新一条更新的留言, 有则重新加载列表
    /// </summary>
    private void CheckNewNotes()
    {
        if (_loopScrollView.NormalMsgCount == 0)
        {
            // With no recent messages there is no id to compare against, so a full reload is done
            // instead.
            ReloadNotes();
            return;
        }
        ulong uid = _uid;
        Action<RetNewMessages, RetErrorMsg> newBack = (RetNewMessages msg, RetErrorMsg err) =>
        {
            if (uid == _uid && msg != null && msg.Msgs.Count > 0)
            {
                // Any newer message triggers a full reload rather than an insert at the head.
                ReloadNotes();
            }
        };
        // The first recent message's id is the cursor for the newer-than query.
        NetworkUpdater.instance.GetNewMessages(newBack, uid, _loopScrollView.FirstNormalMsg.Mid);
    }

    private void RefreshEndTips(bool hasMore)
    {
        // The empty-state label counts only recent messages; top messages do not count.
        _noDataObj.SetActive(_loopScrollView.NormalMsgCount == 0);
        _moreLabel.text = hasMore ? "点击加载更多留言" : "没有更多留言了";
    }

    /// <summary>
    /// 点列表尾部: 取最后一条之前的留言
    /// </summary>
    private void OnLoadMore(GameObject go)
    {
        RecentMessage last = _loopScrollView.LastNormalMsg;
        // last is null when no recent messages are loaded.
        if (_blLoadingMore || last == null)
        {
            return;
        }
        _blLoadingMore = true;
        ulong uid = _uid;
        Action<RetRecentMessages, RetErrorMsg> recentBack = (RetRecentMessages msg, RetErrorMsg err) =>
        {
            if (uid != _uid)
            {
                return;
            }
            // Cleared only when the uid still matches; if the uid changed, ReloadNotes has already
            // reset it.
            _blLoadingMore = false;
            if (msg == null)
            {
                return;
            }
            _loopScrollView.AddNormalMsg(msg.Msgs);
            RefreshEndTips(msg.Msgs.Count > 0);
        };
        // Passes the last loaded id as the cursor, whereas the first page passes an empty string.
        NetworkUpdater.instance.RetNextMessage(recentBack, uid, last.Mid);
    }

    private void OnSend(GameObject go)
    {
        // The input is trimmed before the empty check, so whitespace alone counts as empty.
        string content = StrUtil.Trim(_noteInput.value, true);
        if (content.Length == 0)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("留言内容不能为空");
            return;
        }
        if (!unsafeconfig.CheckTextSafe(content))
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg(LanguageManager.GetLanguage("246"));
            return;
        }

        // Captured at send time, so the success text and the follow-up match the request that was
        // sent even if the target changes meanwhile.
        bool isReply = _replyMsg != null;
        Action<RetErrorMsg> sendBack = NetworkUpdater.CheckBack(() =>
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg(isReply ? "回复成功" : "留言成功");
            _noteInput.value = string.Empty;
            SetReplyMsg(null);
            if (isReply)
            {
                // A reply changes an existing message, so the whole list is reloaded; a new note
                // only needs the check for newer messages.
                ReloadNotes();
            }
            else
            {
                CheckNewNotes();
            }
        });
        if (isReply)
        {
            NetworkUpdater.instance.RetReplayMessage(sendBack, _replyMsg.Mid, content);
        }
        else
        {
            NetworkUpdater.instance.RetLeaveMessage(sendBack, _uid, content);
        }
    }

    private void OnNoteReply(BaseEvent evt)
    {
        PersionalEvent noteEvt = evt as PersionalEvent;
        if (noteEvt != null)
        {
            SetReplyMsg(noteEvt.m_msgData);
        }
    }

    private void OnCancelReply(GameObject go)
    {
        SetReplyMsg(null);
    }

    private void SetReplyMsg(RecentMessage msg)
    {
        _replyMsg = msg;
        _replyTipsLabel.gameObject.SetActive(msg != null);
        // Clicking this label cancels the reply through OnCancelReply.
        _replyTipsLabel.text = msg != null ? "回复 " + msg.Account + "（点击取消）" : string.Empty;
    }

    private void OnNoteDel(BaseEvent evt)
    {
        PersionalEvent noteEvt = evt as PersionalEvent;
        if (noteEvt == null)
        {
            return;
        }
        // Captured for the success callback, which removes this object from the list.
        RecentMessage delMsg = noteEvt.m_msgData;
        Action<RetErrorMsg> delBack = NetworkUpdater.CheckBack(() =>
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("删除成功");
            _loopScrollView.DelMsg(delMsg);
            // Only the empty-state label is updated; the end tips are left as they were.
            _noDataObj.SetActive(_loopScrollView.NormalMsgCount == 0);
        });
        Action<bool> sureBack = value =>
        {
            if (value)
            {
                // The delete is sent only when the dialog reports confirmation.
                NetworkUpdater.instance.RetDeleteMessage(delBack, noteEvt.m_strMid);
            }
        };
        Singleton<UIAlertMgr>.Instance.ShowNoTitleConfirm("确定要删除这条留言吗？", ConfirmType.SingleBtn, true, sureBack, "确定", "取消");
    }
}
