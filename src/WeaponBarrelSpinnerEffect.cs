/*
 * Spins a weapon's barrel swivels while the module charges up. OnChargeUpChanged sets isSpinning
 * from the module's state, and Update eases currentSpeed toward maxSpeed or zero and writes it to
 * every swivel.
 */
using Gameplay.CompositeWeapons.Effects;
using SYSALIN.Ship.Modules;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine.VFX;
using System.Linq;
using System.Runtime.CompilerServices;

public partial class WeaponBarrelSpinnerEffect : ProjectileBarrelEffects
{
    [SerializeField] public float maxSpeed = 20f;
    [SerializeField] public float acceleration = 50f;
    [SerializeField] public float deAcceleration = 50f;

    public float currentSpeed = 0f;
    public bool isSpinning = false;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnChargeUpChanged(float value)
    {
        base.OnChargeUpChanged(value);

        // Only the ChargingUp state spins; any other state at a charge-up change stops the spin.
        if (_module.State == WeaponModuleState.ChargingUp)
        {
            //accelerate
            isSpinning = true;
            return;
        }
        
        isSpinning = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        // If the swivel list is missing or empty, or holds a null entry, the frame is skipped and
        // the speed does not advance.
        if (swivels.IsNullOrEmptySafe() || swivels.Any(swiv => swiv == null)) return;

        float targetSpeed = isSpinning ? maxSpeed : 0;
        float accel = isSpinning ? acceleration : deAcceleration;

        // Mathf.Lerp clamps t to 1, so with acceleration 50 and deltaTime 0.016 the speed closes
        // 80% of the gap. At a deltaTime of 0.02 or more, t reaches 1 and the speed jumps straight
        // to the target.
        currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, accel * Time.deltaTime);
        
        foreach (var swivelJoint in swivels)
        {
            swivelJoint.RotationSpeed = currentSpeed;
        }
    }
}
