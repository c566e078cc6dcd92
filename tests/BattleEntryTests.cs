/*
 * Runs the real host process through HostRun scripts against an in-process server and checks what
 * it prints: screen dumps, unit listings and the server's room state. Together these cover
 * entering a battle, moving into a box, a second player arriving and leaving, the heartbeat label,
 * losing the room server and retrying a failed room connection. Output is cut with Split(">
 * screen"), so index 0 is what came before the first screen and index n is the n-th screen. Server
 * state is always read under Server.Lock, because the server's own threads change the rooms.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;
using Xunit;

// 进入战斗与移动, 心跳, 断线, 房间连不上 (issue 9)
public class BattleEntryTests
{
    /// <summary>
    /// Takes loaded players from every room, in no set order. Callers sort them when order matters,
    /// as HostRun.Loaded does by Id.
    /// </summary>
    static RoomPlayer[] Players(HostRun run)
    {
        lock (run.Server.Lock)
            return run.Server.RoomServer.Rooms.SelectMany(r => r.Players.Values).Where(p => p.Loaded).ToArray();
    }

    // 1. 进入游戏: /login, 房间连接, 载入场景, 建好世界后显示战斗界面, 加载界面关闭
    [Fact]
    public void EnterGameShowsBattleHud()
    {
        using (HostRun run = new HostRun())
        {
            // The script has the login clicks, two seconds in battle, then one screen dump.
            // LastScreen keeps only that dump, so the asserts never see earlier loading screens.
            string o = HostRun.LastScreen(run.Play("p1", HostRun.Enter("wait 2", "screen")));
            Assert.Contains("[Pop_BattlePanel(Clone)]", o);
            Assert.DoesNotContain("pop_Loading", o);
            // The battle timer shows as mm:ss, two digits each.
            Assert.Matches("^[0-9]{2}:[0-9]{2}$", HostRun.Item(o, "Label_Time"));
            Assert.Equal("bomb_number_1", HostRun.Item(o, "Sprite_Number (sprite)"));
            Assert.Contains("Label_Ranking: 1", o);
            // Exactly two skill textures are shown, each named skill_<id>_1.
            Assert.Equal(2, Regex.Matches(o, "Texture_skill \\(texture\\): skill_[0-9]+_1").Count);
            Assert.Contains("[Pop_NameBar(Clone)]", o);
        }
    }

    // 2. WASD 移动: MsgMove 到服务器, 右边的箱子挡住主角; 同房间的第二个玩家那里有他 (screen 不列出位置)
    [Fact]
    public async Task KeysMoveHeroUntilBoxStopsIt()
    {
        using (HostRun run = new HostRun())
        {
            // p1 starts in the background and keeps running for five seconds after its screen, so
            // p2 can still see it when p2 lists units.
            Task<string> a = run.Start("p1", HostRun.Enter("wait 2", "key D 30", "wait 1", "screen", "wait 5"));
            string b = run.Play("p2", new[] { "wait 2" }.Concat(HostRun.Enter("wait 4", "units")).ToArray());
            // p2 enters two seconds later than p1, so the lowest Id is p1's hero.
            RoomPlayer hero = Players(run).OrderBy(p => p.Id).First();
            // 出生点格子(1,1) = 世界(2,12); 格子(4,1)的箱子从 x=4.5 起; 另一个玩家那里看到英雄停在箱子前
            Assert.InRange(hero.X, 350, 450);
            Assert.Equal(1200, hero.Z);
            // A units line reads as two spaces, the name, then "x, z" with one decimal.
            Match seen = Regex.Match(b, "^  " + Regex.Escape(hero.Name) + @": ([\d.]+), ([\d.]+)$", RegexOptions.Multiline);
            Assert.InRange(double.Parse(seen.Groups[1].Value, CultureInfo.InvariantCulture), 3.4, 4.5);
            Assert.Equal("12.0", seen.Groups[2].Value);
            Assert.Contains("[Pop_BattlePanel(Clone)]", await a);
        }
    }

    // 3. 第二个玩家进房间时在第一个玩家那里出现, 离开时消失
    [Fact]
    public async Task SecondPlayerAppearsAndGoes()
    {
        using (HostRun run = new HostRun())
        {
            // p2 enters after a one-second lead and quits about five seconds later. p1's first
            // screen, about four seconds in, shows both name bars; the second, four seconds after
            // that, shows only its own.
            Task<string> b = run.Start("p2", new[] { "wait 1" }.Concat(HostRun.Enter("wait 5")).ToArray());
            string a = run.Play("p1", HostRun.Enter("wait 4", "screen", "wait 4", "screen"));
            string[] screens = a.Split("> screen");
            Assert.Equal(2, Regex.Matches(screens[1], "Pop_NameBar").Count);
            Assert.Single(Regex.Matches(screens[2], "Pop_NameBar"));
            await b;
        }
    }

    // 4. 战斗界面显示心跳往返时间
    [Fact]
    public void HudShowsHeartbeatRoundTrip()
    {
        using (HostRun run = new HostRun())
        {
            // Label_Ping has the form "<n>ms" and must stay between 0 and 500 ms.
            string ping = HostRun.Item(run.Play("p1", HostRun.Enter("wait 4", "screen")), "Label_Ping");
            Assert.Matches("^[0-9]+ms$", ping);
            Assert.InRange(int.Parse(ping.Replace("ms", "")), 0, 500);
        }
    }

    // 5. 房间服务器没了: 弹出断线提示, 确定后回到登录界面
    [Fact]
    public async Task LostRoomServerAlertsAndReturnsToLogin()
    {
        using (HostRun run = new HostRun())
        {
            Task<string> a = run.Start("p1", HostRun.Enter("wait 4", "screen", "click Button_Ok", "wait 1", "screen"));
            // This polls up to 200 times at 50 ms, about 10 s, until p1 has loaded, and only then
            // stops the room server.
            for (int i = 0; i < 200 && Players(run).Length == 0; i++)
                await Task.Delay(50);
            run.Server.RoomServer.Stop();
            string[] screens = (await a).Split("> screen");
            Assert.Equal("断线提示", HostRun.Item(screens[1], "Label_Title"));
            Assert.Equal("服务器已断开链接，请重新登录", HostRun.Item(screens[1], "Label_Content"));
            Assert.Contains("[Pop_LoginPanel(Clone)]", screens[2]);
            Assert.DoesNotContain("Pop_BattlePanel", screens[2]);
            Assert.DoesNotContain("断线提示", screens[2]);
        }
    }

    // 6. 房间连不上: 加载界面停在 "正在连接房间", 4 秒后重新 /login 再连, 进入战斗, 加载界面关闭
    [Fact]
    public void FailedRoomConnectionIsRetried()
    {
        using (HostRun run = new HostRun())
        {
            // Room connects are set to fail once, so the first attempt fails and the client must
            // retry.
            run.Server.RoomServer.FailConnects = 1;
            // The first screen comes at about two seconds, before the 4 s retry; the second comes
            // about five seconds later, after the retry.
            string[] screens = run.Play("p1", HostRun.Enter("wait 2", "screen", "wait 5", "screen")).Split("> screen");
            Assert.Equal("正在连接房间", HostRun.Item(screens[1], "Label_Des"));
            Assert.Contains("[Pop_BattlePanel(Clone)]", screens[2]);
            Assert.DoesNotContain("pop_Loading", screens[2]);
        }
    }
}
