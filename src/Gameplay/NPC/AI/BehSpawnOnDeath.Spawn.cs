using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class BehSpawnOnDeath
    {
        /// <summary>
        /// On the NPC's death, spawns one randomly picked unit entry at the arrival spots, tagged
        /// with AddedTag and summoned or created as ShouldSummon says.
        /// </summary>
        public void Spawn(OrbitObject dead)
        {
            var unitToSpawn = GetRandomUnitToSpawn();
            if (unitToSpawn == null)
            {
                return;
            }

            if (aiSpawn == null)
            {
                aiSpawn = new NpcAISpawn
                {
                    Identifier = AddedTag,
                    ShouldSummon = ShouldSummon,
                    SummonedUnitsJumpStartsChargedUp = SummonJumpStartsChargedUp,
                    ai = ai
                };
                aiSpawn.Initialize(ai);
            }

            var arrivalSpots = GetArrivalSpots(unitToSpawn);
            aiSpawn.Spawn(unitToSpawn, arrivalSpots);
        }
    }
}
