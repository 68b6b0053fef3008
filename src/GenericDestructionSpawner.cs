/*
 * When destroyed, spawns destructionPrefab at this object's position, rotation and local scale. It
 * makes sure the copy has a DestroySelfTimer set to 10 seconds.
 */
using UnityEngine;

public class GenericDestructionSpawner : MonoBehaviour
{
    [SerializeField] public GameObject destructionPrefab;

    public void OnDestroy()
    {
        if (destructionPrefab)
        {
            GameObject g = Instantiate(destructionPrefab);
            g.GetOrAddComponent<DestroySelfTimer>().enableDuration = 10f;
            g.transform.position = transform.position;
            g.transform.rotation = transform.rotation;
            g.transform.localScale = transform.localScale;
        }
    }
}
