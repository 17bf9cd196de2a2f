/*
 * Reads the 5 property bytes and the 8-byte output size, then decodes the rest of the input, up to
 * its end, with SharpCompress's LzmaStream.
 */
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

/// <summary>
/// LZMA 解压："lzma alone" 格式，5 字节参数、8 字节原长度，之后为压缩数据
/// </summary>
public static class LZMA
{
    public static void Decompress(Stream inStream, Stream outStream, Action<long, long> progress)
    {
        byte[] properties = new byte[5];
        inStream.ReadExactly(properties, 0, 5);
        byte[] sizeBytes = new byte[8];
        inStream.ReadExactly(sizeBytes, 0, 8);
        long outSize = BitConverter.ToInt64(sizeBytes, 0);
        using (LzmaStream decoder = new LzmaStream(properties, inStream, inStream.Length - inStream.Position, outSize))
        {
            decoder.CopyTo(outStream);
        }
        // Progress is reported once, after the copy, with done equal to total.
        if (progress != null)
            progress(outSize, outSize);
    }
}
