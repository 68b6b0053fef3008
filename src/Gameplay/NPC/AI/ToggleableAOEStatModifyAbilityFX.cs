/*
 * Bridges a DurationAOEStatModifyNpcAbility to scene effects such as AOEDistanceBubbleFX, which
 * listens to its OnAbilityStarted. It destroys its own GameObject when the AI's OrbitObject
 * identity reports destruction, and unhooks that event in OnDestroy.
 */
using UnityEngine;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public class ToggleableAOEStatModifyAbilityFX : ToggleableNpcAbilityFX<DurationAOEStatModifyNpcAbility>
    {
        [SerializeField]
        public float destroyTime;
        public void Start()
        {
            ai.GetComponent<OrbitObject>().Identity.OnThisObjectDestroyed += OnOrbitObjectDestroyed;
        }

        public void OnOrbitObjectDestroyed(OrbitObject obj)
        {
            Destroy(gameObject);
        }
        public override void OnDestroy()
        {
            if (ai != null)
            {
                ai.GetComponent<OrbitObject>().Identity.OnThisObjectDestroyed -= OnOrbitObjectDestroyed;
            }
            base.OnDestroy();
        }
    }
}
