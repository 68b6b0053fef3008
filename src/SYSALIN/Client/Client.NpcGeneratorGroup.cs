using System.Collections.Generic;
using SYSALIN.Rewards;

namespace SYSALIN.Client
{
    public partial class Client
    {
        /// <summary>
        /// The survivor waves' NPC generators on this client, with the rewards of the current wave.
        /// </summary>
        public readonly NpcGeneratorGroup NpcGeneratorGroup = new NpcGeneratorGroup();
    }

    /// <summary>
    /// The client's group of survivor-wave NPC generators. It holds the rewards of the current
    /// wave (a <see cref="SurvivorWaveConfiguration"/>'s SurvivorWaveRewards), which the
    /// GiveSurvivorWaveRewards scenario action activates; empty until whoever advances the waves
    /// sets it.
    /// </summary>
    public class NpcGeneratorGroup
    {
        public List<RewardModel> waveRewards = new List<RewardModel>();
    }
}
