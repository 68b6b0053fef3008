/*
 * On Awake, instantiates each listed prefab at this object's position and rotation, and for any
 * spawned object with a CarryableObject calls IgnorePhysicsCollision on that carryable's own
 * colliders with true.
 */
using SYSALIN.Objects;
using UnityEngine;

public class BootstrapPrefabSpawner : MonoBehaviour
{
    [SerializeField] public GameObject[] prefabs;

    public void Awake()
    {
        foreach (GameObject prefab in prefabs)
        {
            GameObject spawned = Instantiate(prefab, transform.position, transform.rotation);
            if (spawned.GetComponent<CarryableObject>() is { } carryable)
                carryable.IgnorePhysicsCollision(carryable.colliders, true);
        }
    }
}
