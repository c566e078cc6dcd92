/*
 * Starts the game server in-process on free ports and copies the Resources folder to a temp
 * directory, with the login address pointing at the server's HTTP port. Each Play runs Host.dll in
 * a separate dotnet process with its own prefs folder and a script of host commands, then returns
 * its standard output. Exception lines from standard error are gathered into Exceptions. Static
 * helpers cut that output into screen dumps, item values and unit listings. Loaded polls the
 * server for joined players, and Dispose stops the server and removes the temp directory.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;

// 测试用: 在本进程内起服务器替身 (空闲端口), 把宿主程序作为单独进程运行一段命令脚本, 取其输出
public sealed class HostRun : IDisposable
{
    public readonly Server Server;
    readonly string _dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
    readonly string _resources;
    // 各宿主的标准错误里, 引擎替身记下的异常 (Debug.LogException) 一行一条
    public readonly ConcurrentQueue<string> Exceptions = new ConcurrentQueue<string>();

    // notices: 服务器发布公告文件 (否则没有公告, 启动时不弹公告)
    public HostRun(ServerOptions options = null, bool notices = false)
    {
        options = options ?? new ServerOptions();
        // Port 0 lets the system pick free ports, which is why the resource rewrite below reads
        // Server.HttpPort only after Start.
        options.HttpPort = options.TeamPort = options.RoomPort = 0;
        if (!notices)
            options.NoticeDir = Path.Combine(_dir, "no-notice");
        Server = new Server(options);
        Server.Start();
        // 资源目录的副本, 登录地址指向本次的 HTTP 端口
        _resources = Path.Combine(_dir, "Resources");
        string source = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(_resources, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // Every resource file is read and written as text so that each mention of the fixed
            // login address is switched to this run's port.
            File.WriteAllText(target, File.ReadAllText(file).Replace("127.0.0.1:18001", "127.0.0.1:" + Server.HttpPort));
        }
    }

    // 以名为 player 的存档目录运行脚本 (每行一条宿主命令), 返回宿主的标准输出
    public string Play(string player, params string[] commands)
    {
        string script = Path.Combine(_dir, player + "-" + Guid.NewGuid().ToString("N") + ".txt");
        // "quit" is always appended so the host exits when the script ends.
        File.WriteAllLines(script, commands.Concat(new[] { "quit" }));
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--prefs", Path.Combine(_dir, player),
            "--resources", _resources, "--script", script })
            info.ArgumentList.Add(a);
        using (Process p = Process.Start(info))
        {
            // Stderr is read in the background while stdout is read to the end, so the child
            // cannot stall on a full stderr pipe.
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEndAsync().Result;
            // The child gets up to 120000 ms, two minutes, before its whole process tree is
            // killed.
            if (!p.WaitForExit(120000))
                p.Kill(true);
            foreach (string line in err.Result.Split('\n').Where(l => l.StartsWith("[Exception]")))
                Exceptions.Enqueue(player + " " + line);
            return output;
        }
    }

    // 同时运行的第二个玩家
    public Task<string> Start(string player, params string[] commands)
    {
        return Task.Run(() => Play(player, commands));
    }

    // 登录界面 "开始游戏", 技能准备界面 "进入游戏", 再接 more
    public static string[] Enter(params string[] more)
    {
        // The first wait gives the login panel time to appear before its button is clicked.
        return new[] { "wait 2", "click Pop_LoginPanel/Button_Land", "click Button_Land" }.Concat(more).ToArray();
    }

    // 等到有 n 个玩家载入了场景, 按进房顺序
    public async Task<RoomPlayer[]> Loaded(int n)
    {
        // The first check comes at once, and later ones follow 50 ms delays. After 600 tries,
        // about 30 s, whatever is loaded is returned, even if it is fewer than n.
        for (int i = 0; ; i++, await Task.Delay(50))
        {
            lock (Server.Lock)
            {
                RoomPlayer[] ps = Server.RoomServer.Rooms.SelectMany(r => r.Players.Values).Where(p => p.Loaded).OrderBy(p => p.Id).ToArray();
                if (ps.Length >= n || i == 600)
                    return ps;
            }
        }
    }

    public Account Find(string name)
    {
        lock (Server.Lock)
            return Server.FindAccount(name);
    }

    // 输出里最后一次 screen 打印的内容 (没有 screen 时为全部输出)
    public static string LastScreen(string output)
    {
        // If there was no screen, LastIndexOf gives -1, Max turns it into 0, and the whole output
        // is returned.
        return output.Substring(Math.Max(0, output.LastIndexOf("> screen")));
    }

    // 输出里最后一次 screen 中某项的值
    public static string Item(string output, string name)
    {
        string[] all = Items(output, name);
        return all.Length > 0 ? all[all.Length - 1] : null;
    }

    // 某项的所有值, 按出现顺序
    public static string[] Items(string output, string name)
    {
        // Item lines start with two spaces; a name such as "Label_Ping" matches "  Label_Ping:
        // 12ms" and gives "12ms".
        return Regex.Matches(output, "^  " + Regex.Escape(name) + ": (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
    }

    // 输出里第 n 次 (从 0 起) screen 打印的内容
    public static string Screen(string output, int n)
    {
        return Printed(output, "screen")[n];
    }

    // 每次 screen 打印的内容, 按顺序
    public static string[] Screens(string output)
    {
        return Printed(output, "screen");
    }

    // 每次 "units root" 列出的单位, 按顺序
    public static string[] Units(string output, string root)
    {
        return Printed(output, "units " + root);
    }

    // 每次执行 command 后打印的内容 (到下一条命令为止)
    static string[] Printed(string output, string command)
    {
        // The part before the first prompt is skipped, and each piece is cut at the next prompt.
        // For example, "> units A\n  x: 1\n> screen" gives one entry, "  x: 1".
        return output.Split("> " + command + "\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
    }

    public void Dispose()
    {
        Server.Stop();
        // If the directory cannot be removed, that IOException is ignored so that disposal still
        // completes.
        try { Directory.Delete(_dir, true); } catch (IOException) { }
    }
}
