/*
 * Unity component storing two DirectionalColorGradingValues sets, named stable and unstable.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

public class VoidJumpPostEffects : MonoBehaviour
{
    public DirectionalColorGradingValues StableDirectionalColor;
    public DirectionalColorGradingValues UnstableDirectionalColor;
}
