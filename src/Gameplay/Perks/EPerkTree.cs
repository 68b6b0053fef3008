/*
 * Byte-backed perk trees, numbered 0 to 3 in the order they are declared.
 */
using UnityEngine;

namespace Gameplay.Perks
{
    public enum EPerkTree : byte
    {
        Gunner, Pilot, Engineer, Scavenger
    }
}
