// 引擎替身: Debug, Application, PlayerPrefs, SystemInfo, Screen, WWW, AndroidJavaObject/AndroidJavaClass, SceneManagement
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Replaces Unity's platform services with desktop .NET ones: logging goes to the console,
    /// preferences go to a JSON file, downloads run through HttpClient on a worker thread, and
    /// Android calls do nothing.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("[Exception] " + exception); }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }
        /// <summary>
        /// Always reports a local network, whatever the real connection, unlike Unity, which
        /// reports the device's actual state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string persistentDataPath { get { return EngineHost.DataFolder; } }

        // 空白关卡: 下一帧完成, 不销毁任何物体
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation { doneFrame = Time.frameCount + 1 }; }
        public static void Quit() { EngineHost.Quit(); }
    }

    // 存在数据目录下的 PlayerPrefs.json; 第一次用时读入, Save 时写出
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_data;
        static string s_file;

        static Dictionary<string, string> Data()
        {
            string file = Path.Combine(EngineHost.DataFolder, "PlayerPrefs.json");
            if (s_data == null || s_file != file)
            {
                s_file = file;
                s_data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return s_data;
        }
        static string Get(string key, char type)
        {
            string v;
            lock (typeof(PlayerPrefs)) return Data().TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
        }
        static void Set(string key, char type, string value) { lock (typeof(PlayerPrefs)) Data()[key] = type + ":" + value; }

        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, 's', value); }
        public static bool HasKey(string key) { lock (typeof(PlayerPrefs)) return Data().ContainsKey(key); }
        public static void Save()
        {
            lock (typeof(PlayerPrefs))
            {
                var data = Data();
                Directory.CreateDirectory(EngineHost.DataFolder);
                File.WriteAllText(s_file, JsonSerializer.Serialize(data, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true }));
            }
        }
    }

    public static class SystemInfo
    {
        // 每台机器每个数据目录一个固定标识
        public static string deviceUniqueIdentifier
        {
            get
            {
                var h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Path.GetFullPath(EngineHost.DataFolder)));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
        /// <summary>
        /// Gives the operating system description, not the hardware model Unity reports.
        /// </summary>
        public static string deviceModel { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 here instead of the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    // 真实的 HTTP GET(或 file://), 在工作线程上进行; 完成后 isDone 为真
    public class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient(new HttpClientHandler { UseProxy = false });
        volatile bool m_done;
        string m_error;
        byte[] m_bytes = new byte[0];
        AssetBundle m_bundle;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch());
        }
        /// <summary>
        /// The version is ignored and nothing is cached, so each call starts a fresh download.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get { return m_done; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
        public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
        // 下载成功即得一个空白资源包, 其中的资源都是占位
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_done || m_error != null) return null;
                return m_bundle ?? (m_bundle = new AssetBundle { name = url });
            }
        }
        /// <summary>
        /// Dispose does nothing here, so a running download still finishes, whereas Unity's Dispose
        /// aborts it.
        /// </summary>
        public void Dispose() { }

        void Fetch()
        {
            try
            {
                Uri uri;
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) m_error = "<url> malformed";
                else if (uri.IsFile) m_bytes = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    using (var r = s_http.GetAsync(uri).Result)
                    {
                        m_bytes = r.Content.ReadAsByteArrayAsync().Result;
                        if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) { m_error = (e.InnerException ?? e).Message; }
            m_done = true;
        }
    }

    // 这里没有 Android: GetStatic 得 null, Call 什么也不做
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
