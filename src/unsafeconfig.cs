/// <summary>
/// 敏感词 (Xml/unsafeconfig)
/// </summary>
public class unsafeconfig
{
    public int Id;
    public string Word;

    /// <summary>
    /// 含有任一敏感词(不分大小写)即不安全
    /// </summary>
    public static bool CheckTextSafe(string text)
    {
        // The table is fetched and scanned in full on every call. Empty words are skipped, so a
        // blank entry never rejects text. Matching is ordinal and ignores case, so the word "abc"
        // rejects "xABCy".
        foreach (unsafeconfig cfg in Singleton<ConfigManager>.Instance.GetTable<int, unsafeconfig>(c => c.Id).Values)
        {
            if (!string.IsNullOrEmpty(cfg.Word) && text.IndexOf(cfg.Word, System.StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return false;
            }
        }
        return true;
    }
}
