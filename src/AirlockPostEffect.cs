/*
 * Drives a post-processing Volume's weight from the pressure of the airlock it sits under, mapping
 * pressure through an animation curve. On its first Update it looks up the airlock among its
 * parents, and if there is none the component disables itself. After that the curve is
 * re-evaluated only when the pressure differs from the last value seen.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Gameplay.Carryables;
using Gameplay.Defects;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Ship;
using SYSALIN.Network;

using Gameplay.Power;
using Gameplay.Ship;
using System.Runtime.CompilerServices;

public class AirlockPostEffect : MonoBehaviour
{
    [Header("Volumes")] 
    [SerializeField] public Volume volume;
    [SerializeField] public AnimationCurve volumeCurve;

    public SYSALIN.Client.Ship.Airlock _airlockCell;
    
    public float currentPressure => _airlockCell.Pressure;
    /// <summary>
    /// The starting value of 500 means that if the airlock's first reading is exactly 500, the
    /// weight is not applied until the pressure changes.
    /// </summary>
    public float _lastPressure = 500;
    public bool _initialized = false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (!Initialize())
            return;

        if (_lastPressure == currentPressure)
            return;

        _lastPressure = currentPressure;
        var curveValue = volumeCurve.Evaluate(currentPressure);
        volume.weight = curveValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Initialize()
    {
        if (_initialized)
            return true;

        // Passing true makes the lookup include inactive parents, so an airlock on a disabled
        // ancestor is still found.
        _airlockCell = transform.GetComponentInParent<SYSALIN.Client.Ship.Airlock>(true);
        if (!_airlockCell)
        {
            // Disabling the component stops Update, so a failed lookup is not retried every frame.
            enabled = false;
            return false;
        }
        
        _initialized = true;
        return true;
    }
}
