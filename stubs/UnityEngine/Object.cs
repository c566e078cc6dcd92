// 引擎替身: UnityEngine.Object —— 名字, 销毁后的"假 null", Instantiate, Destroy/DestroyImmediate
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        string m_name;
        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o == null ? Dead(this) : o is Object b && this == b; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Ids come from the runtime hash code here, which need not be unique, while Unity's
        /// instance ids are distinct for live objects.
        /// </summary>
        public int GetInstanceID() { return GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // 帧末才生效
        public static void Destroy(Object obj) { if (!Dead(obj)) EngineHost.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (!Dead(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { m_destroyed = true; }

        public static Object Instantiate(Object original) { return original.CloneObject(); }
        public static T Instantiate<T>(T original) where T : Object { return (T)original.CloneObject(); }
        internal virtual Object CloneObject()
        {
            var c = (Object)MemberwiseClone();
            c.name = name + "(Clone)";
            return c;
        }
    }
}
