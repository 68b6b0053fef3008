/*
 * Exposes only indexing and Count over a wrapped List<T>, sharing the list so later changes show
 * through.
 */
using System.Collections.Generic;

namespace SYSALIN.Space.SpaceObjects
{
    public class ReadOnlyList<T>
    {
        public List<T> _list;

        public ReadOnlyList(List<T> list)
        {
            _list = list;
        }

        public T this[int index] => _list[index];
        public int Count => _list.Count;
    }
}
