// 替身: NGUI 的 UIGrid —— Reposition 把激活的子物体按顺序排成一列
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    /// <summary>
    /// Always stacks the active children in one vertical column, whereas NGUI's UIGrid defaults to
    /// a horizontal arrangement and can wrap lines and sort children.
    /// </summary>
    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
                t.localPosition = new Vector3(0f, -cellHeight * n++, 0f);
        }
    }
}
