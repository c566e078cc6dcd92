// 登录服务器的 HTTP 指令 (?c=<cmd>&...) 与房间登录 /login, 调用时已持有 server.Lock
using System;
using System.Linq;
using usercmd;

namespace GameServer
{
    public partial class MsgCommands
    {
        private readonly Server server;

        public MsgCommands(Server server)
        {
            this.server = server;
        }

        // 这些指令要用会话认出调用者
        private static readonly int[] NeedSession = { 39, 49, 150, 156, 157, 158, 159, 161, 162 };

        public object Handle(int cmd, HttpRequest q)
        {
            var me = q.Caller;
            if (me == null && Array.IndexOf(NeedSession, cmd) >= 0)
            {
                return Err(7);
            }
            switch (cmd)
            {
                case 1: return Login(q);
                case 13: return DetailInfo(q);
                case 14: return MatchList(q);
                case 17: return SetIcon(q);
                case 18: return NeedMe(q, AddStar);
                case 19: return NeedMe(q, Follow);
                case 20: return NeedMe(q, UnFollow);
                case 21: return FollowList(q, false);
                case 73: return FollowList(q, true);
                case 22: return FansList(q);
                case 23: return EnemyList(q);
                case 30: return NeedMe(q, CheckFollows);
                case 28: return RelationStat(q);
                case 31: return KillRank(q);
                case 32: return FansRank(q);
                case 101: return NeedMe(q, AddBan);
                case 102: return BanList(q);
                case 103: return NeedMe(q, DelBan);
                case 109: return NeedMe(q, SetRemark);
                case 163: return NeedMe(q, (a, r) => BanVoice(a, r, true));
                case 164: return NeedMe(q, (a, r) => BanVoice(a, r, false));
                case 86: return OlderNotes(q);
                case 93: return NewerNotes(q);
                case 94: return new RetGetTopMessages();   // 客户端没有置顶留言的指令, 置顶列表总为空
                case 87: return NeedMe(q, LeaveNote);
                case 88: return NeedMe(q, ReplyNote);
                case 89: return NeedMe(q, DeleteNote);
                case 90: return NeedMe(q, StarNote);
                case 91: return NeedMe(q, UnStarNote);
                case 39: return TeamAddr(q);
                case 42: return new ReqCheckTeam { OpenTime = (uint)Math.Max(0, Math.Ceiling((server.TeamOpenAt - DateTime.Now).TotalSeconds)) };
                case 155: return Err(TelOwner(q.S("tel")) != null ? 41u : 0u);
                case 161: return TelOwner(q.S("tel")) != null ? Err(41) : SendCode(me, q.S("tel"));
                case 49: return BindTel(me, q);
                case 162: return ChangePasswd(me, q);
                case 150: return new UserTel { Tel = me.Tel };
                case 156: return new RetAskChangeAcc { Tel = me.Tel };
                case 158: return me.Tel.Length == 0 ? Err(6) : SendCode(me, me.Tel);
                case 159: return SubmitTelCode(me, q);
                case 160: return new CheckAccountRet { Exist = server.FindAccount(q.S("name")) != null };
                case 157: return ChangeAccount(me, q);
                default: return Err(9);
            }
        }

        public static RetErrorMsg Err(uint code)
        {
            return new RetErrorMsg { RetCode = code };
        }

        // 空账号建一个游客账号; r=1 注册账号名; 否则核对账号与密码
        private object Login(HttpRequest q)
        {
            string a = q.S("a"), p = q.S("p");
            Account acc;
            if (q.L("r") == 1)
            {
                if (a.Length == 0)
                {
                    return Err(1);
                }
                if (server.FindAccount(a) != null)
                {
                    return Err(10);
                }
                acc = server.NewAccount(a, p);
            }
            else if (a.Length == 0)
            {
                acc = server.NewAccount(null, p);
            }
            else
            {
                acc = server.FindAccount(a);
                if (acc == null)
                {
                    return Err(11);
                }
                if (acc.Password != p)
                {
                    return Err(5);
                }
            }
            q.NewSession = Server.NewKey();
            server.Sessions[q.NewSession] = acc;
            return new RetLoginMsg { Id = acc.Id, Account = acc.Name };
        }

