// 宿主示例: 代替 Unity 引擎的部分 —— 搭启动场景, 挂 MainEntry, 每秒约30帧, 把输入的命令交给游戏, 打印屏幕
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class Program
{
    static readonly BlockingCollection<string> _commands = new BlockingCollection<string>();

    public static int Main(string[] args)
    {
        string script = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--prefs": EngineHost.DataFolder = args[i + 1]; break;
                case "--resources": EngineHost.ResourceFolder = args[i + 1]; break;
                case "--script": script = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        Directory.CreateDirectory(EngineHost.DataFolder);

        BuildBootScene();
        Thread reader = new Thread(() =>
        {
            TextReader input = script != null ? new StreamReader(script) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
                _commands.Add(line);
            _commands.Add("quit");
        });
        reader.IsBackground = true;
        reader.Start();

        double waitUntil = 0;
        Stopwatch clock = Stopwatch.StartNew();
        while (!EngineHost.QuitRequested)
        {
            long frameStart = clock.ElapsedMilliseconds;
            if (clock.Elapsed.TotalSeconds >= waitUntil && _commands.TryTake(out string line))
            {
                string[] part = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (part.Length > 0 && !part[0].StartsWith("#"))
                {
                    Console.WriteLine("> " + line.Trim());
                    if (part[0] == "quit")
                        break;
                    waitUntil = clock.Elapsed.TotalSeconds + Run(part);
                }
            }
            EngineHost.RunFrame();
            int rest = 33 - (int)(clock.ElapsedMilliseconds - frameStart);
            if (rest > 0)
                Thread.Sleep(rest);
        }
        EngineHost.Quit();
        return 0;
    }

    // 执行一条命令, 返回之后要等待的秒数
    static double Run(string[] part)
    {
        string arg = part.Length > 1 ? part[1] : null;
        switch (part[0])
        {
            case "screen":
                Console.WriteLine(ScreenText.Describe());
                return 0;
            case "units":
                Console.WriteLine(Units(arg ?? "PlayerRoot"));
                return 0;
            case "sounds":
                Console.WriteLine(Sounds());
                return 0;
            case "wait":
                return double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
            case "click":
            case "type":
                GameObject go = Locate(arg);
                if (go == null)
                {
                    Console.WriteLine("not found: " + arg);
                    return 0;
                }
                if (part[0] == "click")
                    UICamera.HostClick(go);
                else
                    UICamera.HostType(go, part.Length > 2 ? part[2] : string.Empty);
                return 0.1;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                int frames = part.Length > 2 ? int.Parse(part[2]) : 1;
                EngineHost.PressKey(key);
                for (int i = 0; i < frames; i++)
                {
                    EngineHost.RunFrame();
                    Thread.Sleep(33);
                }
                EngineHost.ReleaseKey(key);
                return 0;
            default:
                Console.WriteLine("unknown command: " + part[0]);
                return 0;
        }
    }

    // 这一场 (最新的 SceneParent, 每场战斗新建一个) 一个根 (PlayerRoot, NpcRoot, FixedNpcRoot, OtherRoot) 下激活的单位: 名字与所在位置 (x, z)
    static string Units(string rootName)
    {
        GameObject gameOnly = GameObject.Find("GameOnly");
        Transform scene = gameOnly == null ? null : gameOnly.transform.Cast<Transform>().LastOrDefault(t => t.name == "SceneParent");
        Transform root = scene == null ? null : scene.Find(rootName);
        if (root == null)
            return "(no " + rootName + ")";
        System.Text.StringBuilder sb = new System.Text.StringBuilder("[" + rootName + "]");
        for (int i = 0; i < root.childCount; i++)
        {
            Transform unit = root.GetChild(i);
            if (unit.gameObject.activeSelf)
                sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "\n  {0}: {1:0.0}, {2:0.0}", unit.name, unit.position.x, unit.position.z);
        }
        return sb.ToString();
    }

    // 代替扬声器: SoundManager 各个声源的片段, 正在放的加 (playing)
    static string Sounds()
    {
        GameObject root = GameObject.Find("SoundParent");
        if (root == null)
            return "(no SoundParent)";
        System.Text.StringBuilder sb = new System.Text.StringBuilder("[SoundParent]");
        foreach (AudioSource s in root.GetComponentsInChildren<AudioSource>(true))
            sb.AppendFormat("\n  {0}: {1}{2}", s.gameObject.name, s.clip == null ? "-" : s.clip.name, s.isPlaying ? " (playing)" : "");
        return sb.ToString();
    }

    // 按名字找激活的物体, 可写 "面板/按钮" 限定所在面板 (名字可省去 "(Clone)"); 同名时取最后打开的一个, 或用 "名字[n]" 取第 n 个
    static GameObject Locate(string path)
    {
        int n = 0;
        Match m = Regex.Match(path, @"^(.*)\[(\d+)\]$");
        if (m.Success)
        {
            path = m.Groups[1].Value;
            n = int.Parse(m.Groups[2].Value);
        }
        List<GameObject> found = new List<GameObject>();
        GameObject root = GameObject.Find("UI Root");
        if (root != null)
            Search(root.transform, path.Split('/'), 0, found);
        if (found.Count == 0)
            return n <= 1 ? GameObject.Find(path) : null;
        return n == 0 ? found[found.Count - 1] : n <= found.Count ? found[n - 1] : null;
    }

    static void Search(Transform t, string[] names, int matched, List<GameObject> found)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            bool hit = child.name == names[matched] || child.name == names[matched] + "(Clone)";
            if (hit && matched == names.Length - 1)
                found.Add(child.gameObject);
            Search(child, names, hit && matched < names.Length - 1 ? matched + 1 : matched, found);
        }
    }

    // 代替启动场景: 游戏按名字找的对象与启动脚本
    static void BuildBootScene()
    {
        GameObject uiRoot = new GameObject("UI Root");
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();
        new GameObject("ExplodePoolParent").transform.parent = uiRoot.transform;
        new GameObject("GameOnly");
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        new GameObject("MainEntry").AddComponent<MainEntry>();
    }
}
