// 替身: NGUI 的 UICamera —— 事件相机的静态量, 以及宿主代替鼠标与键盘的 HostClick / HostType
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static List<UICamera> list = new List<UICamera>();

    public static Vector3 lastWorldPosition;
    public static Camera currentCamera;

    public static Camera mainCamera { get { return list.Count > 0 ? list[0].GetComponent<Camera>() : null; } }

    void Awake()
    {
        list.Add(this);
        if (currentCamera == null) currentCamera = GetComponent<Camera>();
    }

    void OnDestroy() { list.Remove(this); }

    static T Find<T>(GameObject go) where T : Component
    {
        T[] all = go.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }

    // 像真实点击一样: 按下, 抬起, 点击; 物体未激活或碰撞体被关时点不到
    public static void HostClick(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            Debug.LogWarning("HostClick: 物体不可见, 点不到");
            return;
        }
        // Only a disabled 3D Collider blocks this click, and an object with no collider still gets
        // it, while NGUI's own input reaches only objects whose collider a ray hits.
        foreach (Collider c in go.GetComponents<Collider>())
        {
            if (!c.enabled)
            {
                Debug.LogWarning("HostClick: " + go.name + " 的碰撞体已关闭, 点不到");
                return;
            }
        }
        if (mainCamera != null) currentCamera = mainCamera;
        lastWorldPosition = go.transform.position;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
    }

    // 输入框: 填入文字 (变了就 onChange), 再提交 onSubmit; 下拉框: 选中文字相同的一项
    public static void HostType(GameObject go, string text)
    {
        UIInput input = Find<UIInput>(go);
        if (input != null)
        {
            input.value = text;
            input.Submit();
            return;
        }
        UIPopupList pop = Find<UIPopupList>(go);
        if (pop != null && pop.items.Contains(text))
        {
            pop.value = text;
            return;
        }
        Debug.LogWarning("HostType: " + go.name + " 没有输入框或选项 " + text);
    }
}
