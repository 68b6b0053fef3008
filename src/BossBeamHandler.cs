/*
 * Each frame, in edit mode too, copies passedPositions into the beam's line, its aura cylinder and
 * its trigger projectile, so the visuals and the hit shape follow the same path.
 */
using UnityEngine;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class BossBeamHandler : MonoBehaviour
{
    [SerializeField] public LineRenderer beamCore;
    [SerializeField] public CylinderRenderer beamAura;
    [FormerlySerializedAs("npcTriggerProjectile")][SerializeField] public TriggerProjectile triggerProjectile;
    public Vector3[] passedPositions;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        
        // Nothing is updated unless all three targets are assigned.
        if (beamCore != null && beamAura != null && triggerProjectile != null) {
            beamCore.SetPositions(passedPositions);
            beamAura.SetPositions(passedPositions);
            triggerProjectile.SetPositions(passedPositions);
            
        }
    }
}
