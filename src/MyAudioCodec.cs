/*
 * Raw PCM codec: Encode splits each 16-bit sample into two bytes in BitConverter's machine byte
 * order, and Decode pairs them back. No compression is done, and BandMode is ignored.
 */
using System;
using MoPhoGames.USpeak.Codec;

/// <summary>
/// 自定义编码解码器
/// </summary>
public class MyAudioCodec : ICodec
{
    public byte[] Encode(short[] data, BandMode mode)
    {
        if (data == null || data.Length == 0)
        {
            // Empty or null input still yields two zero bytes, which decode to one zero sample.
            return new byte[2];
        }
        byte[] buffer = new byte[data.Length * 2];


        for (int i = 0; i < data.Length;i++ )
        {
            //将一个short变成2个byte
            byte[] s = BitConverter.GetBytes(data[i]);
            buffer[i * 2] = s[0];
            buffer[i * 2 + 1] = s[1];
        }
        return buffer;
    }

    public short[] Decode(byte[] data, BandMode mode)
    {
        // An odd byte count returns a single zero sample, and null data throws.
        if (data.Length % 2 != 0)
        {
            return new short[1];
        }
        int dataLength = (data.Length / 2);
        short[] buffer = new short[dataLength];
        for (int i = 0; i < dataLength; i++)
        {
            //查看Encode方法得知是按照index * 2，所以这里相同处理
            byte[] by = new byte[2]{ data[i * 2], data[i * 2 + 1] };
            //将byte[]数组的该位置解析为short类型
            buffer[i] = BitConverter.ToInt16(by,0);
        }
        return buffer;
    }
}
