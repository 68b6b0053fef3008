using UnityEngine;

// Class that spawns a prefab to an offset upon Awake.
public partial class PrefabSpawner : MonoBehaviour
{
    [SerializeField] public Vector3 offset;
    [SerializeField] public GameObject[] prefabs;

    /// <summary>
    /// Each prefab becomes a child of this object and is placed at the local offset.
    /// </summary>
    public void Awake()
    {
        foreach (GameObject prefab in prefabs)
        {
            GameObject instance = Instantiate(prefab, transform);
            instance.transform.localPosition = offset;
        }
    }
}
