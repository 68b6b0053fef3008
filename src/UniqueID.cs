using System;

/// <summary>
/// An id made once for a saved object and kept with it.
/// </summary>
public readonly struct UniqueID : IEquatable<UniqueID>
{
    public readonly string Value;

    public UniqueID(string value)
    {
        Value = value;
    }

    /// <summary>
    /// A new id, unlike any other.
    /// </summary>
    public static UniqueID New() => new UniqueID(Guid.NewGuid().ToString("N"));

    public bool Equals(UniqueID other) => string.Equals(Value, other.Value, StringComparison.Ordinal);

    public override bool Equals(object obj) => obj is UniqueID other && Equals(other);

    public override int GetHashCode() => Value == null ? 0 : Value.GetHashCode();

    public static bool operator ==(UniqueID a, UniqueID b) => a.Equals(b);

    public static bool operator !=(UniqueID a, UniqueID b) => !a.Equals(b);

    public override string ToString() => Value ?? string.Empty;
}
