/// <summary>
/// 显示用的换算: 倒计时文字, 国家旗帜图片名, 城市名的语言id
/// </summary>
public static class QQMath
{
    //秒 -> "分:秒"
    public static string GetCountTime(uint sec)
    {
        return string.Format("{0:D2}:{1:D2}", sec / 60, sec % 60);
    }

    //秒 -> "时:分:秒", 负数按0
    public static string GetDefualtTime(int sec)
    {
        if (sec < 0)
            sec = 0;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", sec / 3600, sec / 60 % 60, sec % 60);
    }

    //国家旗帜的图片名
    public static string GetCountryStr(int countryID)
    {
        return "country_" + countryID;
    }

    //城市名在语言表里的id
    public static string GetCityStr(int cityID)
    {
        return "city_" + cityID;
    }
}
