// 替身: NGUI 的 UIInput —— 保存输入的文字, 改变时执行 onChange, 提交时执行 onSubmit
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    string mValue = string.Empty;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = string.Empty;
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>
    /// Unlike NGUI, UIInput.current is not set while the onSubmit callbacks run.
    /// </summary>
    public void Submit() { EventDelegate.Execute(onSubmit); }
}
