// 一次 HTTP 请求: 查询参数与 cookie 里的会话账号
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
    public class HttpRequest
    {
        public string Path;
        public readonly Dictionary<string, string> Query = new Dictionary<string, string>();
        public Account Caller;          // cookie sid 对应的账号, 没有会话时为 null
        public string NewSession;       // 命令 1 成功后发给客户端的 sid

        public string S(string key)
        {
            string v;
            return Query.TryGetValue(key, out v) ? v : string.Empty;
        }

        public long L(string key)
        {
            double v;
            return double.TryParse(S(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (long)v : 0;
        }

        public ulong U(string key)
        {
            ulong v;
            return ulong.TryParse(S(key), out v) ? v : (ulong)L(key);
        }
    }
}
