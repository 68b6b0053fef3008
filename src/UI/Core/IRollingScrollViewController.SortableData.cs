using System.Collections;

namespace UI.Core
{
    public partial interface IRollingScrollViewController
    {
        /// <summary>
        /// The entries the view scrolls through, in their shown order.
        /// </summary>
        ICollection SortableData { get; }
    }
}
