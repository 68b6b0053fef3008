using ResourceAssets;
using UnityEngine;

namespace Client.Player.Interactions
{
    /// <summary>
    /// An item in the world that players interact with, tagged with the asset it stands for.
    /// </summary>
    public class InteractableItem : MonoBehaviour
    {
        /// <summary>
        /// A reference to the tagged asset with this id; false when no loaded container lists it.
        /// </summary>
        public static bool GetTaggedAssetReference(GUIDUnion guid, out ScriptableObjectRef reference)
        {
            reference = new ScriptableObjectRef { GUID = guid };
            return GUIDUnion.GetAssetFromGUID(guid) != null;
        }
    }
}
