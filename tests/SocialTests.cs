/*
 * Checks the profile page, guestbook, relations and leaderboard. Tests seed server accounts,
 * follows, counters and match records directly under run.Server.Lock with small helpers, then
 * start the client again so it loads the changed data. Output is cut at the echoed "> screen"
 * commands to give one chunk per screen, and All reads every value of an item from the last screen
 * of a chunk.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

// 个人主页, 留言板, 关系与排行榜 (issue 13)
public class SocialTests
{
    // 最后一次 screen 里某项的全部值, 按出现顺序
    static string[] All(string output, string name)
    {
        // Matches lines of the form two spaces, name, ": ", value in the last screen; for example
        // lines "  Label_Kill: 4" and "  Label_Kill: 5" give {"4", "5"}. The name is escaped so
        // its characters match literally.
        return Regex.Matches(HostRun.LastScreen(output), "^  " + Regex.Escape(name) + ": (.*)$", RegexOptions.Multiline)
            .Select(m => m.Groups[1].Value).ToArray();
    }

    // 留言行按位置排, 层级顺序随行的复用而变: 只比较有哪些
    static string[] Sorted(params string[] values)
    {
        // Ordinal sorting gives the same order on every culture.
        return values.OrderBy(v => v, StringComparer.Ordinal).ToArray();
    }

    static uint Now(int addSeconds = 0)
    {
        // Both terms are cast to uint and added without overflow checks, so Now(-600) wraps around
        // to the current time minus 600 seconds.
        return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (uint)addSeconds;
    }

    // 服务器上直接建的账号 (没有客户端)
    static Account NewAccount(HostRun run, string name)
    {
        // Creates the account under the lock; no client ever logs into it.
        lock (run.Server.Lock)
            return run.Server.NewAccount(name, string.Empty);
    }

    static void Follow(HostRun run, Account from, Account to)
    {
        lock (run.Server.Lock)
        {
            // Records both the follow and when it was made.
            from.Follows.Add(to.Id);
            from.FollowTime[to.Id] = DateTime.Now;
        }
    }

    // 1. 自己的主页: 登录界面点头像; 资料页 (名字, 头像, 关注与粉丝数), 比赛页的数据与战绩 (战绩由战斗结束时写入, 这里直接放进服务器)
    [Fact]
    public void OwnProfileShowsInfoDataAndRecords()
    {
        using (HostRun run = new HostRun())
        {
            // Clicking the head on the login screen opens the player's own homepage.
            string o = run.Play("p1", "wait 3", "click Sprite_Head", "wait 1", "screen");
            Assert.Contains("[Pop_HomepagePanel(Clone)]", o);
            string me = HostRun.Item(o, "Label_Name");
            Assert.Equal("0关注", HostRun.Item(o, "Label_FollowNum"));
            Assert.Equal("0粉丝", HostRun.Item(o, "Label_FamsNum"));
            Assert.Matches("^100[1-6]_2$", HostRun.Item(o, "Texture_Head (texture)"));

            // A new account follows the player, so the fan count becomes 1.
            Account acc = run.Find(me), fan = NewAccount(run, "粉丝甲");
            Follow(run, fan, acc);
            lock (run.Server.Lock)
            {
                acc.Money = 300; acc.PlayNum = 4; acc.FirstNum = 1; acc.KillNum = 9; acc.DeadNum = 3;
                acc.Stars.Add(fan.Id);
                // The older record (10 minutes ago) ranks 2 and the newer ranks 1, so the records
                // page lists the newest first.
                acc.Matches.Add(new() { Rank = 2, KillNum = 5, DeadNum = 1, Money = 120, Time = Now(-600) });
                acc.Matches.Add(new() { Rank = 1, KillNum = 4, DeadNum = 2, Money = 0, Time = Now() });
            }
            // Three screens: info, data and records.
            o = run.Play("p1", "wait 3", "click Sprite_Head", "wait 1", "screen", "click Button_Game", "wait 1", "screen",
                "click Button_Record/UnSelected", "wait 1", "screen");
            // Cutting before the Game click keeps only the info screen.
            string info = o.Substring(0, o.IndexOf("> click Button_Game"));
            Assert.Equal("1粉丝", HostRun.Item(info, "Label_FamsNum"));
            string data = o.Substring(0, o.IndexOf("> click Button_Record"));
            Assert.Equal(new[] { "300", "1", "4", "1", "9", "3" }, new[] { "Label_gold", "Label_Like", "Label_Round", "Label_Champion",
                "Label_Kill", "Label_Died" }.Select(n => HostRun.Item(data, n)));
            Assert.Equal(new[] { "1", "2" }, All(o, "Label_Ranking"));
            Assert.Equal(new[] { "4", "5" }, All(o, "Label_Kill"));
            // A match with 0 money shows "--".
            Assert.Equal(new[] { "--", "120" }, All(o, "Label_Token"));
            // The records page no longer shows the data page's gold.
            Assert.DoesNotContain("Label_gold", HostRun.LastScreen(o));
        }
    }

    // 2. 别人的主页 (从关系列表打开): 取消关注要确认, 再关注; 拉黑要确认, 移出; 备注名超长被拒, 短的显示在名字后; 关闭回到关系界面
    [Fact]
    public void OtherProfileFollowBlockAndRemark()
    {
        using (HostRun run = new HostRun())
        {
            NewAccount(run, "对手");
            // Opens the opponent's profile from the relations list, then unfollows and follows,
            // blocks and unblocks, tries two remarks and closes, taking ten screens.
            string o = run.Play("p1", "wait 3", "click Button_Nexus", "wait 1", "click Button_AddFriend", "type Input_Account 对手",
                "click Button_Land", "wait 1", "click 对手", "wait 1", "screen",
                "click Button_State", "screen", "click Button_Ok", "wait 1.2", "screen",
                "click Button_State", "wait 1.2", "screen",
                "click Button_More", "click Button_Block", "screen", "click Button_Ok", "wait 1.2", "screen",
                "click Button_More", "click Button_Block", "wait 1.2", "screen",
                "click Button_More", "click Button_Comments", "type Input_Account 一二三四五", "click Button_Land", "wait 1.2", "screen",
                "click Button_More", "click Button_Comments", "type Input_Account 老朋友", "click Button_Land", "wait 1.2", "screen",
                "click Pop_HomepagePanel/Button_OFF", "wait 1", "screen");
            // Skip(1) drops the text before the first screen.
            string[] s = o.Split("> screen").Skip(1).ToArray();
            Assert.Equal("已关注", HostRun.Item(s[0], "Label_State"));
            Assert.Equal("确定要取消关注吗？", HostRun.Item(s[1], "Label_Content"));
            Assert.Equal("已取消关注", HostRun.Item(s[2], "Label_Pop"));
            Assert.Equal("关注", HostRun.Item(s[2], "Label_State"));
            Assert.Equal("关注成功", HostRun.Item(s[3], "Label_Pop"));
            Assert.Equal("已关注", HostRun.Item(s[3], "Label_State"));
            // The block confirmation is titled "提示".
            Assert.Equal("提示", HostRun.Item(s[4], "Label_Title"));
            Assert.Equal("添加成功", HostRun.Item(s[5], "Label_Pop"));
            Assert.Equal("移除黑名单", HostRun.Item(s[5], "Label_Block"));
            Assert.Equal("移出成功", HostRun.Item(s[6], "Label_Pop"));
            Assert.Equal("加入黑名单", HostRun.Item(s[6], "Label_Block"));
            // The five-character remark is refused; the three-character one is shown in
            // parentheses after the name.
            Assert.Equal("备注名超出长度", HostRun.Item(s[7], "Label_Pop"));
            Assert.Equal("对手(老朋友)", HostRun.Item(s[8], "Label_Name"));
            Assert.Contains("[Pop_NexusPanel(Clone)]", s[9]);
            Assert.DoesNotContain("[Pop_HomepagePanel", s[9]);
        }
    }

    // 3. 留言板: 留言 (较新的留言载入), 回复, 点赞与取消, 点列表尾部载入更早的留言; 删除中间一条后其余各行显示不错位
    [Fact]
    public void GuestbookLeaveReplyLikeDeleteAndPage()
    {
        using (HostRun run = new HostRun())
        {
            // On the player's own guestbook: an empty screen, five notes, then a reply to one of
            // them.
            string o = run.Play("p1", "wait 3", "click Sprite_Head", "wait 1", "click Button_Guestbook", "wait 1", "screen",
                "type Input_Note 主人1", "click Button_Send", "wait 1", "type Input_Note 主人2", "click Button_Send", "wait 1",
                "type Input_Note 主人3", "click Button_Send", "wait 1", "type Input_Note 主人4", "click Button_Send", "wait 1",
                "type Input_Note 主人5", "click Button_Send", "wait 1",
                "click Button_Reply", "type Input_Note 谢谢", "click Button_Send", "wait 1", "screen");
            // The owner's name is read from the login screen, before the homepage opens.
            string owner = HostRun.Item(o.Substring(0, o.IndexOf("[Pop_HomepagePanel")), "Label_Name");
            // Before the first note is typed, the board shows its empty text.
            Assert.Equal("还没有留言", HostRun.Item(o.Substring(0, o.IndexOf("> type")), "Label_NoData"));
            Assert.Equal(Sorted("主人5", "主人4", "主人3", "主人2", "主人1"), Sorted(All(o, "Label_Content")));
            Assert.Equal(new[] { "主人回复：谢谢" }, All(o, "Label_Reply"));

            // p2 visits the owner's guestbook, leaves a note, loads older notes from the list end,
            // likes and unlikes, and deletes.
            o = run.Play("p2", "wait 3", "click Button_Nexus", "wait 1", "click Button_AddFriend", "type Input_Account " + owner,
                "click Button_Land", "wait 1", "click " + owner, "wait 1", "click Button_Guestbook", "wait 1",
                "type Input_Note 来访", "click Button_Send", "wait 1", "screen",
                "click GameObj_NoteEnd", "wait 1", "screen", "click Button_Like", "wait 1", "screen", "click Button_Like", "wait 1", "screen",
                "click Button_Delete", "click Button_Ok", "wait 1", "screen");
            string[] s = o.Split("> screen").Skip(1).ToArray();
            // The first page holds five notes: the visitor's and the four newest from the owner.
            Assert.Equal(Sorted("来访", "主人5", "主人4", "主人3", "主人2"), Sorted(All(s[0], "Label_Content")));
            Assert.Equal("点击加载更多留言", HostRun.Item(s[0], "Label_More"));
            // Clicking the list end loads the oldest note as well.
            Assert.Equal(Sorted("来访", "主人5", "主人4", "主人3", "主人2", "主人1"), Sorted(All(s[1], "Label_Content")));
            // Exactly one note has one like, then none after the second click.
            Assert.Equal(Sorted("0", "0", "0", "0", "0", "1"), Sorted(All(s[2], "Label_Like")));
            Assert.Equal(Sorted("0", "0", "0", "0", "0", "0"), Sorted(All(s[3], "Label_Like")));
            // 只有来访者自己的那条可删 (第一行)
            Assert.Equal(Sorted("主人5", "主人4", "主人3", "主人2", "主人1"), Sorted(All(s[4], "Label_Content")));
            Assert.Equal("删除成功", HostRun.Item(s[4], "Label_Pop"));
        }
    }

    // 4. 关系: 按名字关注 (自己, 不存在, 成功, 已关注); 登录界面的红点是新增人数; 各页签列出其中的人, 关注页签可只看好友
    [Fact]
    public void RelationsAddFriendBadgeAndTabs()
    {
        using (HostRun run = new HostRun())
        {
            NewAccount(run, "对手");
            // NAME is replaced by each target name.
            string[] add = { "click Button_AddFriend", "type Input_Account NAME", "click Button_Land", "wait 1.1", "screen" };
            // Tries a missing name, the opponent, and the opponent again.
            string o = run.Play("p1", new[] { "wait 3", "click Button_Nexus", "wait 1" }
                .Concat(new[] { "没有这个人", "对手", "对手" }.SelectMany(n => add.Select(c => c.Replace("NAME", n)))).ToArray());
            // The player's name is read from the login screen, before relations open.
            string me = HostRun.Item(o.Substring(0, o.IndexOf("[Pop_NexusPanel")), "Label_Name");
            string[] s = o.Split("> screen").Skip(1).ToArray();
            Assert.Equal(new[] { "用户名不存在", "关注成功", "已关注" }, s.Select(x => HostRun.Item(x, "Label_Pop")));
            // The newly followed opponent is the last row.
            Assert.Equal("对手", All(s[2], "Label_Name").Last());

            // The opponent and a new fan both follow the player; the player already follows the
            // opponent, so they are friends.
            Account acc = run.Find(me), other = run.Find("对手"), fan = NewAccount(run, "粉丝乙");
            Follow(run, other, acc);
            Follow(run, fan, acc);
            lock (run.Server.Lock)
            {
                // Enemies maps an id to a kill count, shown as "击杀你2次".
                acc.Enemies[other.Id] = 2;
                // Putting the fan on Bans places them on the black-list tab.
                acc.Bans.Add(fan.Id);
            }
            o = run.Play("p1", "wait 3", "screen", "click Button_Nexus", "wait 1", "click Button_Friend", "wait 1", "screen",
                "click Button_Fans", "wait 1", "screen", "click Button_Enemy", "wait 1", "screen", "click Button_Black", "wait 1", "screen",
                "click Button_AddFriend", "type Input_Account " + me, "click Button_Land", "wait 1.1", "screen");
            s = o.Split("> screen").Skip(1).ToArray();
            // The badge on the login screen counts new relations, taken before relations open.
            Assert.Equal("4", HostRun.Item(s[0], "Label_UnSelectedHint"));
            Assert.Equal("好友(互相关注)", HostRun.Item(s[1], "Label_Friend"));
            // One count per tab.
            Assert.Equal(new[] { "1", "2", "1", "1" }, All(s[1], "Label_NumSelected"));
            Assert.Equal("对手", All(s[1], "Label_Name").Last());
            // Skip(1) drops the player's own Label_Name; both followers are listed on the fans
            // tab.
            Assert.Equal(new[] { "粉丝乙", "对手" }, All(s[2], "Label_Name").Skip(1));
            Assert.Equal("对手", All(s[3], "Label_Name").Last());
            Assert.Equal("离线  击杀你2次", HostRun.Item(s[3], "Label_State"));
            Assert.Equal("粉丝乙", All(s[4], "Label_Name").Last());
            // Following oneself is refused.
            Assert.Equal("不能关注自己", HostRun.Item(s[5], "Label_Pop"));
            // After the tabs are viewed, the badge on the login screen part of the dump reads 0.
            Assert.Equal("0", HostRun.Item(s[5].Substring(0, s[5].IndexOf("[Pop_NexusPanel")), "Label_UnSelectedHint"));
        }
    }

    // 5. 排行榜: 没人上榜时显示暂无数据; 击杀榜按今天的击杀排 (自己那行着色), 月榜不显示新增; 粉丝榜; 点一行打开主页, 关闭后回到排行榜
    [Fact]
    public void LeaderboardTabsRowsAndProfile()
    {
        using (HostRun run = new HostRun())
        {
            // 暂无数据的文字在预设里, 这里看它是否显示 (宿主找不到未显示的物体)
            string o = run.Play("p1", "wait 3", "click Button_Rank", "wait 1", "screen", "click Label_NoData");
            string me = HostRun.Item(o.Substring(0, o.IndexOf("[Pop_RankPanel")), "Label_Name");
            // The click found the label, so it is displayed.
            Assert.DoesNotContain("not found", o);
            // No ranking rows are shown.
            Assert.Empty(All(o, "Label_Ranking"));

            // Seeds kill totals and today's matches for the player and a top account, which the
            // player follows.
            Account acc = run.Find(me), top = NewAccount(run, "猛将");
            Follow(run, acc, top);
            lock (run.Server.Lock)
            {
                acc.KillNum = 10;
                acc.Matches.Add(new() { Rank = 3, KillNum = 2, Time = Now() });
                top.KillNum = 30;
                top.Matches.Add(new() { Rank = 1, KillNum = 7, Time = Now() });
            }
            // Screens: today's kill list, the month tab, the fans tab, a row's homepage, and back
            // after closing it.
            o = run.Play("p1", "wait 3", "click Button_Rank", "wait 1", "click Label_NoData", "screen", "click Button_Month/UnSelected", "wait 1", "screen",
                "click Button_Fans", "wait 1", "screen", "click Grid_RankList/UI_RecordRankItem", "wait 1", "screen",
                "click Pop_HomepagePanel/Button_OFF", "wait 1", "screen");
            string[] s = o.Split("> screen").Skip(1).ToArray();
            // The player's row is prefixed with colour markup [c5d6fe].
            Assert.Equal(new[] { "1", "[c5d6fe]2" }, All(s[0], "Label_Ranking"));
            Assert.Equal(new[] { "猛将", "[c5d6fe]" + me }, All(s[0], "Label_Name").Skip(1));
            // Label_Up is today's kills from today's matches (7 and 2); Label_Sum is the account
            // total (30 and 10).
            Assert.Equal(new[] { "7", "[c5d6fe]2" }, All(s[0], "Label_Up"));
            Assert.Equal(new[] { "30", "[c5d6fe]10" }, All(s[0], "Label_Sum"));
            // With rows present, the no-data label is hidden, so the click finds nothing.
            Assert.Contains("not found: Label_NoData", o);
            // The month tab leaves out the new-today column.
            Assert.Empty(All(s[1], "Label_Up"));
            Assert.Equal(new[] { "30", "[c5d6fe]10" }, All(s[1], "Label_Sum"));
            Assert.Equal("slide_04", HostRun.Item(s[2], "Button_Fans (sprite)"));
            // Only the top account has a fan (the player), so one row with 1.
            Assert.Equal(new[] { "1" }, All(s[2], "Label_Sum"));
            Assert.Equal("猛将", HostRun.Item(s[3], "Label_Name"));
            // The opened homepage shows that the player follows this account.
            Assert.Equal("已关注", HostRun.Item(s[3], "Label_State"));
            Assert.Contains("[Pop_RankPanel(Clone)]", s[4]);
            // Closing the homepage leaves the leaderboard open.
            Assert.DoesNotContain("[Pop_HomepagePanel", s[4]);
        }
    }
}
