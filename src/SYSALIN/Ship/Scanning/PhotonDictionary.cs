using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// The space objects each networked view keeps track of, by the view's id and then by the
    /// object's key.
    /// </summary>
    public static class PhotonDictionary
    {
        public static readonly Dictionary<int, Dictionary<int, OrbitObject>> ByViewId = new Dictionary<int, Dictionary<int, OrbitObject>>();

        public static bool TryGetValue(int viewId, out Dictionary<int, OrbitObject> objects)
        {
            return ByViewId.TryGetValue(viewId, out objects);
        }
    }
}
