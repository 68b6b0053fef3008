using BufferedEvents.Impacts;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using ResourceAssets;
using SYSALIN.Client.Combat;
using SYSALIN.Space;
using UnityEngine;
using IDamageReceiver = SYSALIN.Space.IDamageReceiver;

public partial class OrbitObjectPart
{
    /// <summary>
    /// The owning orbit object takes the damage that lands on this part.
    /// </summary>
    public IDamageable DamageableElement => _orbitObject;

    public DefenseType DefenseType => _defenseType;

    /// <summary>
    /// The part is invulnerable while its own invulnerability or its owner's is in force.
    /// </summary>
    public bool IsInvulnerable => (Invulnerability != null && Invulnerability.HasModifiedValue) || (_orbitObject != null && _orbitObject.IsInvulnerable);

    public bool AmOwner => _orbitObject != null && _orbitObject.AmOwner;

    public Vector3 CentralPosition => centralPosition == null ? transform.position : centralPosition.position;

    public Transform Transform => transform;

    public GameObject GameObject => gameObject;

    public GUIDUnion ContainerGuid
    {
        get => containerGuid;
        set => containerGuid = value;
    }

    public StatTagCollection Stats => statCollection;

    public Transform HolderTransform => transform;

    public CsTag[] CsTags => csTags;

    public float CalculateRawDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
    {
        return _orbitObject == null ? damage : _orbitObject.CalculateRawDamage(damage, source, damageType, point, rotation, friendlyFire);
    }

    public void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
    {
        if (_orbitObject == null || IsInvulnerable)
        {
            return;
        }
        _orbitObject.ApplyHitDamage(damage, source, damageType, point, rotation, friendlyFire);
    }

    public void InformOfHit(IDamageReceiver target, float damage, OrbitObject source, ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool IsMine = false)
    {
        _orbitObject?.InformOfHit(target, damage, source, impactSize, damageType, point, rotation, IsMine);
    }

    public void Heal(float healAmount, OrbitObject source = null)
    {
        _orbitObject?.Heal(healAmount, source);
    }
}
