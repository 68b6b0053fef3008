using UnityEngine;

namespace Client.Player.Interactions
{
    /// <summary>
    /// Marks the root of an item prefab and names it by GUID, so that ItemManager finds it.
    /// </summary>
    public class ItemModule : MonoBehaviour
    {
        public GUIDUnion Guid;

        public void Awake()
        {
            ItemManager.Register(Guid, this);
        }
    }
}
