/*
 * Ties this effect's lifetime to its AI. Start hooks the AI's OrbitObject identity destruction
 * event, the handler destroys this effect's GameObject, and OnDestroy unhooks it before the base
 * class unsubscribes from the abilities.
 */
using UnityEngine;
using VFX;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using Gameplay.Tags;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public class AOEDamageAndStatModifyNpcAbilityFX : ToggleableNpcAbilityFX<AOEDamageAndStatModifyAbility>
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
            // Skipped once ai is gone, since GetComponent on it would then fail.
            if (ai != null)
            {
                ai.GetComponent<OrbitObject>().Identity.OnThisObjectDestroyed -= OnOrbitObjectDestroyed;
            }
            base.OnDestroy();
        }
    }
}
