// 替身: NGUI 的 UIPopupList —— 下拉选项(文字与数据), 当前选中项, 改变时执行 onChange
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<object> itemData = new List<object>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            // Unlike NGUI, UIPopupList.current is not set while the onChange callbacks run.
            EventDelegate.Execute(onChange);
        }
    }

    // 当前选中项的数据
    public object data
    {
        get
        {
            int i = items.IndexOf(mSelectedItem);
            return i >= 0 && i < itemData.Count ? itemData[i] : null;
        }
    }

    public void Clear()
    {
        items.Clear();
        itemData.Clear();
    }

    public void AddItem(string text, object data)
    {
        items.Add(text);
        itemData.Add(data);
    }
}
