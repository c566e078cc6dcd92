/*
 * Maps text ids to strings for the current language, loaded through GetItems on the first lookup,
 * and fills optional arguments into the text.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 多语言文本 (Xml/Language_语言名): item 的 Id 对应 Text, Text 里的 {0} 等由参数替换
/// </summary>
public static class LanguageManager
{
    public static LanguageType currLanguage = LanguageType.Chinese;

    private static Dictionary<string, string> _dictTexts;

    private static void Load()
    {
        _dictTexts = new Dictionary<string, string>();
        XmlDocument xml = Singleton<GameResMgr>.Instance.GetXmlByName("Language_" + currLanguage.ToString());
        if (xml == null)
        {
            Debuger.LogError("[LanguageManager.Load() => 语言表:" + currLanguage + "未找到!!!]");
            return;
        }
        foreach (XmlElement item in ConfigManager.GetItems(xml))
        {
            _dictTexts[item.GetAttribute("Id")] = item.GetAttribute("Text");
        }
    }

    /// <summary>
    /// 找不到的id原样返回
    /// </summary>
    public static string GetLanguage(string id, params object[] args)
    {
        // Load runs only while _dictTexts is null, so it happens once; a missing file leaves an
        // empty dictionary, and changing currLanguage later does not reload the texts.
        if (_dictTexts == null)
        {
            Load();
        }
        string text;
        if (id == null || !_dictTexts.TryGetValue(id, out text))
        {
            Debuger.LogWarning("[LanguageManager.GetLanguage() => 未找到语言id:" + id + "]");
            return id;
        }
        // Placeholders are filled only when arguments are given: text "Lv {0}" with argument 5
        // gives "Lv 5", and without arguments it comes back unchanged.
        return args != null && args.Length > 0 ? string.Format(text, args) : text;
    }

    public static string GetLanguage(int id)
    {
        return GetLanguage(id.ToString());
    }
}
