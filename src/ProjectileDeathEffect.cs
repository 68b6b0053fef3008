/*
 * Unity component storing a synced projectile, an explosion prefab and visuals, and a VFXFade with
 * two flags.
 */
using System;
using SYSALIN;
using SYSALIN.Space.Projectiles;
using DG.Tweening;
using UnityEngine;
using UnityEngine.VFX;
using Object = System.Object;
using Random = System.Random;
using SYSALIN.Client.Utils;
using SYSALIN.Game;
using Debug = UnityEngine.Debug;

public class ProjectileDeathEffect : MonoBehaviour {
    public SyncedProjectile Projectile;

    /// <summary>
    /// Space(10) only inserts a ten-pixel gap in the Inspector above this field.
    /// </summary>
    [Space(10)]
    public bool DetachOnExplode;
    public GameObject ExplosionPrefab;
    public GameObject ExplosionVisuals;

    [SerializeField]
    public VFXFade fadeFX;
    public bool hasFadeFX;
    public bool isFadingOutDueToLifetime;
}
