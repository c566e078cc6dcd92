/*
 * String helpers for player input: random names, name and account checks that show a popup and
 * return false on failure, a display width that counts every non-ASCII char as 2, whitespace
 * removal, and hex colour parsing.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 字符串工具: 随机名字, 名字与账号检查, 长度(汉字算2), 去空白, 颜色串
/// </summary>
public static class StrUtil
{
    //名字最长字符数(汉字算2个)
    public const int MAX_NAME_LENGTH = 12;

    private static string[] _namePrefix = { "快乐", "勇敢", "机智", "淘气", "飞奔", "闪电", "无敌", "沉默", "暴躁", "呆萌" };
    private static string[] _nameSuffix = { "炸弹", "小兵", "队长", "猎手", "旋风", "火花", "石头", "泡泡", "小虎", "飞侠" };
    private static System.Random _random = new System.Random();

    public static string GetName()
    {
        // Next(10, 100) yields 10..99. Every prefix and every suffix is two non-ASCII chars, so a
        // generated name has width 4 + 4 + 2 = 10, within MAX_NAME_LENGTH.
        return _namePrefix[_random.Next(_namePrefix.Length)] + _nameSuffix[_random.Next(_nameSuffix.Length)] + _random.Next(10, 100);
    }

    /// <summary>
    /// 检查玩家输入的名字, 不合格时弹出提示并返回 false
    /// </summary>
    public static bool CheckInputPlayerName(string name)
    {
        string msg = null;
        // Checks run in order and stop at the first failure: empty or whitespace-only, then too
        // wide, then a sensitive word. The popup text for the sensitive-word case comes from the
        // language table.
        if (string.IsNullOrEmpty(name) || TrimAll(name).Length == 0)
            msg = "名字不能为空";
        else if (GetStringCharLength(name) > MAX_NAME_LENGTH)
            msg = "名字太长";
        else if (!unsafeconfig.CheckTextSafe(name))
            msg = LanguageManager.GetLanguage("246");
        if (msg == null)
            return true;
        Singleton<PopMessageItemMgr>.Instance.ShowMsg(msg);
        return false;
    }

    /// <summary>
    /// 检查输入的账号和密码都不为空, 否则弹出提示并返回 false
    /// </summary>
    public static bool CheckInputAccount(string account, string password)
    {
        string msg = null;
        // account and password must not be null, since Length on null throws.
        if (account.Length == 0)
            msg = "请输入账号";
        else if (password.Length == 0)
            msg = "请输入密码";
        if (msg == null)
            return true;
        Singleton<PopMessageItemMgr>.Instance.ShowMsg(msg);
        return false;
    }

    public static int GetStringCharLength(string str)
    {
        if (str == null)
            return 0;
        int len = 0;
        foreach (char c in str)
            len += c > 127 ? 2 : 1;
        return len;
    }

    //去掉所有空白(含中间的)
    public static string TrimAll(string str)
    {
        if (str == null)
            return string.Empty;
        StringBuilder sb = new StringBuilder(str.Length);
        foreach (char c in str)
        {
            if (!char.IsWhiteSpace(c))
                sb.Append(c);
        }
        return sb.ToString();
    }

    //去掉首尾空白, blRemoveBracket 时再去掉 NGUI 标记用的方括号
    public static string Trim(string str, bool blRemoveBracket)
    {
        if (str == null)
            return string.Empty;
        str = str.Trim();
        // Removes every square bracket anywhere in the string, not just at the ends.
        return blRemoveBracket ? str.Replace("[", "").Replace("]", "") : str;
    }

    //"RRGGBB" 或 "RRGGBBAA" (可带#), 格式不对时为白色
    public static Color StringToColor(string str)
    {
        if (str == null)
            return Color.white;
        str = str.Trim().TrimStart('#');
        uint val;
        // Only 6 or 8 hex digits are accepted once spaces and leading '#' are stripped; "#FFF",
        // "GG0000" and an empty string all give white.
        if ((str.Length != 6 && str.Length != 8) || !uint.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out val))
            return Color.white;
        if (str.Length == 6)
            val = (val << 8) | 0xff;
        return new Color((val >> 24) / 255f, ((val >> 16) & 0xff) / 255f, ((val >> 8) & 0xff) / 255f, (val & 0xff) / 255f);
    }
}
