/*
 * Encodes saved values as the Base64 of the UTF-8 text, a '|', and the lowercase hex MD5 of those
 * bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 存档数值的编码：Base64 正文加 MD5 校验。校验不符（存档被改）时解码为 "0"
/// </summary>
public static class MD5Code
{
    public static string Encode(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        return Convert.ToBase64String(bytes) + "|" + Hash(bytes);
    }

    public static string Decode(string code)
    {
        try
        {
            string[] parts = code.Split('|');
            byte[] bytes = Convert.FromBase64String(parts[0]);
            if (parts.Length == 2 && parts[1] == Hash(bytes))
            {
                return Encoding.UTF8.GetString(bytes);
            }
        }
        catch (FormatException)
        {
        }
        // A wrong hash, a missing or extra part, or invalid Base64 all give "0", so an altered
        // value reads as zero.
        return "0";
    }

    private static string Hash(byte[] bytes)
    {
        return BitConverter.ToString(MD5.HashData(bytes)).Replace("-", "").ToLowerInvariant();
    }
}
