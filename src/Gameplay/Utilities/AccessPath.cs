namespace Gameplay.Utilities
{
    using System;

    /// <summary>
    /// Where a stat lives: the type that declares it and its field name. Two paths to the same
    /// field are equal.
    /// </summary>
    public sealed class AccessPath : IEquatable<AccessPath>
    {
        public Type OwnerType { get; }
        public string FieldName { get; }

        public AccessPath(Type ownerType, string fieldName)
        {
            OwnerType = ownerType;
            FieldName = fieldName;
        }

        public bool Equals(AccessPath other)
        {
            return other != null && OwnerType == other.OwnerType && FieldName == other.FieldName;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AccessPath);
        }

        public override int GetHashCode()
        {
            return ((OwnerType?.GetHashCode() ?? 0) * 397) ^ (FieldName?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            return $"{OwnerType?.Name}.{FieldName}";
        }
    }
}
