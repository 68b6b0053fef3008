/*
 * Turns trigger contacts on a foot collider into footsteps. Awake finds the foot effects and layer
 * manager among the parents. Each trigger entry from a solid-layer collider then requests a
 * footstep.
 */
using Opsive.Shared.Game;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;

public class CustomFootstepTrigger : MonoBehaviour
{
    [Tooltip("Should the footprint texture be flipped?")]
    [SerializeField] public bool flipFootprint = false;

    public CustomCharacterFootEffects _footEffects;
    public CharacterLayerManager _characterLayerManager;

    public void Awake()
    {
        _footEffects = GetComponentInParent<CustomCharacterFootEffects>();
        _characterLayerManager = GetComponentInParent<CharacterLayerManager>();
    }

    /// <summary>
    /// The trigger has collided.
    /// </summary>
    /// <param name="other">The collider that hit the trigger.</param>
    public void OnTriggerEnter(Collider other)
    {
        if (!CharacterLayerManager.IsInLayerMask(other.gameObject, _characterLayerManager.SolidObjectLayers)) {
            return; }
        // The parent transform, not the trigger itself, is passed as the foot.
        _footEffects.CustomTriggerFootStep(transform.parent, flipFootprint);
    }
}
