// 替身: USpeak 的采样频带枚举 (BandMode)
namespace MoPhoGames.USpeak.Codec
{
    public enum BandMode
    {
        Narrow,
        Wide
    }
}
