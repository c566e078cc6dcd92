/// <summary>
/// 语言, 名字即语言表和公告文件名
/// </summary>
public enum LanguageType
{
    Chinese,
}
