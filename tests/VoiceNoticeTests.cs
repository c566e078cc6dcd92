/*
 * Checks voice, notices, sounds and follow tips by running scripted clients against a host run.
 * Some tests change server state under its lock while a client waits, and notice text is compared
 * with the XML copied to the output folder. Outputs are split on the "> screen" or "> sounds"
 * marker, so index 0 is the text before the first dump and index n is the nth dump. Temporary
 * profile and notice folders get unique names, so runs never share them.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using GameServer;
using Xunit;

// 语音, 公告, 音效与关注提示 (issue 14)
public class VoiceNoticeTests
{
    // 下发的公告文件里第 id 条 (屏幕上的换行也写作 \n)
    static string NoticeText(int id)
    {
        // The file is read from the folder of the test binary. Single throws when no item or more
        // than one item has the id, so a wrong id fails the test instead of comparing against
        // null.
        XDocument xml = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Notice", "Chinese.xml"));
        return xml.Root.Elements("item").Single(e => (string)e.Attribute("Id") == id.ToString()).Attribute("Text").Value;
    }

    // 1. 申请说话: 批准后麦克风面板倒数说话时间, 显示花费 (本局免费的一次已用过); 语音关闭时提示 1746, 不申请
    [Fact]
    public async Task MicGrantCountsDownAndShowsCost()
    {
        using (HostRun run = new HostRun())
        {
            // This profile folder is preset with TalkON off. Its path is passed to Play in place
            // of a name, so the second client starts with that saved preference.
            string off = Path.Combine(Path.GetTempPath(), "voiceoff-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(off, "p"));
            File.WriteAllText(Path.Combine(off, "p", "PlayerPrefs.json"), "{\"TalkON\":\"i:0\"}");
            Task<string> a = run.Start("p1", HostRun.Enter("wait 3", "click Button_Mic", "wait 1", "screen"));
            // Waits for the first room player to load, then, under the server lock and before p1
            // clicks the mic, marks its free turn as used and sets its money.
            RoomPlayer p = (await run.Loaded(1))[0];
            lock (run.Server.Lock)
            {
                p.Room.Speaked.Add(p.Account.Id);
                // With the free turn used, the request is paid, and the client must show -10 out
                // of the 15.
                p.Account.Money = 15;
            }
            // Play blocks until the muted client finishes. Its Button_Mic click must give the
            // voice-off prompt and no countdown.
            string b = run.Play(Path.Combine(off, "p"), HostRun.Enter("wait 2.5", "click Button_Mic", "wait 0.5", "screen"));
            string o = await a;
            Directory.Delete(off, true);
            string left = HostRun.Item(o, "Label_MicTime");
            // The countdown is read about a second after the grant, so only 5 or 6 may remain, and
            // the mic label must show the same number.
            Assert.Matches("^[56]$", left);
            Assert.Equal("录音中(" + left + ")", HostRun.Item(o, "Label_Mic"));
            Assert.Equal("-10", HostRun.Item(o, "MicCost"));
            Assert.Equal("语音已关闭，请在设置中打开", HostRun.Item(b, "Label_Pop"));
            Assert.Null(HostRun.Item(b, "Label_MicTime"));
        }
    }

    // 2. 别人说话: 另一个玩家那里显示说话人面板和名字; 关注按钮关注说话人; 屏蔽按钮切换文字 (4432/4431) 并发出 163/164; 说完面板关闭
    [Fact]
    public async Task SpeakerPanelFollowsAndMutesTheSpeaker()
    {
        using (HostRun run = new HostRun())
        {
            ConcurrentQueue<string> log = new ConcurrentQueue<string>();
            // A ConcurrentQueue accepts log lines from any thread, and the test reads them after
            // both clients finish.
            run.Server.Log = log.Enqueue;
            Task<string> a = run.Start("p1", HostRun.Enter("wait 4", "click Button_Mic", "wait 1"));
            // p2 starts one second later, so p1 is already speaking when p2 takes its first
            // screen. s[1] to s[4] are its four dumps.
            string[] s = run.Play("p2", new[] { "wait 1" }.Concat(HostRun.Enter("wait 4", "screen", "click Attention", "click NotMicBtn", "wait 1",
                "screen", "click NotMicBtn", "wait 1", "screen", "wait 5", "screen")).ToArray()).Split("> screen");
            await a;
            string name = HostRun.Item(s[1], "Label_MicingName");
            Assert.Equal("屏蔽语音", HostRun.Item(s[1], "Lable_Btn"));
            Assert.Equal("取消屏蔽", HostRun.Item(s[2], "Lable_Btn"));
            // Two NotMicBtn clicks bring the button back to its first text.
            Assert.Equal("屏蔽语音", HostRun.Item(s[3], "Lable_Btn"));
            // After the 5 s wait the speech has ended, so the speaker's name is gone.
            Assert.Null(HostRun.Item(s[4], "Label_MicingName"));
            lock (run.Server.Lock)
            {
                Account speaker = run.Server.Accounts.Values.Single(x => x.Nick == name);
                Assert.Contains(speaker.Id, run.Server.Accounts.Values.Single(x => x != speaker).Follows);
                // "http /msg?c=" is 12 characters, so Substring(12, 3) takes the whole code, for
                // example 163 from "http /msg?c=163&u=…".
                string[] bans = log.Where(l => l.StartsWith("http /msg?c=16")).ToArray();
                Assert.Equal(new[] { "163", "164" }, bans.Select(l => l.Substring(12, 3)));
                // Each request must carry the speaker's id as the u parameter, directly before
                // rid.
                Assert.All(bans, l => Assert.Contains("&u=" + speaker.Id + "&rid=", l));
            }
        }
    }

    // 3. 公告: 启动时弹出; 第一次玩只有首次公告, 以后还有公告, Button_Land 先换到公告再关闭
    [Fact]
    public void NoticePopupShowsTheNoticesInTurn()
    {
        using (HostRun run = new HostRun(notices: true))
        {
            // On the first launch only notice 1 is shown, and closing it must leave no panel in
            // the second dump.
            string[] s = run.Play("p1", "wait 1.5", "screen", "click Pop_NoticePanel/Button_Land", "screen", "click Button_Random").Split("> screen");
            Assert.Equal("游戏通知", HostRun.Item(s[1], "NoticeTitle"));
            Assert.Equal(NoticeText(1), HostRun.Item(s[1], "Label_NoticeContent"));
            Assert.DoesNotContain("Pop_NoticePanel", s[2]);
            // On the second launch of the same profile, the same close button first swaps to
            // notice 0 with the game announcement title, and a second click closes the panel.
            s = run.Play("p1", "wait 1.5", "screen", "click Pop_NoticePanel/Button_Land", "screen", "click Pop_NoticePanel/Button_Land", "screen").Split("> screen");
            Assert.Equal(NoticeText(1), HostRun.Item(s[1], "Label_NoticeContent"));
            Assert.Equal("游戏公告", HostRun.Item(s[2], "NoticeTitle"));
            Assert.Equal(NoticeText(0), HostRun.Item(s[2], "Label_NoticeContent"));
            Assert.DoesNotContain("Pop_NoticePanel", s[3]);
        }
    }

    // 4. 滚动公告: 服务器开着公告时登录的人看到横幅 (标题, 文字, 倒计时), 倒计时到 0 横幅消失
    [Fact]
    public void ScrollNoticeBannerCountsDownAndGoes()
    {
        // The banner seen at the 2 s screen must read one to five seconds and be gone six seconds
        // later.
        using (HostRun run = new HostRun(new ServerOptions { ScrollNotice = 6 }, true))
        {
            string[] s = run.Play("p1", "wait 2", "screen", "wait 1", "screen", "wait 5", "screen").Split("> screen");
            Assert.Equal("公告：", HostRun.Item(s[1], "Title"));
            Assert.Equal(NoticeText(2), HostRun.Item(s[1], "Text"));
            string t1 = HostRun.Item(s[1], "Time"), t2 = HostRun.Item(s[2], "Time");
            Assert.Matches("^00:00:0[1-5]$", t1);
            // Fixed-width hh:mm:ss strings sort like the times they show, so an ordinal compare
            // proves the countdown fell.
            Assert.True(string.CompareOrdinal(t2, t1) < 0, t1 + " " + t2);
            Assert.DoesNotContain("Pop_SeverNoticMsg", s[3]);
        }
    }

    // 5. 关注提示: 战斗外被别的账号关注时显示, 进入战斗时移除
    [Fact]
    public async Task FollowTipShowsOutsideBattleAndGoesInBattle()
    {
        using (HostRun run = new HostRun())
        {
            Task<string> a = run.Start("p1", "wait 6", "screen", "click Pop_LoginPanel/Button_Land", "click Button_Land", "wait 2", "screen");
            Account me = null;
            // Polls up to 200 times at 50 ms, about 10 s, for the first team login. If none
            // appears, me stays null and the Play call below throws.
            for (int i = 0; i < 200 && me == null; i++)
            {
                await Task.Delay(50);
                lock (run.Server.Lock)
                    me = run.Server.TeamOnline.Values.Select(c => c.Account).FirstOrDefault();
            }
            // p2 follows p1 by account name while p1 is out of battle. p1's screen at 6 s must
            // show the tip, and its next two clicks enter battle.
            run.Play("p2", "wait 2", "click Button_Nexus", "wait 0.5", "click Button_AddFriend", "type Input_Account " + me.Name, "click Button_Land", "wait 0.5");
            string[] s = (await a).Split("> screen");
            Assert.Equal("有新的玩家关注了你", HostRun.Item(s[1], "Label_FollowTips"));
            Assert.Contains("[Pop_BattlePanel(Clone)]", s[2]);
            Assert.DoesNotContain("Pop_AddFollowTipsItem", s[2]);
        }
    }

    // 6. 音效 (宿主 sounds 列出 SoundManager 各声源的片段): 进场景放背景音乐; 吃道具, 放炸弹, 爆炸, 死亡各放音效; 回登录界面背景音乐停
    [Fact]
    public void BattleSoundsPlayTheirClips()
    {
        using (HostRun run = new HostRun())
        {
            // 出生在中间 (7,6), 往上 (7,3) 有炸弹+1
            lock (run.Server.Lock)
                run.Server.RoomServer.OpenRoom().Map.Spawns.RemoveRange(0, 2);
            // The steps in order: W held for 40 reaches the pickup, Space drops a bomb, and 3.3 s
            // later it has blown. After 4 s more, Button_Return goes back to login, where the
            // background source must show - for no clip.
            string[] s = run.Play("p1", HostRun.Enter("wait 3", "sounds", "key W 40", "wait 0.3", "sounds", "key Space", "wait 0.3", "sounds",
                "wait 3.3", "sounds", "wait 4", "click Button_Return", "wait 0.5", "sounds")).Split("> sounds");
            Assert.Equal("BG (playing)", HostRun.Item(s[1], "SourceBackGround"));
            Assert.Equal("buff (playing)", HostRun.Item(s[2], "DeadthSource"));
            Assert.Equal("put (playing)", HostRun.Item(s[3], "PutSource"));
            Assert.Equal("blast (playing)", HostRun.Item(s[4], "ExplodeSource"));
            Assert.Equal("death (playing)", HostRun.Item(s[4], "DeadthSource"));
            Assert.Equal("-", HostRun.Item(s[5], "SourceBackGround"));
        }
    }

    // 7. 公告文件一时取不到: 版本号不记下, 下次启动取到它并弹出
    [Fact]
    public void NoticeMissedOnceIsFetchedNextStart()
    {
        // The notice folder starts with Version.txt but without Chinese.xml, so the first launch
        // cannot fetch the notice.
        string dir = Path.Combine(Path.GetTempPath(), "notice-" + Guid.NewGuid().ToString("N")), from = Path.Combine(AppContext.BaseDirectory, "Resources", "Notice");
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(from, "Version.txt"), Path.Combine(dir, "Version.txt"));
        using (HostRun run = new HostRun(new ServerOptions { NoticeDir = dir }, true))
        {
            Assert.DoesNotContain("Pop_NoticePanel", run.Play("p1", "wait 1.5", "screen"));
            // The XML is added only before the second launch. The notice popping then shows that
            // the first launch did not record the version.
            File.Copy(Path.Combine(from, "Chinese.xml"), Path.Combine(dir, "Chinese.xml"));
            Assert.Equal(NoticeText(1), HostRun.Item(run.Play("p1", "wait 1.5", "screen"), "Label_NoticeContent"));
        }
        // The folder is deleted only after the host run is disposed.
        Directory.Delete(dir, true);
    }
}
