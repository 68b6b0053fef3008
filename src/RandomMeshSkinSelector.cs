/*
 * Unity component holding a serialized array of skin GameObjects.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class RandomMeshSkinSelector : MonoBehaviour
{
    [SerializeField]
    public GameObject[] skins;
}
