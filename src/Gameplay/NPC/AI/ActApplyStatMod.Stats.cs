using Gameplay.Utilities;

namespace Gameplay.NPC.AI
{
    public partial class ActApplyStatMod
    {
        [System.NonSerialized]
        private bool modDestroyed;

        /// <summary>
        /// The effect mods take this action as their source, by which the stats take them off
        /// again when it removes them.
        /// </summary>
        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            EffectMods.ForEach(mod => mod.SetSource(this));
        }

        /// <summary>
        /// Puts the effect mods on the given stats, once; nothing after DestroyMod.
        /// </summary>
        public void Apply(ref StatTagCollection stats)
        {
            if (modDestroyed || effectApplied || stats == null || EffectMods == null)
            {
                return;
            }
            stats.ApplyModifiers(EffectMods, this);
            effectApplied = true;
        }

        /// <summary>
        /// Takes the effect mods off the given stats again, when they are on.
        /// </summary>
        public void Remove(ref StatTagCollection stats)
        {
            if (!effectApplied)
            {
                return;
            }
            stats?.Remove(this);
            effectApplied = false;
        }

        /// <summary>
        /// Takes the effect mods off for good: Apply does nothing afterwards.
        /// </summary>
        public void DestroyMod(ref StatTagCollection stats)
        {
            Remove(ref stats);
            modDestroyed = true;
        }
    }
}
