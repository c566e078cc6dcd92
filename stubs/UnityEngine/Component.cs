// 引擎替身: UnityEngine.Component 与 Behaviour —— 挂在 GameObject 上的组件基类
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { m_go.SendMessage(methodName, value); }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses to
            // destroy a Transform component and logs an error instead.
            if (this is Transform) { m_go.DestroyNow(); return; }
            var b = this as MonoBehaviour;
            if (b != null)
            {
                b.Sleep();
                if (b.m_awoken) b.Call("OnDestroy", null, false);
            }
            m_destroyed = true;
            m_go.m_components.Remove(this);
        }

        internal override Object CloneObject()
        {
            var map = new System.Collections.Generic.Dictionary<Object, Object>();
            m_go.Clone(map);
            return map[this];
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                var b = this as MonoBehaviour;
                if (b != null && b.m_awoken && m_go.Live) { if (value) b.Wake(); else b.Sleep(); }
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_go.activeInHierarchy; } }
    }
}
