using System.Collections.Generic;
using SYSALIN.Utils;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    /// <summary>
    /// The space objects that the tactical map shows, added and removed as the sector's objects
    /// come and go.
    /// </summary>
    public static class UISpaceObjectsManager
    {
        public static readonly List<IBaseObject> Objects = new List<IBaseObject>();

        public static void AddObject(IBaseObject baseObject)
        {
            if (baseObject != null && !Objects.Contains(baseObject))
            {
                Objects.Add(baseObject);
            }
        }

        public static void RemoveObject(IBaseObject baseObject)
        {
            Objects.Remove(baseObject);
        }
    }
}
