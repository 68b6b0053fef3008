using System.Collections.Generic;

namespace Client
{
    /// <summary>
    /// An item that comes in several looks.
    /// </summary>
    public interface IAppearanceProvider
    {
        GUIDUnion Guid { get; }

        IEnumerable<IAppearance> Appearances { get; }
    }
}
