/*
 * Static helpers over UTF-8 bytes: an MD5 digest as lowercase hex, plus Base64 encoding and
 * decoding. FromBase64 throws FormatException on text that is not valid Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class SecretInfo
{
    /// <summary>UTF-8 文本的 MD5, 32 位小写十六进制.</summary>
    public static string ToMd5(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    public static string ToBase64(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    public static string FromBase64(string text)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}
