/*
 * Holds notice texts keyed by Id in one static dictionary. Parse replaces the whole set from a
 * downloaded XML string, and GetText looks entries up afterwards. Each item from
 * ConfigManager.GetItems contributes its Id and Text attributes.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 公告文本, 由下载的公告xml解析: 0公告 1首次公告 2滚动公告
/// </summary>
public static class NoticeConfig
{
    private static Dictionary<int, string> _dictTexts = new Dictionary<int, string>();

    public static void Parse(string text)
    {
        // Cleared first, so a load failure leaves no texts rather than stale ones.
        _dictTexts.Clear();
        XmlDocument xml = new XmlDocument();
        // With no resolver, loading never fetches external DTDs or entities.
        xml.XmlResolver = null;
        try
        {
            xml.LoadXml(text);
        }
        catch (XmlException e)
        {
            Debuger.LogError("[NoticeConfig.Parse() => 公告解析失败:" + e.Message + "]");
            return;
        }
        foreach (XmlElement item in ConfigManager.GetItems(xml))
        {
            // A duplicate Id overwrites the earlier text. A missing or non-numeric Id makes
            // int.Parse throw out of Parse, and the items read before it are kept.
            _dictTexts[int.Parse(item.GetAttribute("Id"))] = item.GetAttribute("Text");
        }
    }

    /// <summary>
    /// 没有该条公告返回null
    /// </summary>
    public static string GetText(int id)
    {
        string text;
        _dictTexts.TryGetValue(id, out text);
        return text;
    }
}
