/*
 * Lets a single part of an orbit object stand in wherever a damage receiver is needed. Hit,
 * raw-damage, hit-notification and heal calls go to _orbitObject with every argument unchanged.
 * Identity, defense type, stats, tags and aim position come from the part's own fields, and
 * ContainerGuid is a plain get and set of containerGuid.
 */
using BufferedEvents.Impacts;
using SYSALIN.Client.Combat;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;
using IDamageReceiver = SYSALIN.Space.IDamageReceiver;

/// <summary>
/// The part's side of the damage interfaces: hits and heals go to the owning orbit object, while
/// the part answers with its own defense type, invulnerability, stats, tags and aim point.
/// </summary>
public partial class OrbitObjectPart
{
    public Transform Transform => transform;
    public GameObject GameObject => gameObject;
    /// <summary>
    /// Damage is tracked on the owner, so the damageable element reported is the orbit object, not
    /// the part.
    /// </summary>
    public IDamageable DamageableElement => _orbitObject;
    public DefenseType DefenseType => _defenseType;
    /// <summary>
    /// The part counts as invulnerable if its own Invulnerability has a modified value or its owner
    /// is invulnerable. A missing stat or a missing owner simply drops that half of the check.
    /// </summary>
    public bool IsInvulnerable => (Invulnerability != null && Invulnerability.HasModifiedValue) || (_orbitObject != null && _orbitObject.IsInvulnerable);
    public bool AmOwner => _orbitObject != null && _orbitObject.AmOwner;
    /// <summary>
    /// The aim point falls back to the part's own position when no centralPosition transform is
    /// assigned.
    /// </summary>
    public Vector3 CentralPosition => centralPosition != null ? centralPosition.position : transform.position;
    public StatTagCollection Stats => statCollection;
    public Transform HolderTransform => transform;
    public CsTag[] CsTags => csTags;

    public GUIDUnion ContainerGuid
    {
        get => containerGuid;
        set => containerGuid = value;
    }

    public void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
    {
        _orbitObject.ApplyHitDamage(damage, source, damageType, point, rotation, friendlyFire);
    }

    public float CalculateRawDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
    {
        return _orbitObject.CalculateRawDamage(damage, source, damageType, point, rotation, friendlyFire);
    }

    public void InformOfHit(IDamageReceiver target, float damage, OrbitObject source, ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool isMine = false)
    {
        _orbitObject.InformOfHit(target, damage, source, impactSize, damageType, point, rotation, isMine);
    }

    public void Heal(float healAmount, OrbitObject source = null)
    {
        _orbitObject.Heal(healAmount, source);
    }
}
