/*
 * A static class with no members, so it holds nothing to call.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace VFX.Rarity
{
    public static class RarityEffectUtils
    {
    }
}
