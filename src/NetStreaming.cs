using System;

/// <summary>
/// Turns the small values that ChangeResponsive fields sync into bytes and back: one byte for a
/// bool or a byte, four little-endian bytes for an int.
/// </summary>
public static class NetStreaming
{
    public static byte[] Write(bool value) => new[] { value ? (byte)1 : (byte)0 };

    public static void Read(byte[] bytes, out bool value) => value = bytes != null && bytes.Length > 0 && bytes[0] != 0;

    public static byte[] WriteNumber(byte value) => new[] { value };

    public static void ReadNumber(byte[] bytes, out byte value) => value = bytes != null && bytes.Length > 0 ? bytes[0] : (byte)0;

    public static byte[] WriteNumber(int value)
    {
        byte[] bytes = BitConverter.GetBytes(value);
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(bytes);
        return bytes;
    }

    public static void ReadNumber(byte[] bytes, out int value)
    {
        if (bytes == null || bytes.Length < 4)
        {
            value = 0;
            return;
        }
        byte[] copy = (byte[])bytes.Clone();
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(copy, 0, 4);
        value = BitConverter.ToInt32(copy, 0);
    }
}
