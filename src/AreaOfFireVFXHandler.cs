/*
 * Spawns and configures VFX Graph instances for NPC area and beam abilities, sizing each one from
 * the ability's cylinder and cone geometry. A beam runs in a set order. PlayCastingVFX spawns a
 * cone at the world origin, plus an inside effect parented to the owner and kept in
 * castInsideInstance. After that, PlayCylinderActiveVFX either replaces the inside effect with the
 * active beam, or StopCastingVFX flags it as cancelled and destroys it later through
 * FadeOutCastVFX. castInsideInstance is the only state these methods share.
 */
using System.Collections;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.VFX;

public class AreaOfFireVFXHandler : MonoBehaviour
{
    [SerializeField] public VisualEffect arenaVfx;
    [SerializeField] public GameObject beamCast;
    [SerializeField] public GameObject castInside;
    [SerializeField] public GameObject beamActive;
    [SerializeField] public GameObject beamInside;
    /// <summary>
    /// Holds the inside effect from the latest PlayCastingVFX; each new cast overwrites it, so an
    /// earlier instance is no longer tracked.
    /// </summary>
    private GameObject castInsideInstance;
    public Animator channelingVfxAnimator;
    public const float CHANNEL_FADE_LENGTH = 1.0f;
    public Quaternion coneLookAt;
    public static readonly int FadeOut = Animator.StringToHash("FadeOut");
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void InstantiateArenaVFX(AOEDamageAndStatModifyAbility ability)
    {
        // Spawned at the owner's pose with no parent.
        GameObject arenaGo = Instantiate(arenaVfx.gameObject,  ability.owner.transform.position, ability.owner.transform.rotation);
        // scale.x is halved, treating it as a diameter: scale.x 20 gives Radius 10.
        arenaGo.GetComponent<VisualEffect>().SetFloat("Radius", ability.Cylinder.Props.scale.x / 2f);
        // x and z are halved and y is kept, so a scale of (20, 5, 20) becomes (10, 5, 10).
        arenaGo.transform.localScale = new Vector3(ability.Cylinder.Props.scale.x / 2f, ability.Cylinder.Props.scale.y, ability.Cylinder.Props.scale.z / 2f);
        arenaGo.transform.parent = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void PlayCastingVFX(DamageCylinderNpcAbility ability)
    {
        // The cast cone is placed at the world origin and is not attached to the owner; its
        // Lifetime governs how long it lasts.
        GameObject channelBeamCastVfx = Instantiate(beamCast.gameObject, Vector3.zero, Quaternion.identity);
        VisualEffect channelBeamCastVisualEffect = channelBeamCastVfx.GetComponent<VisualEffect>();
        channelBeamCastVisualEffect.SetFloat("ConeRadius", ability.Cone.radius);
        channelBeamCastVisualEffect.SetFloat("Lifetime", ability.Cone.channelTime);
        // Cone.angle 30 gives ConeAngle 360 - 60 = 300.
        channelBeamCastVisualEffect.SetFloat("ConeAngle", 360 - (ability.Cone.angle * 2f));

        // Parented to the owner so it moves with it; it is stored so the later stop or activate
        // call can find it.
        GameObject channelBeamInsideVfx = Instantiate(castInside, ability.owner.transform);
        castInsideInstance = channelBeamInsideVfx;
        // Lifted 0.02 units along the parent's up axis from the prefab's local position.
        channelBeamInsideVfx.transform.localPosition += (Vector3.up * 0.02f);
        VisualEffect channelBeamInsideVisualEffect = channelBeamInsideVfx.GetComponent<VisualEffect>();
        // The cast and active effects get the same values: Radius is three times the cylinder
        // radius, and Height is the height minus 15 (height 40 gives 25).
        channelBeamInsideVisualEffect.SetFloat("Radius", ability.Cylinder.radius * 3);
        channelBeamInsideVisualEffect.SetFloat("Height", ability.Cylinder.height - 15);
        channelBeamInsideVisualEffect.SetFloat("BeamStartScaleRadius", ability.Cylinder.Cone.radius);
        channelBeamInsideVisualEffect.SetVector3("BeamConePosition", new Vector3(0, 0, ability.Cylinder.Cone.BeamStartDistance));
        // Cleared here so that StopCastingVFX setting it to true is what triggers the cancel.
        channelBeamInsideVisualEffect.SetBool("ChannelCancelled", false);
        channelBeamInsideVisualEffect.SetBool("On", true);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void StopCastingVFX(DamageCylinderNpcAbility ability)
    {
        // Returns early when no spawned cast effect exists or it is already destroyed.
        if (castInsideInstance == null) return;
        
        // Only the inside effect receives the cancel flag; the world-origin cone from
        // PlayCastingVFX runs out on its own Lifetime.
        VisualEffect channelFadeOutVisualEffect = castInsideInstance.GetComponent<VisualEffect>();
        channelFadeOutVisualEffect.SetBool("ChannelCancelled", true);
        // The fade waits CHANNEL_FADE_LENGTH plus one extra second, 2 s in total, before
        // the spawned cast effect is destroyed.
        StartCoroutine(FadeOutCastVFX(CHANNEL_FADE_LENGTH));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void PlayCylinderActiveVFX(DamageCylinderNpcAbility ability)
    {
        // Removes the cast inside effect so it does not overlap the active beam. Unity treats the
        // destroyed reference as null afterwards, so a later StopCastingVFX returns early.
        Destroy(castInsideInstance);

        // Parented to the owner and not stored, so no method here removes it.
        GameObject channelBeamActiveVfx = Instantiate(beamActive, ability.owner.transform);
        VisualEffect channelBeamActiveVisualEffect = channelBeamActiveVfx.GetComponent<VisualEffect>();
        channelBeamActiveVisualEffect.SetFloat("Height", ability.Cylinder.height - 15);
        channelBeamActiveVisualEffect.SetFloat("Radius", ability.Cylinder.radius * 3);
        channelBeamActiveVisualEffect.SetFloat("BeamStartScaleRadius", ability.Cylinder.Cone.radius);
        channelBeamActiveVisualEffect.SetVector3("BeamConePosition", new Vector3(0, 0, ability.Cylinder.Cone.BeamStartDistance));
        channelBeamActiveVisualEffect.SetBool("ForceCylinderType", ability.Cylinder.Cone.forceCylinderType);
        channelBeamActiveVisualEffect.SetBool("On", true);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void PassConeVFXParams(DamageCylinderNpcAbility ability)
    {
        // Does nothing when no beamInside object is assigned.
        if (beamInside == null) return;
        
        // Writes to the object beamInside references directly, not to a spawned copy.
        VisualEffect channelBeamInsideVisualEffect = beamInside.GetComponent<VisualEffect>();
        
        // Same half-angle mapping as the cast cone: angle 45 gives 270.
        channelBeamInsideVisualEffect.SetFloat("ConeAngle", 360 - (ability.Cone.angle * 2f));
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public IEnumerator FadeOutCastVFX(float channelingTime)
    {
        // Captured before the wait, so a PlayCastingVFX during the delay that overwrites
        // castInsideInstance does not change which object is destroyed.
        GameObject fadingCastInside = castInsideInstance;
        // WaitForSeconds uses scaled time, so pausing or slowing time stretches the delay.
        yield return new WaitForSeconds(channelingTime + 1.0f);

        Destroy(fadingCastInside);
    }
}
