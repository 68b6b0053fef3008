using SYSALIN.Client.Game.Space.Combat;
using Cloning.Keepers;
using Gameplay;
using Gameplay.Player;
using Gameplay.Tags;
using Gameplay.VFX;
using UnityEngine;
using UnityEngine.Assertions;
using VFX;

namespace SYSALIN.Space
{
    /// <summary>
    /// Adds no behaviour to Effect.
    /// </summary>
    public class JammerEffect : Effect
    {
    }
}
