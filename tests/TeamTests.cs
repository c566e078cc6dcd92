/*
 * Runs scripted clients against one host run and checks the screens they dump and the server's
 * account state. Tests with several players start each script as a task. Lead puts login and the
 * team-create click in front of every leader script. Friends reaches into the server under its
 * lock so that logged-in accounts follow each other, and Account reads the shown name from a
 * script's first screen. Follower scripts start first with long idle waits, so Friends has time to
 * link the accounts before the leader's invite arrives.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GameServer;
using Xunit;

// 组队: 建队, 改昵称, 邀请好友, 回应邀请, 组队开始游戏, 离开与解散 (issue 12)
public class TeamTests
{
    // 登录后建队 (登录界面 Button_GB), 再接 more
    static string[] Lead(params string[] more)
    {
        // The caller's steps run only after login and the create click, so Screen index 0 is the
        // first screen the caller asks for.
        return new[] { "wait 3", "click Button_GB", "wait 1" }.Concat(more).ToArray();
    }

    // 打开邀请界面, 选中第一行, 发出邀请
    static readonly string[] Invite = { "click Button_Invited", "wait 1", "click ItemButton_Show", "click Button_Land" };

    // 等 n 个玩家都登录了组队服务器, 让他们互相关注
    static void Friends(HostRun run, int n)
    {
        // Polls up to 150 times at 100 ms, about 15 seconds. The sleep sits in the increment, so
        // it runs after the lock is released. A timeout ends silently with no follows added, and
        // the later asserts then fail.
        for (int i = 0; i < 150; i++, Thread.Sleep(100))
        {
            lock (run.Server.Lock)
            {
                // The continue still leaves the lock before the sleep, because lock releases on
                // every exit from its block.
                if (run.Server.TeamOnline.Count < n)
                    continue;
                // Every ordered pair of distinct accounts is linked, so with two players each
                // follows the other. Any extra accounts beyond n are linked too.
                foreach (Account a in run.Server.Accounts.Values)
                    foreach (Account b in run.Server.Accounts.Values)
                        if (a != b)
                            a.Follows.Add(b.Id);
                return;
            }
        }
    }

    // 登录界面显示的账号名 (第一次 screen)
    static string Account(string output)
    {
        // Only the first dumped screen is searched, so a script whose first screen has no
        // Label_Name gives null.
        return HostRun.Item(HostRun.Screen(output, 0), "Label_Name");
    }

    // 1. 建队: 先查组队开放时间 (HTTP 42), 未开放只提示; 开放后组队界面显示队长一行与队名 "(1/5)"
    [Fact]
    public void CreateTeamAfterOpenTime()
    {
        using (HostRun run = new HostRun(new ServerOptions { TeamOpenDelay = 6 }))
        {
            // With TeamOpenDelay 6, the first Button_GB at about 3 s lands in the closed period,
            // where 1 to 4 seconds remain. The second click comes at about 8.5 s, which is past
            // the opening time.
            string o = run.Play("p1", Lead("screen", "wait 4.5", "click Button_GB", "wait 1", "screen"));
            string closed = HostRun.Screen(o, 0), open = HostRun.Screen(o, 1);
            Assert.DoesNotContain("Pop_TeamPanel", closed);
            Assert.Matches("^组队模式将在00:00:0[1-4]后开放$", HostRun.Item(closed, "Label_Pop"));
            string me = Account(o);
            Assert.Equal(me + "的队伍(1/5)", HostRun.Item(open, "Label_TeamName"));
            // Single also proves that the new team holds exactly one member row.
            Assert.Equal(me, HostRun.Items(open, "Label_name").Single());
        }
    }

    // 2. 改昵称: 输入或随机, 发给组队服务器, 提示 "改名成功"
    [Fact]
    public void NicknameIsSentToTeamServer()
    {
        using (HostRun run = new HostRun())
        {
            // A name is typed and the reply is screened. Button_Random then replaces the name, and
            // each screen follows a one-second wait for the server.
            string o = run.Play("p1", Lead("type Label_Nickname 小明同学", "wait 1", "screen", "wait 0.5", "click Button_Random", "wait 1", "screen"));
            Account acc = run.Find(Account(o));
            string typed = HostRun.Screen(o, 0), random = HostRun.Screen(o, 1);
            Assert.Equal("改名成功", HostRun.Item(typed, "Label_Pop"));
            Assert.Equal("小明同学", HostRun.Item(typed, "Label_Nickname (input)"));
            string name = HostRun.Item(random, "Label_Nickname (input)");
            Assert.NotEqual("小明同学", name);
            // acc is read after Play returns, so the server must already hold the random name
            // rather than the typed one.
            Assert.Equal(name, acc.Nick);
        }
    }

    // 3. 邀请与回应: 在线的互关好友及其状态; 没选人提示, 选中后发出, 对方弹出邀请, 好友 "已被邀请";
    //    拒绝后好友回到 "在线", 再邀请时接受, 两边的组队界面都是两个成员
    [Fact]
    public async Task InviteRefuseThenAccept()
    {
        using (HostRun run = new HostRun())
        {
            // p2 idles 10 s so that p1's invite comes first. It cancels the first invite, then
            // accepts the second one 5 s later.
            Task<string> b = run.Start("p2", "wait 10", "screen", "click Button_Cancel", "wait 5", "click Button_Ok", "wait 1", "screen", "wait 3");
            Task<string> a = run.Start("p1", Lead(new[] { "click Button_Invited", "wait 1", "screen", "click Button_Land", "wait 0.3", "screen",
                "click ItemButton_Show", "click Button_Land", "wait 1", "screen", "click Button_Invited", "wait 1", "screen", "click Sprite_FuzzyBG",
                "wait 3", "click Button_Invited", "wait 1", "screen" }.Concat(Invite).Concat(new[] { "wait 3", "screen" }).ToArray()));
            // Called while both scripts run, because it waits for two team logins. Without it the
            // invite list would be empty.
            Friends(run, 2);
            string ao = await a, bo = await b;
            string list = HostRun.Screen(ao, 0);
            Assert.Equal(Account(bo), HostRun.Item(list, "Label_name"));
            Assert.Equal("在线", HostRun.Item(list, "Label_State"));
            // Screen 1 follows a Button_Land click made before any row was selected.
            Assert.Equal("未选中任何玩家", HostRun.Item(HostRun.Screen(ao, 1), "Label_Pop"));
            Assert.Contains("Label_Pop: 已发送邀请", HostRun.Screen(ao, 2));
            Assert.Contains("[Pop_TeamPanel(Clone)]", HostRun.Screen(ao, 2));
            Assert.Equal(Account(ao) + "邀请你加入队伍?", HostRun.Item(HostRun.Screen(bo, 0), "Label_InviteContent"));
            Assert.Equal("已被邀请", HostRun.Item(HostRun.Screen(ao, 3), "Label_State"));
            // Screen 4 comes after p2's refusal, so the friend's state is online again.
            Assert.Equal("在线", HostRun.Item(HostRun.Screen(ao, 4), "Label_State"));
            string team = Account(ao) + "的队伍(2/5)";
            // Both sides must show the leader's team at 2 of 5, with the members listed leader
            // first.
            foreach (string s in new[] { HostRun.Screen(ao, 5), HostRun.Screen(bo, 1) })
            {
                Assert.Equal(team, HostRun.Item(s, "Label_TeamName"));
                Assert.Equal(new[] { Account(ao), Account(bo) }, HostRun.Items(s, "Label_name"));
            }
        }
    }

    // 4. 队长开始: 全队进同一个组队房间; 队友名字条为队伍色, 队友箭头, 队伍排行
    [Fact]
    public async Task StartTeamGame()
    {
        using (HostRun run = new HostRun())
        {
            // p2 accepts at 7 s and takes its screen 12 s later, inside the battle the leader
            // starts.
            Task<string> b = run.Start("p2", "wait 7", "click Button_Ok", "wait 12", "screen", "wait 4");
            // The parent path picks the start button under the team panel. arrow(Clone) is clicked
            // only so that its absence would leave a not-found line in the output.
            Task<string> a = run.Start("p1", Lead(Invite.Concat(new[] { "wait 4", "click Pop_TeamPanel/Button_Land", "wait 9", "click arrow(Clone)", "screen", "wait 4" }).ToArray()));
            Friends(run, 2);
            string ao = await a, bo = await b;
            foreach (string s in new[] { HostRun.Screen(ao, 0), HostRun.Screen(bo, 0) })
            {
                Assert.Contains("[Pop_BattlePanel(Clone)]", s);
                // The count of 2 is one per member, behind the team colour tag.
                Assert.Equal("[00FF00]红队[-](2)", HostRun.Item(s, "Label_RankingList"));
                // Each client must tag both itself and its teammate as red team.
                string[] bars = HostRun.Items(s, "Label_Name").Where(n => n.StartsWith("[00FF00][红队][-]")).ToArray();
                Assert.Equal(2, bars.Length);
            }
            Assert.DoesNotContain("not found: arrow(Clone)", ao);
        }
    }

    // 5. 离开与解散: 队员离开, 队长的列表少一人; 队长解散, 其余队员的组队界面关闭
    [Fact]
    public async Task MemberLeavesThenLeaderDissolves()
    {
        using (HostRun run = new HostRun())
        {
            // p2 accepts, then leaves through the team panel background and a confirm, before p3's
            // first screen.
            Task<string> b = run.Start("p2", "wait 10", "click Button_Ok", "wait 1", "click Pop_TeamPanel/Sprite_FuzzyBG", "click Button_Ok", "wait 1", "screen", "wait 5");
            Task<string> c = run.Start("p3", "wait 10", "click Button_Ok", "wait 2.5", "screen", "wait 3", "screen");
            // The extra 2 s at the start delays the leader. Its screen 6 s after inviting must
            // list only the leader and p3, because p2 has already left.
            Task<string> a = run.Start("p1", new[] { "wait 2" }.Concat(Lead("click Button_Invited", "wait 1", "click Button_Show", "click Button_Land", "wait 6", "screen",
                "click Pop_TeamPanel/Sprite_FuzzyBG", "wait 0.3", "screen", "click Button_Ok", "wait 1", "screen")).ToArray());
            Friends(run, 3);
            string ao = await a, bo = await b, co = await c;
            Assert.Equal(new[] { Account(ao), Account(co) }, HostRun.Items(HostRun.Screen(ao, 0), "Label_name"));
            Assert.Equal("确认解散队伍？", HostRun.Item(HostRun.Screen(ao, 1), "Label_Content"));
            Assert.DoesNotContain("Pop_TeamPanel", HostRun.Screen(bo, 0));
            Assert.Equal("队伍已解散", HostRun.Item(HostRun.Screen(ao, 2), "Label_Pop"));
            Assert.Contains("Pop_TeamPanel", HostRun.Screen(co, 0));
            // Joining the two dumps checks the leader's and p3's last screens together.
            Assert.DoesNotContain("Pop_TeamPanel", HostRun.Screen(ao, 2) + HostRun.Screen(co, 1));
        }
    }
}
