using System.Collections;

namespace UI.Core
{
    public partial class RollingScrollView<ElementType>
    {
        ICollection IRollingScrollViewController.SortableData => SortableData;
    }
}
