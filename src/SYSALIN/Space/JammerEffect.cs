/*
 * An Effect that overrides nothing, so every hook keeps the base's empty behaviour.
 */
using Gameplay;
using Gameplay.Tags;
using UnityEngine;
using UnityEngine.Assertions;
using VFX;

namespace SYSALIN.Space
{
    public class JammerEffect : Effect
    {
    }
}
