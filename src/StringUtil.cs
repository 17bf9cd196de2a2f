/*
 * Decodes base 64 via Convert.FromBase64String; invalid input throws FormatException.
 */
using System;

/// <summary>
/// String helpers.
/// </summary>
public static class StringUtil
{
    public static byte[] DecodeFrom64ToByteArray(string encoded)
    {
        return Convert.FromBase64String(encoded);
    }
}
