using System;

/// <summary>
/// Turns the small values that change-responsive fields sync into bytes and back: a bool is one
/// byte, a number its little-endian bytes.
/// </summary>
public static class NetStreaming
{
    public static byte[] Write(bool value)
    {
        return new[] { value ? (byte)1 : (byte)0 };
    }

    public static void Read(byte[] bytes, out bool value)
    {
        value = bytes != null && bytes.Length > 0 && bytes[0] != 0;
    }

    public static byte[] WriteNumber(byte value)
    {
        return new[] { value };
    }

    public static byte[] WriteNumber(int value)
    {
        return BitConverter.GetBytes(value);
    }

    public static void ReadNumber(byte[] bytes, out byte value)
    {
        value = bytes != null && bytes.Length > 0 ? bytes[0] : (byte)0;
    }

    public static void ReadNumber(byte[] bytes, out int value)
    {
        value = bytes != null && bytes.Length >= 4 ? BitConverter.ToInt32(bytes, 0) : 0;
    }
}
