/*
 * Serializable rule that pairs a damage type and a defense type with a new multiplier value.
 */
using System;
using SYSALIN.Client.Combat;
using SYSALIN.Game;
using Gameplay.Damage;
using UnityEngine;

[Serializable]
public class DamageTypeModification
{
    public DamageType DamageType;
    public DefenseType DefenseType;
    public float NewMultiplier;
}
