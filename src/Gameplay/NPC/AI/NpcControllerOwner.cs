using System;
using System.Collections.Generic;
using Gameplay.Tags;
using Gameplay.Utilities;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The NPC that an ability acts for, seen from the ability: its AI, orbit object, shooter,
    /// hull and stats, the casting timers of its abilities and the ghost its passive cone shows.
    /// Lives on the NPC's object beside its NpcAI; abilities find it through <see cref="Of"/>.
    /// </summary>
    public partial class NpcControllerOwner : MonoBehaviour
    {
        /// <summary>
        /// The object the NPC's hull hangs under; the NPC's own object when none is set.
        /// </summary>
        [SerializeField]
        public GameObject hullParent;

        /// <summary>
        /// Friend-or-foe answers for tags, filled by the tag checks of the abilities.
        /// </summary>
        [NonSerialized]
        public Dictionary<CsTag, bool> IffTagsDict = new Dictionary<CsTag, bool>();

        /// <summary>
        /// How well the NPC's faction sees targets that hide.
        /// </summary>
        public FactionSenses Faction = new FactionSenses();

        public CayActionManager CayActionManager { get; } = new CayActionManager();

        public NpcPassiveVisualizer PassiveVisualizer { get; } = new NpcPassiveVisualizer();

        public GameObject HullParent => hullParent != null ? hullParent : gameObject;

        public NpcAI NpcAI => GetComponent<NpcAI>();

        /// <summary>
        /// The NPC's own orbit object.
        /// </summary>
        public OrbitObject Parent => GetComponent<OrbitObject>();

        public NpcShooter Shooter => GetComponent<NpcShooter>();

        /// <summary>
        /// The stats of the NPC's orbit object.
        /// </summary>
        public StatTagCollection Stats => Parent != null ? Parent.Stats : null;

        /// <summary>
        /// The owner on the AI's object, added there the first time an ability asks for it.
        /// </summary>
        public static NpcControllerOwner Of(NpcAI ai)
        {
            if (ai == null)
            {
                return null;
            }
            NpcControllerOwner owner = ai.GetComponent<NpcControllerOwner>();
            if (owner == null)
            {
                owner = ai.gameObject.AddComponent<NpcControllerOwner>();
            }
            return owner;
        }

        /// <summary>
        /// Registers the mod in the NPC's own stats with the source as its origin, so everything
        /// the source applied can be removed together. The controller applies it in either case.
        /// </summary>
        public void SetupAndRegisterActionMods(StatMod mod, IModifierSource source, bool isControllerApplying)
        {
            if (mod == null || Stats == null)
            {
                return;
            }
            mod.SetSource(source);
            Stats.ApplyModifier(mod);
        }

        /// <summary>
        /// Drops the target the NPC aims at, both in its AI and in its shooter.
        /// </summary>
        public void ClearTargetingAction()
        {
            NpcAI ai = NpcAI;
            if (ai != null)
            {
                ai.Target = null;
            }
            NpcShooter shooter = Shooter;
            if (shooter != null)
            {
                shooter.SetCurrentTarget(null);
            }
        }

        /// <summary>
        /// What the NPC's faction can perceive.
        /// </summary>
        [Serializable]
        public class FactionSenses
        {
            public float ObscuredTargetDetectionPower;
        }
    }
}
