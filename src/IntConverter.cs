using System;

/// <summary>
/// Packs bytes into ints and back, so byte data (a guid's) can travel as an int array.
/// </summary>
public static class IntConverter
{
    public static byte[] IntArrayToByteArray(int[] values)
    {
        if (values == null)
        {
            return new byte[0];
        }
        var bytes = new byte[values.Length * sizeof(int)];
        Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
        return bytes;
    }

    /// <summary>
    /// The bytes as ints; a length that is not a multiple of four is padded with zeros.
    /// </summary>
    public static int[] ByteArrayToIntArray(byte[] bytes)
    {
        if (bytes == null)
        {
            return new int[0];
        }
        var values = new int[(bytes.Length + sizeof(int) - 1) / sizeof(int)];
        Buffer.BlockCopy(bytes, 0, values, 0, bytes.Length);
        return values;
    }
}
