using System;

/// <summary>
/// Implementations must round-trip: SetFromBytes should accept the output of GetBytes.
/// </summary>
[Serializable]
public abstract class ChangeResponsiveBase
{
    /// <summary>
    /// Serializes the data into a byte array.
    /// </summary>
    public abstract byte[] GetBytes();
    public abstract void SetFromBytes(byte[] bytes);
}
