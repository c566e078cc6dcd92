/*
 * Finds descendants of one root GameObject by name, level by level, and GetComponent is a thin
 * wrapper over that search. Callers create one finder per subtree (a panel, a tab, a list row) and
 * must call SetPanelRoot before any lookup, since a null root makes every lookup return null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面节点查找: 以m_gameObj为根, 按名字找子孙节点(未激活的也算)
/// </summary>
public class OPLogicBase
{
    public GameObject m_gameObj;

    public OPLogicBase()
    {
    }

    public void SetPanelRoot(GameObject root)
    {
        m_gameObj = root;
    }

    /// <summary>
    /// 按层查找(浅层优先); 找不到时交给Transform.Find(占位预设会当场长出该节点, 普通物体返回null)
    /// </summary>
    public GameObject GetGameObject(string name)
    {
        if (m_gameObj == null)
        {
            return null;
        }
        // Breadth-first: each level is checked in full before going deeper, so the shallowest
        // match wins, and among siblings the lower child index wins.
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(m_gameObj.transform);
        while (queue.Count > 0)
        {
            Transform parent = queue.Dequeue();
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.gameObject == null)
                {
                    continue;
                }
                if (child.name == name)
                {
                    return child.gameObject;
                }
                // A matching child returns at once; only non-matching children are queued, and
                // their subtrees are searched later.
                queue.Enqueue(child);
            }
        }
        // Reached only after the full search fails; Transform.Find also accepts a slash-separated
        // path.
        Transform tf = m_gameObj.transform.Find(name);
        return tf != null ? tf.gameObject : null;
    }

    public T GetComponent<T>(string name) where T : Component
    {
        GameObject go = GetGameObject(name);
        // Returns null both when the node is absent and when it has no T component.
        return go != null ? go.GetComponent<T>() : null;
    }
}
