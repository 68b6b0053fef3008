using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// Pairs the targeted unit with the part that takes damage. Either field can be null by default.
/// </summary>
public partial class WeaponTarget
{
    public OrbitObject TargetedUnit;
    public IDamageReceiver ShootingElement;

    /// <summary>
    /// The transform aimed at; null when there is no target.
    /// </summary>
    public Transform Target;

    public WeaponTarget(Transform target)
    {
        Target = target;
        TargetedUnit = target != null ? target.GetComponentInParent<OrbitObject>() : null;
        ShootingElement = target != null ? target.GetComponent<IDamageReceiver>() : null;
    }

    /// <summary>
    /// The network id of the target's view, or -1 when it has none.
    /// </summary>
    public int PhotonViewID
    {
        get
        {
            var view = Target != null ? Target.GetComponentInParent<PhotonView>() : null;
            return view != null ? view.ViewID : -1;
        }
    }

    public bool IsValid()
    {
        return Target != null;
    }

    /// <summary>
    /// The unit direction from the given transform to the target.
    /// </summary>
    public Vector3 GetDirection(Transform from)
    {
        return (Target.position - from.position).normalized;
    }
}
