// 替身: USpeak 的编解码接口 (MoPhoGames.USpeak.Codec.ICodec)
namespace MoPhoGames.USpeak.Codec
{
    public interface ICodec
    {
        byte[] Encode(short[] data, BandMode mode);
        short[] Decode(byte[] data, BandMode mode);
    }
}
