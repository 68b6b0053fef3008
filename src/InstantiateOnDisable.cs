/*
 * On each disable, including destruction, instantiates the referenced object at this transform's
 * position and rotation if the reference tests true.
 */
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

public class InstantiateOnDisable : MonoBehaviour
{
    public GameObjectRef GameObjectToInstantiate = new();

    public void OnDisable()
    {
        if (GameObjectToInstantiate)
        {
            GameObjectToInstantiate.Instantiate(transform.position, transform.rotation);
        }
    }
}
