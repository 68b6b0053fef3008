using System;

public partial struct GUIDUnion
{
    /// <summary>
    /// The id as a System.Guid: its 64-bit value in the first eight bytes, the rest zero.
    /// </summary>
    public Guid ToGuid()
    {
        var bytes = new byte[16];
        BitConverter.GetBytes(Int1Union).CopyTo(bytes, 0);
        return new Guid(bytes);
    }
}
