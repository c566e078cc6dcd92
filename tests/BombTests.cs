/*
 * Exercises bombs, blasts, boxes, pickups, pushing, death and relife by running host scripts and
 * comparing unit listings with the server's room state. Positions use map 1's rule that cell (x,z)
 * is world (1+x, 13-z): spawn cell (1,1) is world 2.0, 12.0, and the box cell (4,1) is 5.0, 12.0.
 * Some tests first open a room through OpenRoom and change its spawns before anyone joins. Others
 * change a joined player's stats under Server.Lock before that player places a bomb.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;
using Xunit;

// 炸弹, 爆炸, 箱子, 道具, 推箱子, 死亡与复活 (issue 10). 地图 1: 格子(x,z) 在世界 (1+x, 13-z); 出生点 (1,1) (13,1) (7,6)...
public class BombTests
{
    // 先开好房间, 在玩家进来前改它 (出生点, 箱子)
    static Room OpenRoom(HostRun run, Action<Room> change)
    {
        // The room is opened and changed under one lock hold, so no player can be placed in it
        // before the change is made.
        lock (run.Server.Lock)
        {
            Room r = run.Server.RoomServer.OpenRoom();
            change(r);
            return r;
        }
    }

    // 1. 空格放炸弹: 炸弹出现, 炸弹数减一; 没炸弹时再按不放; 躲开爆炸后炸弹数回来
    [Fact]
    public void BombUsesOneAndComesBackAfterExplosion()
    {
        using (HostRun run = new HostRun())
        {
            // The second Space must not place a second bomb while the only one is still down.
            // After the 0.3 s wait, OtherRoot lists exactly one bomb, at the spawn 2.0, 12.0.
            // Moving down with S 25 keeps the hero out of the blast, and after 3 s the count is
            // back to 1.
            string[] screens = run.Play("p1", HostRun.Enter("wait 3", "key Space", "key Space", "wait 0.3", "screen", "units OtherRoot", "key S 25", "wait 3", "screen")).Split("> screen");
            Assert.Equal("bomb_number_0", HostRun.Item(screens[1], "Sprite_Number (sprite)"));
            Assert.Single(Regex.Matches(screens[1], "New Game Object: 2.0, 12.0"));
            Assert.Equal("bomb_number_1", HostRun.Item(screens[2], "Sprite_Number (sprite)"));
        }
    }

    // 2. 威力 2 的炸弹放在格子(3,1): 爆炸片沿十字走, 上面是墙不走, 左边走两格; 右边(4,1)和下面(3,2)的箱子炸掉, 爆炸停在箱子上, 可能留下道具
    [Fact]
    public async Task ExplosionCrossStopsAtWallAndBreaksBoxes()
    {
        using (HostRun run = new HostRun())
        {
            Room room = OpenRoom(run, r => { });
            // After placing the bomb, the hero moves A 20 and S 20 out of the cross. The script
            // then takes 20 OtherRoot snapshots 0.1 s apart, about 2 s of the blast, and finally
            // lists NpcRoot.
            Task<string> a = run.Start("p1", HostRun.Enter(new[] { "wait 3", "key D 30", "key Space", "key A 20", "key S 20", "wait 1" }
                .Concat(Enumerable.Repeat(new[] { "wait 0.1", "units OtherRoot" }, 20).SelectMany(c => c))
                .Concat(new[] { "units NpcRoot" }).ToArray()));
            // Power is raised to 2 while the script is still in its three-second wait, so it
            // applies to the bomb placed after D 30.
            RoomPlayer hero = (await run.Loaded(1))[0];
            lock (run.Server.Lock)
                hero.PowerNum = 2;
            string o = await a;
            string[] others = HostRun.Units(o, "OtherRoot");
            // With the bomb at cell (3,1), world 4,12, one snapshot must show the whole cross. It
            // runs left two cells to 3,12 and 2,12, and stops on the boxes at 5,12 (cell 4,1) and
            // 4,11 (cell 3,2).
            Assert.Contains(others, u => new[] { "2.0, 12.0", "3.0, 12.0", "4.0, 12.0", "5.0, 12.0", "4.0, 11.0" }.All(u.Contains));
            // Nothing may reach the wall above at 4,13, nor go past the boxes to 6,12 or 4,10.
            Assert.DoesNotContain(others, u => u.Contains("4.0, 13.0") || u.Contains("6.0, 12.0") || u.Contains("4.0, 10.0"));
            string boxes = HostRun.Units(o, "NpcRoot")[0];
            // Units 19 and 33 are gone. Unit 21, at cell (6,1) behind the first box, is untouched.
            Assert.DoesNotContain("  19: ", boxes);
            Assert.DoesNotContain("  33: ", boxes);
            Assert.Contains("  21: 7.0, 12.0", boxes);
            lock (run.Server.Lock)
            {
                // 爆炸片消失后剩下的就是道具: 与服务器上这两格的道具一致
                int drops = room.Items.Values.Count(i => i.cellz == 1 && i.cellx == 4 || i.cellz == 2 && i.cellx == 3);
                Assert.Equal(drops, Regex.Matches(others.Last(), "5.0, 12.0|4.0, 11.0").Count);
            }
        }
    }

    // 3. 从中间出生点(7,6)往上走到(7,3)吃炸弹+1, 往下走到(7,9)吃威力+1
    [Fact]
    public void WalkingOntoPickUpsEatsThem()
    {
        using (HostRun run = new HostRun())
        {
            // Dropping the first two spawns puts the only player at cell (7,6), world 8,7.
            OpenRoom(run, r => r.Map.Spawns.RemoveRange(0, 2));
            string o = run.Play("p1", HostRun.Enter("wait 3", "key W 40", "wait 0.3", "screen", "key S 80", "wait 0.3", "units OtherRoot"));
            Assert.Equal("bomb_number_2", HostRun.Item(o, "Sprite_Number (sprite)"));
            // The two counters read 2 after the walk, so both pickups were taken. The empty
            // OtherRoot listing below shows that neither is left in the scene.
            Assert.Equal("bomb1_number_2", HostRun.Item(o, "Number (sprite)"));
            Assert.Equal("", HostRun.Units(o, "OtherRoot")[0].Trim('\n').Replace("[OtherRoot]", ""));
        }
    }

    // 4. F 推右边的箱子(4,1)到(5,1), 后进来的玩家那里也动了; 再推, 后面(6,1)有箱子, 不动
    [Fact]
    public async Task PushMovesBoxOneFreeCell()
    {
        using (HostRun run = new HostRun())
        {
            // The seven-second wait gives p2 time to join before the first push. The second D 20
            // brings the hero up to the moved box, for a push that must fail.
            Task<string> p1 = run.Start("p1", HostRun.Enter("wait 7", "key D 30", "key F", "wait 0.5", "units NpcRoot", "key D 20", "key F", "wait 0.5", "units NpcRoot"));
            await run.Loaded(1);
            Task<string> b = run.Start("p2", HostRun.Enter("wait 6", "units NpcRoot"));
            string a = await p1;
            string[] pushed = HostRun.Units(a, "NpcRoot");
            // Box 19 went from cell (4,1), world 5,12, to (5,1), world 6,12. It stays there after
            // the second push, because box 21 at (6,1) is behind it.
            Assert.Contains("  19: 6.0, 12.0", pushed[0]);
            Assert.Contains("  19: 6.0, 12.0", pushed[1]);
            Assert.Contains("  21: 7.0, 12.0", pushed[1]);
            // p2, which joined later, lists box 19 at its new place too.
            Assert.Contains("  19: 6.0, 12.0", HostRun.Units(await b, "NpcRoot")[0]);
        }
    }

    // 5. p1 在出生点放炸弹往下躲开, 后进来站在旁边格子(2,1)的 p2 被炸死: p2 的死亡界面, p1 的击杀提示
    [Fact]
    public async Task BlastKillsPlayerAndTellsKiller()
    {
        using (HostRun run = new HostRun())
        {
            // Inserting (2,1) as the second spawn puts p2 right of p1's spawn (1,1), inside the
            // power-1 blast.
            OpenRoom(run, r => r.Map.Spawns.Insert(1, new[] { 2, 1 }));
            // p1 waits six seconds so that p2 is in the room before the bomb goes down.
            Task<string> a = run.Start("p1", HostRun.Enter("wait 6", "key Space", "key S 25", "wait 2.5", "screen"));
            await run.Loaded(1);
            Task<string> b = run.Start("p2", HostRun.Enter("wait 11", "screen"));
            // Sorted by Id, ps[0] is p1, the killer, and ps[1] is p2, the victim.
            RoomPlayer[] ps = await run.Loaded(2);
            string killer = await a, victim = await b;
            Assert.Equal("您成功击杀了" + ps[1].Name, HostRun.Item(killer, "Label_Pop"));
            Assert.Equal("[a0bdff]你被[-][cbdef7][u]" + ps[0].Name + "[/u][-][a0bdff]炸死了!", HostRun.Item(victim, "Label_KillMessage"));
            Assert.Equal("1", HostRun.Item(victim, "Label_Died"));
            Assert.Equal("0", HostRun.Item(victim, "Label_kill"));
            // Survival time is shown as mm:ss and is under ten seconds here.
            Assert.Matches("^00:0[0-9]$", HostRun.Item(victim, "Label_Survival"));
        }
    }

    // 6. 炸死自己; "继续游戏" 在服务器给的出生点复活, 能再放炸弹; 再被炸死后 "返回" 回到登录界面, 上一局的道具不留在场景里; 再进一局, units 列出这一局的玩家
    [Fact]
    public async Task RelifeThenReturnToLogin()
    {
        using (HostRun run = new HostRun())
        {
            // The bomb is placed on the spawn without moving, so the hero kills himself. PlayOn
            // relifes him, and a second bomb kills him again. Return leads to the login panel, and
            // the two clicks start a new game.
            Task<string> a = run.Start("p1", HostRun.Enter("wait 3", "key Space", "wait 7.6", "click Button_PlayOn", "wait 0.5", "units PlayerRoot",
                "key Space", "wait 0.3", "screen", "wait 7.4", "click Button_Return", "wait 1", "screen", "units OtherRoot",
                "click Pop_LoginPanel/Button_Land", "click Button_Land", "wait 3", "units PlayerRoot"));
            RoomPlayer hero = (await run.Loaded(1))[0];
            string o = await a;
            string[] screens = o.Split("> screen");
            // After relife the hero only places a bomb and never moves, so his server position is
            // the relife spawn. For example, X 200 and Z 1200 format as "2.0, 12.0".
            Assert.Contains(string.Format("  {0}: {1:0.0}, {2:0.0}", hero.Name, hero.X / 100.0, hero.Z / 100.0), HostRun.Units(o, "PlayerRoot")[0]);
            Assert.Equal("bomb_number_0", HostRun.Item(screens[1], "Sprite_Number (sprite)"));
            Assert.DoesNotContain("Pop_HeroDeadPanel", screens[1]);
            Assert.Contains("[Pop_LoginPanel(Clone)]", screens[2]);
            Assert.DoesNotContain("Pop_BattlePanel", screens[2]);
            // After Return, the listing holds only the root line, so no item from the last game is
            // left.
            Assert.Equal("[OtherRoot]", HostRun.Units(o, "OtherRoot")[0].Trim('\n'));
            // The second PlayerRoot listing comes from the new game.
            Assert.Contains("  " + hero.Name + ": ", HostRun.Units(o, "PlayerRoot")[1]);
        }
    }
}
