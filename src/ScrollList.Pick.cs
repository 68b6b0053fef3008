using System.Collections.Generic;
using UnityEngine;

public partial class ScrollList<T>
{
    /// <summary>
    /// The entries of source whose element covers the screen position, in source order.
    /// </summary>
    public IEnumerable<T> GetItemsUnderPosition(Vector2 position, List<T> source)
    {
        foreach (T data in source)
        {
            var element = GetItem(data);
            if (element != null && element.worldBound.Contains(position))
            {
                yield return data;
            }
        }
    }
}
