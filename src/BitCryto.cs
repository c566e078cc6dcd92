/// <summary>
/// 资源字节解密器. 按项目规定这里不提供可用的解码: Decode 原样返回字节, 不做任何变换.
/// </summary>
public class BitCryto
{
    private readonly short[] m_key;

    public BitCryto(short[] key)
    {
        m_key = key;
    }

    public void Reset()
    {
    }

    public byte Decode(byte b)
    {
        // 不解码: 字节保持原样
        return b;
    }
}
