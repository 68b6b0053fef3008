/*
 * Wraps a platform user id string in a value type whose equality, hash and text form all treat
 * null the same as an empty string.
 */
using System;

namespace PlatformAbstractionLayer
{
    /// <summary>
    /// A player's id on their platform, kept as the platform's string; empty means not known.
    /// </summary>
    [Serializable]
    public struct UserID : IEquatable<UserID>
    {
        public string id;

        public UserID(string id)
        {
            this.id = id;
        }

        public static UserID GetUserIDFromString(string id) => new UserID(id);

        public string GetUserID() => id;

        /// <summary>
        /// A default UserID has a null id, so it is invalid and equal to new UserID("").
        /// </summary>
        public bool IsValid() => !string.IsNullOrEmpty(id);

        /// <summary>
        /// The comparison is ordinal and case-sensitive. The hash uses the same null-to-empty
        /// mapping, so ids that compare equal also hash alike in dictionaries.
        /// </summary>
        public bool Equals(UserID other) => string.Equals(id ?? "", other.id ?? "", StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is UserID other && Equals(other);

        public override int GetHashCode() => (id ?? "").GetHashCode();

        public static bool operator ==(UserID a, UserID b) => a.Equals(b);

        public static bool operator !=(UserID a, UserID b) => !a.Equals(b);

        public override string ToString() => id ?? "";
    }
}