        private object SetIcon(HttpRequest q)
        {
            var acc = server.GetAccount(q.U("u"));
            if (acc == null)
            {
                return Err(11);
            }
            acc.Icon = (uint)q.L("i");
            return Err(0);
        }

        private object TeamAddr(HttpRequest q)
        {
            if (q.Caller == null)
            {
                return Err(7);
            }
            string key = Server.NewKey();
            server.TeamKeys[key] = q.Caller;
            return new RetTeamAddr { Address = "127.0.0.1:" + server.TeamPort, Key = key };
        }

        // 没有短信, 验证码写进日志
        private object SendCode(Account me, string tel)
        {
            if (tel.Length == 0)
            {
                return Err(6);
            }
            me.CodeTel = tel;
            me.Code = Random.Shared.Next(100000, 1000000).ToString();
            server.Log("短信验证码 " + tel + ": " + me.Code);
            return Err(0);
        }

        private static bool CheckCode(Account me, string tel, string code)
        {
            bool ok = me.Code != null && me.Code == code && me.CodeTel == tel;
            me.Code = ok ? null : me.Code;
            return ok;
        }

        // 绑定手机, p 不为空时同时设为新密码
        private object BindTel(Account me, HttpRequest q)
        {
            string tel = q.S("tel");
            if (TelOwner(tel) != null)
            {
                return Err(41);
            }
            if (!CheckCode(me, tel, q.S("code")))
            {
                return Err(35);
            }
            me.Tel = tel;
            me.Password = q.S("p").Length > 0 ? q.S("p") : me.Password;
            return Err(0);
        }

        private object ChangePasswd(Account me, HttpRequest q)
        {
            if (me.Password != q.S("old"))
            {
                return Err(5);
            }
            me.Password = q.S("new");
            return Err(0);
        }

        private object SubmitTelCode(Account me, HttpRequest q)
        {
            if (!CheckCode(me, me.Tel, q.S("code")))
            {
                return Err(35);
            }
            me.TelVerified = true;
            return Err(0);
        }

        // 修改账号名: 先用发往绑定手机的验证码验证
        private object ChangeAccount(Account me, HttpRequest q)
        {
            string name = q.S("name");
            if (!me.TelVerified)
            {
                return Err(17);
            }
            if (name.Length == 0)
            {
                return Err(1);
            }
            if (server.FindAccount(name) != null)
            {
                return Err(10);
            }
            me.Name = name;
            me.TelVerified = false;
            return Err(0);
        }

        private Account TelOwner(string tel)
        {
            return tel.Length == 0 ? null : server.Accounts.Values.FirstOrDefault(a => a.Tel == tel);
        }

        // 房间登录: 核对账号密码, 发房间地址与进房 key
        public string RoomLogin(HttpRequest q)
        {
            var acc = server.FindAccount(q.S("a"));
            int err = acc == null ? 11 : acc.Password != q.S("p") ? 5 : q.S("u").Length == 0 ? 1 : 0;
            if (err != 0)
            {
                return "{\"Err\":" + err + "}";
            }
            var t = new RoomTicket { Account = acc, Name = q.S("u"), Model = (int)q.L("model"), Oid = q.U("oid") };
            if ((t.Model == 1 || t.Model == 2) && (t.Room = Room.Of(server, t.Oid)) == null)
            {
                return "{\"Err\":14}";
            }
            string key = Server.NewKey();
            server.RoomKeys[key] = t;
            return "{\"Err\":0,\"Address\":\"" + server.RoomServer.Address() + "\",\"Key\":\"" + key + "\"}";
        }
    }
}
