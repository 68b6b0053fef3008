/*
 * Consumption effect holding spawn, tag and distribution settings for summoning units, tied to a
 * carryable. Awake falls back to the carryable on the same object when none is assigned, and Reset
 * seeds the spawn radii.
 */
using SYSALIN.Game.Scenarios.Actions;
using ResourceAssets;
using Unity.Mathematics;
using UnityEngine;

public class CarryableSummonConsumptionEffect : MonoBehaviour, IConsumptionEffect
{
    [SerializeField]
    public SYSALIN.Objects.CarryableObject carryable;
    public SpawnSetup Spawn;
    public TagSetup AppliedTags;
    public bool OverrideDistributionSettings;
    public DistributionSettings Distribution;

    public bool SpawnInOffworld;

    public bool QueueEscortPlayerShip;

    public class Summon
    {
        public CloneStarObjectRef ObjectToSummon;
        public int Amount;
    }

    public void Awake()
    {
        if (carryable == null)
            carryable = GetComponent<SYSALIN.Objects.CarryableObject>();
    }

    public void Reset()
    {
        // The editor reset replaces the whole spawn setup, so only the radii are set, to 500 by
        // 500, and the other fields take SpawnSetup's defaults.
        Spawn = new SpawnSetup { Radii = new Vector2(500, 500) };
    }

    public void OnConsume()
    {
    }


    public void SummonUnits()
    {
    }
}
