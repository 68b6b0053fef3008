/*
 * Weapon part that fires its assigned projectile from ProjectileSpawnTransform and flushes batched
 * damage through ProjectileDamageDistributor. SetProjectile must be called first, because every
 * other method dereferences projectile.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

using Gameplay.CompositeWeapons;
using UnityEngine.VFX;
using DG.Tweening;

public class WeaponProjectileController : WeaponElement
{
    public WeaponProjectile projectile;
    public bool persistentProjectile = false;

    public Transform ProjectileSpawnTransform;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetProjectile(WeaponProjectile proj)
    {
        projectile = proj;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartShootProjectile(float timeOffset)
    {
        float timeOffsetCutoff = 0.1f;
        // Example: an offset of 0.09 with a 0.02 fixed step gives 0.11, above the 0.1 cutoff, so
        // the projectile is placed at the spawn transform again before shooting. An offset of 0.05
        // gives 0.07 and skips that step.
        float adjustedTimeOffset = timeOffset + Time.fixedDeltaTime;

        if(adjustedTimeOffset > timeOffsetCutoff)
        {
            projectile.Shot();
            projectile.spawnTransform = ProjectileSpawnTransform;
            projectile.spawnPosition = projectile.spawnTransform.position;
            projectile.transform.up = projectile.spawnTransform.forward;
        }

        projectile.Shoot(timeOffset);

        if(projectile.TimeShot < timeOffsetCutoff)
        {
            projectile.ResetTimeShot();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateShootProjectile(float timeOffset)
    {
        projectile.Shoot(timeOffset);
        float timeElapsed = projectile.TimeShot;
        // Once 0.1 of shot time has passed, every update flushes the collected damage at once
        // instead of waiting for the distributor's own timer.
        if (timeElapsed >= 0.1f)
            ProjectileDamageDistributor.Instance.SendCollectedDamageData();
    }

    /// <summary>
    /// Flushes whatever damage is left when shooting ends.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EndShootProjectile()
    {
        //Damage Failsafe
        ProjectileDamageDistributor.Instance.SendCollectedDamageData();
    }
}
