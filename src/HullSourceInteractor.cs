using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// Lets players take material from a hull (the vessel it belongs to) at this point; disabled while
/// the point is busy.
/// </summary>
public class HullSourceInteractor : MonoBehaviour
{
    [SerializeField] public OrbitObject hull;

    public void Awake()
    {
        if (hull == null)
            hull = GetComponentInParent<OrbitObject>();
    }
}
