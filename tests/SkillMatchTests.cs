/*
 * Scripts one to three clients into a match against the in-process server and checks skills,
 * buffs, thrown bombs, the ranking list and clock, the match end, and watching and joining. Tests
 * with several clients start each with run.Start, await run.Loaded until the room reports that
 * many loaded players, and then change server state such as kill counts under run.Server.Lock
 * while the clients keep playing. Screens and unit listings from each client's output are split
 * out afterwards with HostRun.Screens and HostRun.Units. Timing is part of every script, so
 * cooldowns, clocks and countdowns are checked with ranges.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;
using Xunit;

// 技能, buff, 抛出的东西, 排行与时钟, 结束与结算, 观战与加入 (issue 11). 地图 1: 格子(x,z) 在世界 (1+x, 13-z); 出生点 (1,1) (13,1) (7,6)...
public class SkillMatchTests
{
    // 进入游戏; skill1, skill2 不为 0 时先在技能准备界面选好两个技能槽
    static string[] Enter(int skill1, int skill2, params string[] more)
    {
        // When skill1 is 0 nothing is picked (skill2 is then not used). Otherwise each slot is
        // opened, the list item at the skill id minus 1000 is clicked, and the list is closed; for
        // example Enter(1005, 1001) clicks UI_SkillItem[5] for slot 1 and UI_SkillItem[1] for slot
        // 2.
        var pick = skill1 == 0 ? new string[0] : new[] { 1, 2 }.SelectMany(i => new[] { "click Button_Skill0" + i, "wait 0.3",
            "click UI_SkillItem[" + ((i == 1 ? skill1 : skill2) - 1000) + "]", "click Sprite_FuzzyBG" }).ToArray();
        // Login, then the skill picks, then enter the game, then the caller's commands.
        return new[] { "wait 2", "click Pop_LoginPanel/Button_Land" }.Concat(pick).Concat(new[] { "click Button_Land" }).Concat(more).ToArray();
    }

    /// <summary>
    /// Parses a fill value from a dump with the invariant culture, so the decimal point reads the
    /// same on every machine.
    /// </summary>
    static float Fill(string value)
    {
        return float.Parse(value, CultureInfo.InvariantCulture);
    }

    // 1. J 放技能 1: 服务器的 MsgSkill 让按钮转冷却; 冷却中再点按钮 1 不放, 按钮 2 另放
    [Fact]
    public void CastSkillShowsCooldownAndRefusesRecast()
    {
        using (HostRun run = new HostRun())
        {
            var log = new System.Collections.Concurrent.ConcurrentQueue<string>();
            run.Server.Log = log.Enqueue;
            // Key J casts skill 1; the two button clicks follow while skill 1 is still cooling
            // down.
            string o = run.Play("p1", Enter(1005, 1001, "wait 3", "key J", "wait 1", "screen", "click Button_skill1", "click Button_skill2", "wait 1", "screen"));
            string[] s = HostRun.Screens(o);
            // The server logs a line starting "技能不能放" when it refuses a cast, and no such line may
            // appear.
            Assert.DoesNotContain(log, l => l.StartsWith("技能不能放"));
            string[] cd1 = HostRun.Items(s[0], "SpriteCD (fill)"), cd2 = HostRun.Items(s[1], "SpriteCD (fill)");
            // After J only one cooldown sprite shows; after the clicks both skills are cooling.
            Assert.Single(cd1);
            Assert.Equal(2, cd2.Length);
            // Skill 1's fill has dropped since the first screen, so the second click did not
            // restart its cooldown, and skill 2's fill below 1 shows that skill 2 was cast.
            Assert.True(Fill(cd2[0]) < Fill(cd1[0]) && Fill(cd2[1]) < 1);
        }
    }

    // 2. p1 在(1,1), p2 在(3,1): p2 强化 (炸弹 2, 10 秒后回 1); p2 向左的飞镖禁锢 p1, 其间 p1 按 J 不放;
    //    禁锢过后 p1 隐身: p2 那里 p1 的名字条不见, 5 秒后回来
    [Fact]
    public async Task BuffsShowTheirStateAndEnd()
    {
        using (HostRun run = new HostRun())
        {
            var log = new System.Collections.Concurrent.ConcurrentQueue<string>();
            run.Server.Log = log.Enqueue;
            // Inserting spawn (3,1) at index 1 puts the second player two cells to the right of
            // the first at (1,1).
            lock (run.Server.Lock)
                run.Server.RoomServer.OpenRoom().Map.Spawns.Insert(1, new[] { 3, 1 });
            // After 9 seconds p1 presses J eight times, half a second apart, which covers the time
            // it is imprisoned, and then waits out the invisibility.
            Task<string> a = run.Start("p1", Enter(1002, 1001, new[] { "wait 9" }.Concat(Enumerable.Repeat(new[] { "key J", "wait 0.5" }, 8).SelectMany(c => c)).Concat(new[] { "wait 8" }).ToArray()));
            // Waiting for the first loaded player makes p2 start only after p1 is in the room.
            RoomPlayer p1 = (await run.Loaded(1))[0];
            // p2 walks left, casts K and then J, and takes screens about 0.3, 5.3 and 11.3 seconds
            // after the dart.
            string[] s = HostRun.Screens(run.Play("p2", Enter(1003, 1004, "wait 3", "key A 3", "key K", "wait 1", "key J", "wait 0.3", "screen", "wait 5", "screen", "wait 6", "screen")));
            await a;
            Assert.DoesNotContain(log, l => l.StartsWith("技能不能放"));
            // The bomb count is 2 while strengthened and back to 1 on the last screen, more than
            // 10 seconds after K.
            Assert.Equal(new[] { "bomb_number_2", "bomb_number_2", "bomb_number_1" }, s.Select(x => HostRun.Item(x, "Sprite_Number (sprite)")));
            // p1's name bar shows, disappears while p1 is invisible, then shows again.
            Assert.Equal(new[] { true, false, true }, s.Select(x => HostRun.Items(x, "Label_Name").Contains(p1.Name)));
        }
    }

    // 3. 在出生点(1,1)面朝下放炸弹, 用技能 2 抛出: 炸弹飞在半空, 之后落在服务器说的格子(1,3) = 世界(2, 10); 抛出后一直看着, 直到爆炸前
    [Fact]
    public void ThrownBombLandsWhereServerSays()
    {
        using (HostRun run = new HostRun())
        {
            // S faces the player down, Space drops a bomb and K throws it; twenty unit listings
            // follow, 0.05 seconds apart.
            string o = run.Play("p1", Enter(1002, 1006, new[] { "wait 3", "key S 3", "key Space", "key K" }
                .Concat(Enumerable.Repeat(new[] { "units OtherRoot", "wait 0.05" }, 20).SelectMany(c => c)).ToArray()));
            string[] units = HostRun.Units(o, "OtherRoot");
            // A z of 10 or 11 with a non-zero tenth is between cells, so that listing shows the
            // bomb in the air.
            int flying = Array.FindIndex(units, u => Regex.IsMatch(u, "New Game Object: 2.0, 1[01].[1-9]"));
            // The flying position must show before the last listing so that later listings are
            // left to check the landing.
            Assert.InRange(flying, 0, units.Length - 2);
            // The landing cell (1,3) maps to world (1+1, 13-3) = (2, 10).
            Assert.Contains(units.Skip(flying + 1), u => u.Contains("New Game Object: 2.0, 10.0"));
        }
    }

    // 4. 两人的排行: 服务器上 p2 击杀 2; p1 的前十名是 p2 (2), 自己 (0), 自己一行名次 2; 时钟从房间时间 (60 秒) 倒数
    [Fact]
    public async Task TopListAndClock()
    {
        using (HostRun run = new HostRun(new ServerOptions { RoomTime = 60 }))
        {
            // p1 takes screens about 7 and 9 seconds after entering.
            Task<string> a = run.Start("p1", Enter(0, 0, "wait 7", "screen", "wait 2", "screen"));
            await run.Loaded(1);
            // p2 starts only after p1 is loaded, so p1 is the first entry in Loaded.
            Task<string> b = run.Start("p2", Enter(0, 0, "wait 6"));
            RoomPlayer[] ps = await run.Loaded(2);
            // p2's kills are set on the server while both play.
            lock (run.Server.Lock)
                ps[1].KillNum = 2;
            string[] s = HostRun.Screens(await a);
            await b;
            // p2 ranks first with 2 kills; p1's own row is wrapped in [u] markup.
            Assert.Equal(new[] { ps[1].Name, "[u]" + ps[0].Name + "[/u]" }, HostRun.Items(s[0], "Label_RankingList"));
            Assert.Equal(new[] { "2", "0" }, HostRun.Items(s[0], "Label_KillCount"));
            Assert.Equal(("2", "0", "观看人数：0"), (HostRun.Item(s[0], "Self_RankLabel"), HostRun.Item(s[0], "Self_KillLabel"), HostRun.Item(s[0], "Watch_NumLabel")));
            // Reads each clock in mm:ss as whole seconds.
            int[] t = s.Select(x => (int)TimeSpan.ParseExact(HostRun.Item(x, "Label_Time"), @"mm\:ss", null).TotalSeconds).ToArray();
            // About 7 seconds into a 60-second clock, with slack for loading.
            Assert.InRange(t[0], 45, 55);
            // The screens are about 2 seconds apart.
            Assert.InRange(t[0] - t[1], 1, 3);
        }
    }

    // 5. 房间时间 (10 秒) 到: 结算界面按名次列出两人 (击杀, 死亡, 金币); p1 关注 p2 ("关注成功"), p2 已关注 p1, 那一行没有关注按钮;
    //    "再来一局" 回到登录界面. 两人都一直看着屏幕, 等结算界面出来 (最多约 18 秒) 再点
    [Fact]
    public async Task MatchEndListsPlayersFollowAndOneMore()
    {
        using (HostRun run = new HostRun(new ServerOptions { RoomTime = 10 }))
        {
            var log = new System.Collections.Concurrent.ConcurrentQueue<string>();
            run.Server.Log = log.Enqueue;
            // 36 pairs of half-second wait plus screen watch for about 18 seconds, long enough for
            // the 10-second room to end and show the result panel.
            string[] watch = Enumerable.Repeat(new[] { "wait 0.5", "screen" }, 36).SelectMany(c => c).ToArray();
            // After the follow click, Take(10) gives five more screens; then "one more game" and
            // five final screens.
            Task<string> a = run.Start("p1", Enter(0, 0, watch.Concat(new[] { "click Button_guanzhu" }).Concat(watch.Take(10))
                .Concat(new[] { "click Button_OneMore" }).Concat(watch.Take(10)).ToArray()));
            RoomPlayer p1 = (await run.Loaded(1))[0];
            Task<string> b = run.Start("p2", Enter(0, 0, watch.Concat(new[] { "click Button_guanzhu" }).ToArray()));
            RoomPlayer p2 = (await run.Loaded(2))[1];
            lock (run.Server.Lock)
            {
                p1.KillNum = 2;
                p2.DeadNum = 2;
                // p2 already follows p1, so p2's row has no follow button on p1's panel and p1's
                // row has none on p2's panel.
                p2.Account.Follows.Add(p1.Account.Id);
            }
            // Splitting p1's output at the echoed commands gives three phases: before the follow
            // click, between the two clicks, and after "one more game".
            string[] phase = (await a).Split(new[] { "> click Button_guanzhu", "> click Button_OneMore" }, StringSplitOptions.None);
            string over = HostRun.Screens(phase[0]).First(x => x.Contains("[Pop_GameOverPanel"));
            // The screen is cut to start at the result panel, so items from other panels are not
            // read.
            over = over.Substring(over.IndexOf("[Pop_GameOverPanel"));
            Assert.Equal(new[] { "1", "2" }, HostRun.Items(over, "Label_Ranking"));
            Assert.Equal(new[] { p1.Name, p2.Name }, HostRun.Items(over, "Label_Name"));
            // Columns are flattened in order kills, deaths and money for rank 1 then rank 2; a
            // money of 0 shows as "--".
            Assert.Equal(new[] { "2", "0", "0", "2", "20", "--" }, new[] { "Label_Kill", "Label_Died", "Label_Token" }.SelectMany(n => HostRun.Items(over, n)).ToArray());
            Assert.Contains(HostRun.Screens(phase[1]), x => HostRun.Item(x, "Label_Pop") == "关注成功");
            // The follow request is logged as an http /msg line carrying p2's account id.
            Assert.Contains(log, l => l.StartsWith("http /msg?c=19&u=" + p2.Account.Id));
            Assert.Contains("[Pop_LoginPanel(Clone)]", HostRun.Screens(phase[2]).Last());
            Assert.DoesNotContain("Pop_GameOverPanel", HostRun.Screens(phase[2]).Last());
            string other = await b;
            Assert.Contains(HostRun.Screens(other), x => x.Contains("[Pop_GameOverPanel"));
            // p2's follow click finds no button, because p2 already follows p1.
            Assert.Contains("not found: Button_guanzhu", other);
        }
    }

    // 6. p2 与 p3 从 p1 的主页观战: 没有技能按钮, 观看人数; p2 加入成为玩家, J 放技能有冷却 (第一场是观战也不丢);
    //    p3 退出观战回到登录, 再观战; p1 离开后倒数 3 2 1 各约一秒, 回到登录; 再观战时 p1 已不在游戏
    [Fact]
    public async Task WatchJoinExitAndWatchedPlayerLeaves()
    {
        using (HostRun run = new HostRun())
        {
            // p1 plays for 25 seconds, longer than the watchers need, and its connection is closed
            // sooner below.
            Task<string> a = run.Start("p1", Enter(0, 0, "wait 25"));
            RoomPlayer p1 = (await run.Loaded(1))[0];
            string name = p1.Account.Name;
            // Watch script: open relations, follow p1 by name, open p1's profile and click Match
            // to watch p1's game.
            string[] watch = { "wait 3", "click Button_Nexus", "wait 1", "click Button_AddFriend", "type Input_Account " + name, "click Button_Land",
                "wait 1", "click " + name, "wait 1", "click Button_Match", "wait 3", "screen" };
            // After watching, p2 clicks Play to join as a player and casts with J.
            Task<string> b = run.Start("p2", watch.Concat(new[] { "click Button_Play", "wait 3", "key J", "wait 1", "screen" }).ToArray());
            // p3 leaves the watch back to login, watches again, takes a screen every 0.25 seconds
            // for 6 seconds, then tries to watch once more after p1 has left.
            Task<string> c = run.Start("p3", watch.Concat(new[] { "click Button_Exit", "wait 1", "screen", "click Button_Nexus", "wait 1", "click " + name,
                "wait 1", "click Button_Match", "wait 3" }).Concat(Enumerable.Repeat(new[] { "screen", "wait 0.25" }, 24).SelectMany(x => x))
                .Concat(new[] { "click Button_Nexus", "wait 1", "click " + name, "wait 1", "click Button_Match", "wait 0.5", "screen" }).ToArray());
            // p3 第二次观战 (同一账号的第二个观战者) 载入后过 3 秒 (p3 已在一次次看屏幕), p1 的连接断开
            var seen = new System.Collections.Generic.Dictionary<RoomPlayer, Account>();
            // Polls for up to 600 × 50 ms = 30 seconds, recording each loaded watcher's account,
            // and stops when two watchers share an account, which is p3's second watch.
            for (int i = 0; i < 600 && seen.Values.Distinct().Count() == seen.Count; i++, await Task.Delay(50))
            {
                lock (run.Server.Lock)
                    foreach (RoomPlayer w in p1.Room.Watchers.Where(x => x.Loaded))
                        seen[w] = w.Account;
            }
            // Three more seconds, then p1 leaves the game.
            await Task.Delay(3000);
            lock (run.Server.Lock)
                p1.Conn.Close();
            string[] bs = HostRun.Screens(await b), cs = HostRun.Screens(await c);
            await a;
            Assert.DoesNotContain("Texture_skill", bs[0]);
            // Watcher counts show as 1 or 2, since the second watcher may still be loading.
            Assert.Matches("^观看人数：[12]\\([12]\\)$", HostRun.Item(bs[0], "Watch_NumLabel"));
            Assert.Equal(2, HostRun.Items(bs[1], "Texture_skill (texture)").Length);
            // Only skill 1 cools after J, so skill cooldown works for a player who joined from
            // watching.
            Assert.Single(HostRun.Items(bs[1], "SpriteCD (fill)"));
            Assert.Contains("[Pop_LoginPanel(Clone)]", cs[1]);
            // cs[2] to cs[25] are the 24 polled screens; only those showing the leave countdown
            // are kept.
            string[] cd = cs.Skip(2).Take(24).Select(x => HostRun.Item(x, "Label_ExitCDTime")).Where(x => x != null).ToArray();
            Assert.Equal("3", cd[0]);
            // With screens every 0.25 seconds, a number shown for about a second appears on 2 to 5
            // of them.
            Assert.InRange(cd.Count(x => x == "3"), 2, 5);
            // 8 to 13 countdown screens cover the roughly 3 seconds of 3, 2, 1.
            Assert.InRange(cd.Length, 8, 13);
            // The second-to-last screen is back at login after the countdown.
            Assert.Contains("[Pop_LoginPanel(Clone)]", cs[cs.Length - 2]);
            // The final watch attempt is refused because p1 has left.
            Assert.Equal("玩家不在游戏", HostRun.Item(cs.Last(), "Label_Pop"));
            Assert.Empty(run.Exceptions);
        }
    }

    // 7. 抛出的炸弹落在(1,3) = 世界(2, 10) 后在那里挡住: 爆炸前往下走, 主角 (半径 0.4) 停在它上面 z 10.9
    [Fact]
    public void ThrownBombBlocksWhereItLands()
    {
        using (HostRun run = new HostRun())
        {
            // After the throw lands, the player walks down onto the bomb and its unit position is
            // listed.
            string o = run.Play("p1", Enter(1002, 1006, "wait 3", "key S 3", "key Space", "key K", "wait 0.8", "key S 20", "units PlayerRoot"));
            // The player stops at z 10.9, 0.9 above the bomb at z 10.
            Assert.Contains(": 2.0, 10.9", HostRun.Units(o, "PlayerRoot")[0]);
        }
    }
}
