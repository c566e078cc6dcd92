/// <summary>
/// 国家配置 (Xml/CountryConfig)
/// </summary>
public class CountryConfig
{
    public int Id;
    //名字的语言id
    public string name;
}
