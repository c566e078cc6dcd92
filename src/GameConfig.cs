/// <summary>
/// 游戏参数 (Xml/GameConfig)
/// </summary>
public class GameConfig
{
    public string Key;
    public string Config;

    /// <summary>
    /// Looks the key up in the GameConfig table; an unknown key returns null.
    /// </summary>
    public static GameConfig Get(string key)
    {
        return Singleton<ConfigManager>.Instance.GetGameConfig(key);
    }
}
