/*
 * Pairs a rarity type with its drop chance as a float.
 */
using System;
using SYSALIN.Ship.Object;

[Serializable]
public class RarityDropChance
{
    public RarityType Rarity;
    public float DropChance;
}
