/*
 * Adds aggroIncreasePerSecond to an orbit object every AGGRO_INCREASE_INTERVAL seconds through
 * RepeatEventScheduler, keeping the handle of the registration. SetAggroGeneration picks the path:
 * when the drain is powered and not degraded it passes the request to SetEnabled. Otherwise it
 * registers the repeating event only when turning on with ShouldAlwaysBeActive set. Both enabling
 * and disabling the component unregister any current event.
 */
using SYSALIN.Space;
using Gameplay.Power;
using UnityEngine;
using System.Runtime.CompilerServices;

public partial class SignatureAggroEmitter : MonoBehaviour
{
    /// <summary>
    /// Because the interval is one second, each GenerateAggro call adds exactly the per-second
    /// amount; for example, 5 gives 5 aggro per second.
    /// </summary>
    public const float AGGRO_INCREASE_INTERVAL = 1f;
    
    [SerializeField] public OrbitObject aggroEmitter;
    [SerializeField] public float aggroIncreasePerSecond;
    public RepeatEventScheduler.RepeatEventHandle aggroIncreaseHandle;
    public bool ShouldAlwaysBeActive = false;
    [SerializeField] public PowerDrain drain;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnEnable()
    {
        if (aggroIncreaseHandle.IsValid)
        {
            RepeatEventScheduler.Instance.UnregisterEvent(this, aggroIncreaseHandle);
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDisable()
    {
        if (aggroIncreaseHandle.IsValid)
        {
            RepeatEventScheduler.Instance.UnregisterEvent(this, aggroIncreaseHandle);
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GenerateAggro()
    {
        aggroEmitter.AddAggro(aggroIncreasePerSecond);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetAggroGeneration(bool isOn)
    {
        if (!drain.degraded&&drain.IsPowered())
        {
            SetEnabled(isOn);
            return;
        }

        if (isOn && ShouldAlwaysBeActive)
        {
            // Any existing registration is removed first, so repeated calls replace the event
            // instead of stacking a second one.
            if (aggroIncreaseHandle.IsValid)
            {
                RepeatEventScheduler.Instance.UnregisterEvent(this, aggroIncreaseHandle);
            }
            aggroIncreaseHandle = RepeatEventScheduler.Instance.RegisterEvent(
                this,
                AGGRO_INCREASE_INTERVAL,
                GenerateAggro);
        }
    }
}
