/*
 * Drives the game client through scripted HostRun sessions against the in-process game server and
 * checks the login-screen flows: random and typed names, server choice, career and skill picks,
 * the user centre, registration, password errors, account modification and an unreachable login
 * server. Each test scripts player "p1" with commands such as wait, click, type and screen, then
 * reads the captured screen dumps with HostRun.Screen, Item and Items. Server state is read or
 * changed under run.Server.Lock. A second Play with the same player name is a later start of the
 * same client, so several tests check what a previous start left stored.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GameServer;
using Xunit;

public class LoginScreenTests
{
    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes as lower-case hex, the form the tests compare with
    /// Account.Password.
    /// </summary>
    static string Md5(string text)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    }

    // 1. 随机名字填进输入框, 下次启动仍是它
    [Fact]
    public void RandomNameIsKeptForTheNextStart()
    {
        using (HostRun run = new HostRun())
        {
            // The first start clicks the random-name button and dumps the screen, and the name is
            // read from the account input in that dump.
            string name = HostRun.Item(run.Play("p1", "wait 0.5", "click Button_Random", "screen"), "Input_account (input)");
            Assert.False(string.IsNullOrEmpty(name));
            // The second start has no click, so an equal name shows it was stored rather than
            // generated again.
            Assert.Equal(name, HostRun.Item(run.Play("p1", "wait 0.5", "screen"), "Input_account (input)"));
        }
    }

    // 2. 空名字被拒; 输入的名字打开技能准备界面 (职业图标与两个技能), 房间登录用的是这个名字
    [Fact]
    public void TypedNameOpensSkillReadyAndIsUsedByTheRoomLogin()
    {
        using (HostRun run = new HostRun())
        {
            // The server's log lines go into a ConcurrentQueue so they can be searched after Play
            // returns without taking the server lock.
            var log = new System.Collections.Concurrent.ConcurrentQueue<string>();
            run.Server.Log = log.Enqueue;
            // Tries to log in twice: first with an empty input, which must leave the login panel
            // up (screen 0), then with a typed name, which opens the skill ready panel (screen 1).
            // Entering the game at the end sends the room login that reaches the server log.
            string o = run.Play("p1", "wait 1", "type Input_account ", "click Pop_LoginPanel/Button_Land", "wait 1", "screen",
                "type Input_account 小明", "click Pop_LoginPanel/Button_Land", "wait 0.3", "screen",
                "click Pop_SkillReady/Button_Land", "wait 1");
            string refused = HostRun.Screen(o, 0), ready = HostRun.Screen(o, 1);
            Assert.Equal("名字不能为空", HostRun.Item(refused, "Label_Pop"));
            Assert.DoesNotContain("[Pop_SkillReady", refused);
            // The career icon is one of 101 to 501, the five careers listed in test 4.
            Assert.Matches("^[1-5]01$", HostRun.Item(ready, "Texture_roles (texture)"));
            Assert.Equal(2, HostRun.Items(ready, "Texture_Skill (texture)").Length);
            Assert.Equal("进入游戏", HostRun.Item(ready, "Label_Land"));
            // The name is compared in its URL-escaped form, and requiring "&u=" before it and "&"
            // after it makes the whole u parameter equal the name rather than just begin with it.
            Assert.Contains(log, l => l.StartsWith("http /login?") && l.Contains("&u=" + Uri.EscapeDataString("小明") + "&"));
        }
    }

    // 3. 选另一个服务器: 记住选择, 重新登录账号
    [Fact]
    public void ServerChoiceIsStoredAndLogsInAgain()
    {
        using (HostRun run = new HostRun())
        {
            // Typing into the popup list selects that server; selecting it logs the account in
            // again, which adds a session on the server.
            run.Play("p1", "wait 1", "type Button_SelectServerPopupList 本地二服", "wait 0.5");
            // Two sessions means one from the first login and one from the login after the switch.
            lock (run.Server.Lock)
                Assert.Equal(2, run.Server.Sessions.Count);
            // A fresh start must still show the chosen server.
            string o = run.Play("p1", "wait 0.5", "screen");
            // The item key includes the popup's option list, so this lookup also checks that both
            // servers are offered.
            Assert.Equal("本地二服", HostRun.Item(o, "Button_SelectServerPopupList (popup: 本地一服|本地二服)"));
        }
    }

    // 4. 职业选择列出五个职业, 选中后技能准备界面显示它
    [Fact]
    public void CareerPickShowsOnSkillReady()
    {
        using (HostRun run = new HostRun())
        {
            // Takes three screens: the role picker open, after picking the first career item, and
            // after reopening the picker and picking the second.
            string o = run.Play("p1", "wait 2", "click Pop_LoginPanel/Button_Land", "wait 0.3", "click Button_roles", "wait 0.3", "screen",
                "click Grid_Role/RoleCarrerItem[1]", "wait 0.3", "screen",
                "click Button_roles", "wait 0.3", "click Grid_Role/RoleCarrerItem[2]", "wait 0.3", "screen");
            // The picker lists all five career icons in order.
            Assert.Equal(new[] { "101", "201", "301", "401", "501" }, HostRun.Items(HostRun.Screen(o, 0), "Texture_Icon (texture)"));
            // Picking a career closes the picker.
            Assert.DoesNotContain("[Pop_SelectRolePanel", HostRun.Screen(o, 1));
            Assert.Equal("101", HostRun.Item(HostRun.Screen(o, 1), "Texture_roles (texture)"));
            Assert.Equal("201", HostRun.Item(HostRun.Screen(o, 2), "Texture_roles (texture)"));
        }
    }

    // 5. 技能槽打开技能选择: 选中的技能进该槽; 另一槽的技能置灰, 点了不变
    [Fact]
    public void SkillPickSetsTheSlotAndTheOtherSlotsSkillIsGreyed()
    {
        using (HostRun run = new HostRun())
        {
            // Screen 0 is the skill list after picking an item for slot 2; screen 1 is the skill
            // ready panel after the blurred background closes the list; screen 2 is the list
            // opened from slot 1 after clicking the same first item.
            string o = run.Play("p1", "wait 2", "click Pop_LoginPanel/Button_Land", "wait 0.3",
                "click Button_Skill02", "wait 0.3", "click Grid_RankList/UI_SkillItem", "screen",
                "click Sprite_FuzzyBG", "wait 0.3", "screen",
                "click Button_Skill01", "wait 0.3", "click Grid_RankList/UI_SkillItem", "screen");
            // The first list item is skill_1007, shown as the selected skill together with its
            // name.
            Assert.Equal("skill_1007", HostRun.Item(HostRun.Screen(o, 0), "Texture_SkillIcon (texture)"));
            Assert.Equal("踢炸弹", HostRun.Item(HostRun.Screen(o, 0), "Label_Name2"));
            string[] slots = HostRun.Items(HostRun.Screen(o, 1), "Texture_Skill (texture)");
            // Slot 2 now holds the picked skill.
            Assert.Equal("skill_1007", slots[1]);
            // From slot 1, the first item is slot 2's skill and is greyed, so clicking it leaves
            // slot 1's own skill as the selected one.
            Assert.Equal(slots[0], HostRun.Item(HostRun.Screen(o, 2), "Texture_SkillIcon (texture)"));
        }
    }

    // 6. 个人中心: 账号与头像; 换头像后登录界面跟着变; 切换到另一个存过的账号并在下次启动仍能登录
    [Fact]
    public void UserCentreChangesHeadAndSwitchesAccount()
    {
        using (HostRun run = new HostRun())
        {
            // Screen 0 is the user centre of the starting account, screen 1 follows the head
            // change, and screen 2 follows registering a second account and then clicking the
            // first account's entry to switch back to it.
            string o = run.Play("p1", "wait 2", "click Button_UserInfo", "wait 0.3", "screen",
                "click Button_ChangeHead", "wait 0.3", "click Grid_Role/RoleCarrerItem", "wait 1", "screen",
                "click Button_Register", "type Input_Account alice", "type Input_Password abc123", "type Input_SurePassword abc123",
                "click Button_RegisterSure", "wait 1", "click 10001", "wait 1", "screen");
            // The first account made for a client has id 10001, which test 10 also relies on.
            Assert.Equal("10001", HostRun.Item(HostRun.Screen(o, 0), "Label_Account"));
            Assert.Matches("^100[1-6]_2$", HostRun.Item(HostRun.Screen(o, 0), "Texture_Head (texture)"));
            // Both head textures on the screen, with suffixes _1 and _2, follow the picked icon.
            Assert.Equal(new[] { "1006_1", "1006_2" }, HostRun.Items(HostRun.Screen(o, 1), "Texture_Head (texture)"));
            // Skip(1) drops the first Label_Name, which is not an account-list row; the current
            // account is marked "（当前）".
            Assert.Equal(new[] { "10001（当前）", "alice" }, HostRun.Items(HostRun.Screen(o, 2), "Label_Name").Skip(1));
            Assert.Equal("10001", HostRun.Item(HostRun.Screen(o, 2), "Label_Account"));
            Assert.Equal("已切换到账号10001", HostRun.Item(HostRun.Screen(o, 2), "Label_Pop"));
            // The server's account stores the new icon.
            Assert.Equal(1006u, run.Find("10001").Icon);

            // A fresh start logs in with the switched-to account and its stored password, so no
            // password error appears.
            string next = run.Play("p1", "wait 1", "screen");
            Assert.Equal("10001", HostRun.Item(next, "Label_Name"));
            Assert.DoesNotContain("密码错误", next);
        }
    }

    // 7. 注册小号 (HTTP 1, r=1) 后以它登录; 已有的账号名给出错误提示
    [Fact]
    public void RegisterLogsInTheNewAccountAndRefusesATakenName()
    {
        using (HostRun run = new HostRun())
        {
            // The same registration script runs twice with the same name, so the second run has to
            // be refused.
            string[] register = { "click Button_Register", "wait 0.3", "type Input_Account alice", "type Input_Password abc123",
                "type Input_SurePassword abc123", "click Button_RegisterSure", "wait 1", "screen" };
            string o = run.Play("p1", new[] { "wait 2", "click Button_UserInfo" }.Concat(register).Concat(register).ToArray());
            // After registering, the client is logged in as the new account, so it shows in the
            // first Label_Name.
            Assert.Equal("alice", HostRun.Items(HostRun.Screen(o, 0), "Label_Name")[0]);
            Assert.Equal("注册成功", HostRun.Item(HostRun.Screen(o, 0), "Label_Pop"));
            Assert.DoesNotContain("[Pop_RegistrationPanel", HostRun.Screen(o, 0));
            Assert.Equal("账号名已存在", HostRun.Item(HostRun.Screen(o, 1), "Label_Pop"));
            Assert.Contains("[Pop_RegistrationPanel", HostRun.Screen(o, 1));
            // The server keeps the MD5 hex of the password, not the typed text.
            Assert.Equal(Md5("abc123"), run.Find("alice").Password);
        }
    }

    // 8. 密码在别处改过: 启动时 "密码错误" 并弹出账号登录框; 另一账号输错仍是它 (填着该账号), 输对登录
    [Fact]
    public void WrongPasswordShowsAccountLoginAndTheRightOneLogsIn()
    {
        using (HostRun run = new HostRun())
        {
            // The first start creates the default account on the server.
            run.Play("p1", "wait 1");
            lock (run.Server.Lock)
            {
                // The password is changed on the server only, so the client's stored password is
                // stale on its next start; a second account is created directly on the server.
                run.Server.FindAccount("10001").Password = Md5("pw0");
                run.Server.NewAccount("alice", Md5("pw2"));
            }
            // Screen 0 is the start with the stale password, screen 1 follows a wrong password for
            // the other account, and screen 2 follows the right one.
            string o = run.Play("p1", "wait 1", "screen", "type Input_Account alice", "type Input_Password pw1", "click Button_LoginSure",
                "wait 0.5", "screen", "type Input_Password pw2", "click Button_LoginSure", "wait 1", "screen");
            Assert.Equal("密码错误", HostRun.Item(HostRun.Screen(o, 0), "Label_Pop"));
            // The account login box is prefilled with the account whose password failed.
            Assert.Equal("10001", HostRun.Item(HostRun.Screen(o, 0), "Input_Account (input)"));
            // No Label_Name means no account is logged in.
            Assert.Null(HostRun.Item(HostRun.Screen(o, 0), "Label_Name"));
            // A failed login keeps the typed account in the box.
            Assert.Equal("alice", HostRun.Item(HostRun.Screen(o, 1), "Input_Account (input)"));
            Assert.Null(HostRun.Item(HostRun.Screen(o, 1), "Label_Name"));
            Assert.Equal("alice", HostRun.Item(HostRun.Screen(o, 2), "Label_Name"));
            Assert.DoesNotContain("[Pop_AccountLoginPanel", HostRun.Screen(o, 2));
        }
    }

    // 9. 账号修改: 绑定手机 (验证码), 验证手机后改账号名, 改密码, 各步的回复显示出来
    [Fact]
    public void AccountModifyBindsTelChangesAccountAndPassword()
    {
        using (HostRun run = new HostRun())
        {
            // Each phase is a fresh start that opens the user centre again.
            string[] open = { "wait 2", "click Button_UserInfo", "wait 0.2" };
            string o = run.Play("p1", open.Concat(new[] { "click Button_BindTel", "wait 0.3", "type Input_Tel 13800000001",
                "click Button_GetBindCode", "wait 1", "screen" }).ToArray());
            Assert.Equal("未绑定手机", HostRun.Item(o, "Label_CurTel"));
            Assert.Equal("验证码已发送", HostRun.Item(o, "Label_Pop"));
            // acc is the server's live Account object, so reading acc.Code when each later script
            // is built gives the code from the most recent request.
            Account acc = run.Find("10001");

            // Binds the phone with the code, then opens account change, whose code request goes to
            // the bound phone.
            o = run.Play("p1", open.Concat(new[] { "click Button_BindTel", "type Input_Tel 13800000001", "type Input_BindCode " + acc.Code,
                "click Button_BindSure", "wait 1", "screen", "click Button_ChangeAccount", "wait 0.3", "click Button_GetTelCode", "wait 1", "screen" }).ToArray());
            Assert.Equal("手机绑定成功", HostRun.Item(HostRun.Screen(o, 0), "Label_Pop"));
            Assert.Equal("验证码将发送到手机：13800000001", HostRun.Item(HostRun.Screen(o, 1), "Label_CheckTel"));

            // Confirms the phone code, changes the account name, then changes the password, with
            // one screen after each change.
            o = run.Play("p1", open.Concat(new[] { "click Button_ChangeAccount", "type Input_TelCode " + acc.Code, "click Button_TelCodeSure",
                "wait 1", "type Input_NewAccount bob", "click Button_AccountSure", "wait 1", "screen",
                "click Button_ChangePassword", "type Input_NewPassword pw2", "click Button_PasswordSure", "wait 1", "screen" }).ToArray());
            Assert.Equal("账号修改成功", HostRun.Item(HostRun.Screen(o, 0), "Label_Pop"));
            Assert.Equal("bob", HostRun.Item(HostRun.Screen(o, 0), "Label_Account"));
            Assert.Equal("密码修改成功", HostRun.Item(HostRun.Screen(o, 1), "Label_Pop"));
            Assert.Equal("13800000001", acc.Tel);
            Assert.Equal("bob", acc.Name);
            Assert.Equal(Md5("pw2"), acc.Password);
        }
    }

    // 10. 账号名恰是之后注册的账号的 id: 那个账号存入账号列表时不顶掉它
    [Fact]
    public void AccountNamedLikeALaterIdStaysInTheList()
    {
        using (HostRun run = new HostRun())
        {
            // Registers an account named "10003" and then another one; ids go up from the default
            // 10001, so the second registration gets id 10003.
            string[] o = { "wait 2", "click Button_UserInfo" };
            foreach (string name in new[] { "10003", "carol" })
                o = o.Concat(new[] { "click Button_Register", "wait 0.3", "type Input_Account " + name, "type Input_Password abc123",
                    "type Input_SurePassword abc123", "click Button_RegisterSure", "wait 1" }).ToArray();
            string screen = run.Play("p1", o.Append("screen").ToArray());
            Assert.Equal(10003ul, run.Find("carol").Id);
            // All three entries must remain: the entry for id 10003 must not overwrite the one
            // named "10003".
            Assert.Equal(new[] { "10001", "10003", "carol（当前）" }, HostRun.Items(screen, "Label_Name").Skip(1));
        }
    }

    // 11. 登录服务器连不上: 进入游戏时提示出来
    [Fact]
    public void UnreachableLoginServerIsShownOnEnter()
    {
        using (HostRun run = new HostRun())
        {
            // Stopping the server before the client starts makes the login request fail.
            run.Server.Stop();
            // The refusal is shown when entering the game, where the room login is attempted.
            Assert.Equal("无法连接登录服务器", HostRun.Item(run.Play("p1", HostRun.Enter("wait 1", "screen")), "Label_Pop"));
        }
    }
}
