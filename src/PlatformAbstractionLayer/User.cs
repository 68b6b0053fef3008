using System;

namespace PlatformAbstractionLayer
{
    /// <summary>
    /// A platform user as the platform shows them: display name and platform id.
    /// </summary>
    [Serializable]
    public partial class User
    {
        public string Name;
        public UserID UserID;
    }
}
