/*
 * Shows a long scrollable list of notice messages while keeping only the rows near the visible
 * area alive. Messages arrive through AddTopMsg, AddNormalMsg and InsertNormalMsg and are merged
 * into one list, pinned ones first. Each frame, Update adds a row above or below when an edge row
 * is visible, and removes an edge row once it and its neighbour are both out of sight. It then
 * places an end marker below the last row. Rows are taken from and returned to a small pool.
 * InitGameObj must run before the first Update, which uses the end object even when there are no
 * messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILoopScrollView : MonoBehaviour
{
	#region variables
	public   GameObject     m_noteItemPrefab    { get; private set; }
	public   GameObject     m_scrollView        { get; private set; }  
	public   GameObject     m_endObj            { get; private set; }
	
	private UISprite        _endSprite;
	/// <summary>
	/// Topmost and bottommost rows shown; Update grows or trims the list at these two ends.
	/// </summary>
	private NoteItem        _firstNoteItem;
	private NoteItem        _lastNoteItem;
	
	/// <summary>
	/// Vertical space added between one row's bottom and the next row's top.
	/// </summary>
	private float           _flItemGapDist;
	private UIScrollView    _scrollView;
	
	private List<usercmd.RecentMessage>     _lstTopMsg      = new List<usercmd.RecentMessage>();    //置顶消息
	private List<usercmd.RecentMessage>     _lstNormalMsg   = new List<usercmd.RecentMessage>();    //正常消息
	private List<usercmd.RecentMessage>     _lstAllMsg      = new List<usercmd.RecentMessage>();    //所有消息（置顶的在前面）
    /// <summary>
    /// Rows currently alive, in top-to-bottom order; each row's m_dataIndex is its message's index
    /// in _lstAllMsg.
    /// </summary>
    private List<NoteItem>                  _lstNoteItem;											//公告Item列表
	
	private ulong                           _ulongID;
	
	private Vector3                         _itemStartPos   = Vector3.zero;                 //公告Item起始位置
	
	/// <summary>
	/// At most four spare rows are kept; PutNoteItemToPool disposes any beyond that.
	/// </summary>
	private Queue<NoteItem>                 _queNoteItemPool= new Queue<NoteItem>();        //公告Item缓冲池
	
	private bool            _blIsAwaked;
	#endregion
	
	#region public method
	public void InitGameObj(GameObject itemPrefab, GameObject scrollView, GameObject endObj)
	{
		m_noteItemPrefab			= itemPrefab;
		m_scrollView				= scrollView;
        m_endObj                    = endObj;
        _scrollView                 = m_scrollView.GetComponent<UIScrollView>();
        // The end object must have a child named GameObj_EndDycBG with a sprite, whose height
        // ResetEndObjHeight adjusts.
        _endSprite                  = m_endObj.transform.Find("GameObj_EndDycBG").GetComponent<UISprite>();
	}
    
	///<summary>添加置顶公告消息（该消息便于统一管理）</summary>
    public void AddTopMsg(List<usercmd.RecentMessage> lst)
	{
		// Pinned messages stack up across calls; _lstAllMsg is rebuilt from all pinned and normal ones.
		_lstTopMsg.AddRange(lst);
		AllMsgChange();
	}
	///<summary>添加正常的公告消息（显示出来）</summary>
    public void AddNormalMsg(List<usercmd.RecentMessage> value)
	{
		_lstNormalMsg.AddRange(value);
		AllMsgChange();
	}
	private void AllMsgChange()
	{
		_lstAllMsg.Clear();
		
		//合并所有消息
		if (_lstTopMsg != null && _lstTopMsg.Count > 0)
			_lstAllMsg.AddRange(_lstTopMsg);
		_lstAllMsg.AddRange(_lstNormalMsg);
		
		//避免公告高度变化导致滑动位置错误
		if (_lstNoteItem != null)
		{
			foreach (NoteItem noteItem in _lstNoteItem)
			{
				if (noteItem.m_curMsgData == null)
					continue;
				// Re-point each shown row at its message's new index, so rows added above or below it
				// in Update continue from the right place.
				noteItem.m_dataIndex	= _lstAllMsg.IndexOf(noteItem.m_curMsgData);
			}
		}
	}
	public void DelMsg(usercmd.RecentMessage msg)
	{
		//移除
		int index = _lstAllMsg.IndexOf(msg);
		if (_lstAllMsg.Contains(msg))
            _lstAllMsg.Remove(msg);
		if (_lstTopMsg.Contains(msg))
            _lstTopMsg.Remove(msg);
		if (_lstNormalMsg.Contains(msg))
            _lstNormalMsg.Remove(msg);
		
		//如果是最后一个，只需移除公告Item便可
		if (index >= _lstAllMsg.Count)
		{
			PutNoteItemToPool(_lstNoteItem[_lstNoteItem.Count - 1]);
			 _lstNoteItem.RemoveAt(_lstNoteItem.Count - 1);
		}
		else
		{
			//Item数据更新
			for (int i = _lstNoteItem.Count - 1; i >= 0; i--)
			{
                // Rows now past the end of the data are dropped; rows from the deleted one on take the message
                // now at their index, so the view closes the gap.
                if (_lstNoteItem[i].m_dataIndex >= _lstAllMsg.Count)
				{
					PutNoteItemToPool(_lstNoteItem[i]);
					_lstNoteItem.RemoveAt(i);
				}
                else if (_lstNoteItem[i].m_dataIndex >= index)
				{
					//更新公告Item数据(被删位置及其后的Item才需要移位)
					usercmd.RecentMessage data = _lstAllMsg[_lstNoteItem[i].m_dataIndex];
                    _lstNoteItem[i].SetInfo(data, _lstTopMsg.Contains(data));
				}
			}
		}
		
		//排版公告Item
		if (_lstNoteItem.Count > 0)
		{
			_lastNoteItem	= _lstNoteItem[_lstNoteItem.Count - 1];
            // Rows are restacked from the first one down, each placed one height plus gap below
            // the previous, because a row's height may change with its new message.
            for (int j = 1; j < _lstNoteItem.Count; j++)
            {
                _lstNoteItem[j].localPosition = _lstNoteItem[j - 1].localPosition
						                    - new Vector3(0, _lstNoteItem[j - 1].m_flHeight + _flItemGapDist, 0);
            }
		}
		else
		{
			// With no rows left, the end marker goes back to the start position.
			m_endObj.transform.localPosition = _itemStartPos;
			ResetEndObjHeight();
		}
	}
	
	///<summary>重置尾部Object高度（防止拉伸变形）</summary>
	private void ResetEndObjHeight()
	{
		// Applies only when the end marker is at y -110 or lower: the height becomes 480 plus y,
		// so y -200 gives 280. Above -110 the height is left as it was.
		if (m_endObj.transform.localPosition.y <= -110)
            _endSprite.height = 480 + (int)m_endObj.transform.localPosition.y;
	}
	#endregion
	
	#region Unity Methodes
    public void InsertNormalMsg(List<usercmd.RecentMessage> value)
	{
		// Messages go in at the front of the normal list, which still comes after the pinned ones;
		// AllMsgChange re-indexes the shown rows so they keep their messages.
		_lstNormalMsg.InsertRange(0, value);
		AllMsgChange();
	}
	private void Update()
    {
		if (_lstAllMsg.Count == 0)
		{
			// With no data, only the end marker is placed; rows are not touched.
			m_endObj.transform.localPosition	= _itemStartPos;
			ResetEndObjHeight();
			return;
		}
		
		if (_lstNoteItem == null || _lstNoteItem.Count == 0)
        {
			// When starting, or restarting from no rows, the first row shows message 0 at the
			// start position.
			_lstNoteItem	= new List<NoteItem>();
            NoteItem newNoteItem = GetNoteItemFromPool();
			InitNoteItem(newNoteItem, 0, _lstAllMsg[0]);
            _firstNoteItem = _lastNoteItem = newNoteItem;
            _lstNoteItem.Add(newNoteItem);
        }
		
		bool blIsNoVisible = true;
		foreach (NoteItem noteItem in _lstNoteItem)
        {
            if (noteItem.IsVisible)
                blIsNoVisible = false;
        }
        // If no row is visible, the list is left as it is for this frame.
        if (blIsNoVisible)
            return;
			
		// At most one row is added or removed at the top per frame, and likewise at the bottom, so
		// a fast scroll fills in over several frames.
		if (_firstNoteItem.IsVisible)
		{
			if (_firstNoteItem.m_dataIndex > 0)
			{
				//在前面增加
				NoteItem newNoteItem	= GetNoteItemFromPool();
				int newIndex			= _firstNoteItem.m_dataIndex - 1;
				AddToFront(_firstNoteItem, newNoteItem, newIndex, _lstAllMsg[newIndex]);
				_firstNoteItem			= newNoteItem;
				_lstNoteItem.Insert(0, newNoteItem);
			}
		}
		else if (_lstNoteItem.Count >= 2 && !_lstNoteItem[0].IsVisible && !_lstNoteItem[1].IsVisible)
		{
			//前部移除
			_lstNoteItem.Remove(_firstNoteItem);
			PutNoteItemToPool(_firstNoteItem);
			_firstNoteItem		= _lstNoteItem[0];
		}
		
		//底部的容器碰壁，则增加新的在底部，以便循环
		if (_lastNoteItem.IsVisible)
		{
			// Rows are only added while messages remain past the last row's index.
			if (_lastNoteItem.m_dataIndex < _lstAllMsg.Count - 1)
			{
				NoteItem newNoteItem	= GetNoteItemFromPool();
				int newIndex			= _lastNoteItem.m_dataIndex + 1;
				AddToBack(_lastNoteItem, newNoteItem, newIndex, _lstAllMsg[newIndex]);
				_lastNoteItem			= newNoteItem;
				_lstNoteItem.Add(newNoteItem);
			}
		}
		else if (_lstNoteItem.Count >= 2 && !_lstNoteItem[_lstNoteItem.Count - 1].IsVisible 
				&& !_lstNoteItem[_lstNoteItem.Count - 2].IsVisible)
		{
			//尾部移除
			_lstNoteItem.Remove(_lastNoteItem);
			PutNoteItemToPool(_lastNoteItem);
			_lastNoteItem		= _lstNoteItem[_lstNoteItem.Count - 1];
		}
		
		//摆放底部结尾
		m_endObj.transform.localPosition	= _lastNoteItem.localPosition
							  - new Vector3(0, _lastNoteItem.m_flHeight + _flItemGapDist, 0);
		ResetEndObjHeight();
    }
	///<summary>向后排队（会复用之前的内存）</summary>
	private void AddToBack(NoteItem lastItem, NoteItem newItem, int newIndex, usercmd.RecentMessage newData)
    {
        InitNoteItem(newItem, newIndex, newData);
        // Stacks downward: the new row's y is the previous row's y minus that row's height and the
        // gap. A previous row at y 0 with height 100 and gap 10 puts the new row at y -110.
        float dist = lastItem.m_flHeight + _flItemGapDist;
        newItem.localPosition = lastItem.localPosition - new Vector3(0, dist, 0);
    }
	///<summary>向前排队（会复用之前的内存）</summary>
	private void AddToFront(NoteItem preNoteItem, NoteItem newNoteItem, int newIndex, usercmd.RecentMessage newData)
    {
        InitNoteItem(newNoteItem, newIndex, newData);
        // Going upward, the new row's own height is used, so its bottom sits one gap above the old
        // top row.
        float dist = newNoteItem.m_flHeight + _flItemGapDist;
        newNoteItem.localPosition = preNoteItem.localPosition + new Vector3(0, dist, 0);
    }
    private void InitNoteItem(NoteItem item, int index, usercmd.RecentMessage data)
    {
        item.m_dataIndex = index;
        item.SetInfo(data, _lstTopMsg.Contains(data));
        // The position is reset to the start; callers that stack the row overwrite it afterwards.
        item.localPosition = _itemStartPos;
    }
	///<summary>从缓冲池获得公告Item</summary>
    private NoteItem GetNoteItemFromPool()
    {
		NoteItem item;
        if (_queNoteItemPool.Count == 0)
        {
			// New rows are created from the prefab as children of the scroll view.
			GameObject go		= NGUITools.AddChild(m_scrollView, m_noteItemPrefab);
			item				= new NoteItem();
			item.SetDisplayObject(go);
        }
        else
		{	
			item				= _queNoteItemPool.Dequeue();
        }
        // Both new and pooled rows are shown before use.
        item.Show();
		return item;
	}
	///<summary>将公告Item放入缓冲池</summary>
    private void PutNoteItemToPool(NoteItem item)
    {
        // The pool holds at most four rows; if it already holds four, the row is disposed instead.
        if (_queNoteItemPool.Count > 3)
        {
            item.Dispose();
            return;
        }
        item.Hide();
        _queNoteItemPool.Enqueue(item);
    }
	#endregion
	
	
	#region getters and setters
	//获得最后一条NormalMsg
	public usercmd.RecentMessage    LastNormalMsg
	{
		get 
		{
			// Returns null when there are no normal messages.
			if (_lstNormalMsg.Count == 0)
				return null;
			
			return _lstNormalMsg[_lstNormalMsg.Count - 1];
		}
	}
	public int                      NormalMsgCount
	{
		get { return _lstNormalMsg.Count; }
	}
	public usercmd.RecentMessage    FirstNormalMsg
	{
		// There is no empty check here, so at least one normal message is needed.
		get { return _lstNormalMsg[0]; }
	}
	
	///<summary>清空所有公告</summary>
    public void ClearAllNote()
    {
		//数据
        _lstAllMsg.Clear();
		_lstNormalMsg.Clear();
		_lstTopMsg.Clear();
					
		//移除View(将NoteItem放入对象池)
		if (_lstNoteItem != null && _lstNoteItem.Count > 0)
		{
            // Rows go through PutNoteItemToPool, so any beyond the pool limit are disposed.
            foreach (NoteItem item in _lstNoteItem)
            {
		        PutNoteItemToPool(item);
	        }
            _lstNoteItem.Clear();
		}
        if (_scrollView != null)
            MainEntry.Instance.StartCoroutine(UpdateScrollView());
    }

    IEnumerator UpdateScrollView()
    {
        // Resets at the end of this frame and again at the end of the next one.
        yield return new WaitForEndOfFrame();
        _scrollView.ResetPosition();
        yield return new WaitForEndOfFrame();
        _scrollView.ResetPosition();
    }
	#endregion
}
