// 引擎替身: Resources, AssetBundle 与资源类 (TextAsset 读真实文件; 其余是空白占位)
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string key = EngineHost.ResourceFolder + "|" + type.FullName + "|" + path;
            Object o;
            lock (s_cache)
            {
                if (s_cache.TryGetValue(key, out o) && o != null) return o;
                o = Make(path, type);
                if (o != null) s_cache[key] = o;
            }
            return o;
        }

        // TextAsset: 资源目录下同名文件(任意扩展名); GameObject: 空白占位预制体; 其他资源: 带名字的空白对象
        internal static Object Make(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(TextAsset))
            {
                string dir = Path.Combine(EngineHost.ResourceFolder, Path.GetDirectoryName(path) ?? "");
                if (!Directory.Exists(dir)) return null;
                foreach (var f in Directory.GetFiles(dir))
                    if (Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name)
                        return new TextAsset(File.ReadAllBytes(f)) { name = name };
                return null;
            }
            // A missing GameObject or Object asset still gives a placeholder here, where Unity's
            // Resources.Load gives null.
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, true) { m_placeholder = true };
            // Component types give null here, while Unity returns the component on the loaded
            // prefab.
            if (typeof(Component).IsAssignableFrom(type) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
        internal AssetBundle() { }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            if (m_destroyed) return null;
            Object o;
            string key = type.FullName + "|" + name;
            if (!m_assets.TryGetValue(key, out o) || o == null) m_assets[key] = o = Resources.Make(name, type);
            return o;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in m_assets.Values) DestroyImmediate(o);
            m_assets.Clear();
            m_destroyed = true;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    public class Texture : Object { }

    public class AudioClip : Object
    {
        public AudioClip() { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        internal Shader() { }
        /// <summary>
        /// Any name gives a shader here, made once per name and then reused, while Unity's
        /// Shader.Find gives null for an unknown shader.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            lock (s_shaders)
                if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        internal Material() { shader = Shader.Find("Standard"); }
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
    }
}
