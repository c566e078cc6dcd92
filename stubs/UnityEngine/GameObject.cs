// 引擎替身: UnityEngine.GameObject —— 激活, 组件, 场景查找, 克隆, 缺失美术的占位物体
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's GameObject in memory. Every object registers with EngineHost, and
    /// components live in a plain list. Activation changes wake or sleep behaviours down the tree,
    /// and cloning copies the whole hierarchy and points references into it.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_asset;        // 资源(预制体), 不在场景中
        internal bool m_placeholder;  // 空白占位: Find 长出子物体, GetComponent 添上组件
        bool m_active = true;
        readonly Transform m_transform;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            m_transform = new Transform { m_go = this };
            m_components.Add(m_transform);
            EngineHost.s_objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.m_go.activeInHierarchy); }
        }
        internal bool InScene { get { return !m_destroyed && !m_transform.root.m_go.m_asset; } }
        internal bool Live { get { return InScene && activeInHierarchy; } }
        internal bool UnderPlaceholder
        {
            get
            {
                for (var t = m_transform; t != null; t = t.m_parent) if (t.m_go.m_placeholder) return true;
                return false;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool was = Live;
            m_active = value;
            if (Live != was) Propagate(value);
        }

        // 子树的激活状态变了: Awake/OnEnable 或 OnDisable
        internal void Propagate(bool on)
        {
            foreach (var c in m_components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null) continue;
                if (on) b.Wake(); else b.Sleep();
            }
            foreach (var t in m_transform.m_children.ToArray())
                if (t.m_go.m_active) t.m_go.Propagate(on);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = AddRaw(type);
            var b = c as MonoBehaviour;
            if (b != null && Live) b.Wake();
            return c;
        }
        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_components.Add(c);
            var b = c as MonoBehaviour;
            if (b != null) EngineHost.s_behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            // On a placeholder object a missing concrete component is created and returned, where
            // Unity's GetComponent returns null.
            if (m_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_components) if (c is T && !c.m_destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.m_components) if (c is T && !c.m_destroyed) list.Add((T)(object)c);
            foreach (var t in g.m_transform.m_children) Collect(t.m_go, list, includeInactive);
        }

        // 对本物体上的每个 MonoBehaviour 调用该方法(任意可见性, 无参或一个参数)
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in m_components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.m_destroyed) b.Call(methodName, value, true);
            }
        }

        // 场景中激活的物体: 名字在任意处, 或从根开始的斜杠路径
        public static GameObject Find(string name)
        {
            bool path = name.IndexOf('/') >= 0;
            string[] parts = name.Trim('/').Split('/');
            foreach (var g in EngineHost.s_objects.ToArray())
            {
                if (g.name != parts[0] || !g.InScene || !g.activeInHierarchy) continue;
                if (!path) return g;
                if (g.m_transform.m_parent != null) continue;
                var t = g.m_transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            if (Live) Propagate(false);
            foreach (var t in m_transform.m_children.ToArray()) t.m_go.DestroyNow();
            foreach (var c in m_components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && b.m_awoken) b.Call("OnDestroy", null, false);
                c.m_destroyed = true;
            }
            m_destroyed = true;
            if (m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
        }

        internal override Object CloneObject() { return Clone(new Dictionary<Object, Object>()); }

        // 克隆整个层级; 组件逐字段复制, 指向层级内部的引用改指克隆体; 然后对克隆体跑 Awake/OnEnable
        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var c = CloneTree(this, map);
            c.name = name + "(Clone)";
            c.m_transform.localPosition = m_transform.position;
            c.m_transform.localRotation = m_transform.rotation;
            foreach (var kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
            if (c.Live) c.Propagate(true);
            return c;
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { layer = src.layer, tag = src.tag, m_active = src.m_active, m_placeholder = src.m_placeholder };
            map[src] = g;
            map[src.m_transform] = g.m_transform;
            g.m_transform.localPosition = src.m_transform.localPosition;
            g.m_transform.localRotation = src.m_transform.localRotation;
            g.m_transform.localScale = src.m_transform.localScale;
            foreach (var c in src.m_components)
                if (!(c is Transform) && !c.m_destroyed) map[c] = g.AddRaw(c.GetType());
            foreach (var t in src.m_transform.m_children)
            {
                var k = CloneTree(t.m_go, map);
                k.m_transform.m_parent = g.m_transform;
                g.m_transform.m_children.Add(k.m_transform);
            }
            return g;
        }
        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour) ((Behaviour)d).m_enabled = ((Behaviour)s).m_enabled;
            // Every instance field below the engine base classes is copied, private ones included,
            // unlike Unity's Instantiate, which copies only serialized fields.
            for (var t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    var v = f.GetValue(s);
                    // Delegates and dictionaries are not copied, so the clone keeps whatever its
                    // own construction put in those fields.
                    if (v is IDictionary) continue;
                    f.SetValue(d, Remap(v, map));
                }
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object n;
            if (v is Object) return map.TryGetValue((Object)v, out n) ? n : v;
            var a = v as Array;
            if (a != null && a.Rank == 1)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            var l = v as IList;
            if (l != null && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }
    }
}
