/*
 * Runs one client profile twice against a single host run and reads the login panel from each
 * screen dump; because the second run reuses profile p1, the account and head texture it shows
 * must match the first run's.
 */
using Xunit;

public class StartTests
{
    // 启动: 登录界面显示版本号, 玩家名与服务器; 账号回来后显示头像与账号; 组队服务器已登录; 再次启动仍是同一账号
    [Fact]
    public void StartShowsLoginPanelWithAccountAndKeepsItNextTime()
    {
        using (HostRun run = new HostRun())
        {
            string first = run.Play("p1", "wait 3", "screen");
            Assert.Contains("[Pop_LoginPanel", first);
            Assert.Equal("版本号：1.2.3", HostRun.Item(first, "VerLabel"));
            Assert.False(string.IsNullOrEmpty(HostRun.Item(first, "Input_account (input)")));
            Assert.Equal("本地一服", HostRun.Item(first, "Button_SelectServerPopupList (popup: 本地一服|本地二服)"));
            string account = HostRun.Item(first, "Label_Name");
            // Only digits may appear, so a missing or empty account label fails here.
            Assert.Matches("^[0-9]+$", account);
            string icon = HostRun.Item(first, "Texture_Head (texture)");
            Assert.NotNull(icon);
            Assert.Contains("登录Team成功", first);

            string second = run.Play("p1", "wait 3", "screen");
            Assert.Equal(account, HostRun.Item(second, "Label_Name"));
            Assert.Equal(icon, HostRun.Item(second, "Texture_Head (texture)"));
        }
    }
}
