/*
 * On its first physics collision, optionally spawns a prefab at its own pose, then destroys its
 * own GameObject whether or not a prefab is set.
 */
using UnityEngine;

public class DestroySelfOnCollide : MonoBehaviour
{
    [SerializeField] public GameObject spawnOnCollisionPrefab;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnCollisionEnter(Collision collision)
    {
        if(spawnOnCollisionPrefab != null)
        {
            Instantiate(spawnOnCollisionPrefab, transform.position, transform.rotation);
        }
        Destroy(this.gameObject);
    }
}
