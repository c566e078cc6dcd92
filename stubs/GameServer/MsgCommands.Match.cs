// 登录服务器的结算界面指令: 30 查询这些人中哪些我已关注
using System.Linq;
using usercmd;

namespace GameServer
{
    public partial class MsgCommands
    {
        // f: "uid,uid"
        private object CheckFollows(Account me, HttpRequest q)
        {
            var ret = new RetCheckFollows();
            foreach (string s in q.S("f").Split(',').Where(s => s.Length > 0))
            {
                ulong id;
                ulong.TryParse(s, out id);
                ret.Follows.Add(new RetCheckFollows.FollowFlag { Id = id, IsFollow = me.Follows.Contains(id) });
            }
            return ret;
        }
    }
}
