using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gameplay.Quests
{
    /// <summary>
    /// What a quest generator fills in: the sectors in the order they are played, the sector the
    /// quest is in, its challenge sector and the objectives made for the sectors.
    /// </summary>
    public partial class Quest
    {
        [JsonIgnore]
        [NonSerialized]
        public List<GameSessionSector> sectorSequence = new List<GameSessionSector>();

        [JsonIgnore]
        [NonSerialized]
        public GameSessionSector currentSector;

        [JsonIgnore]
        [NonSerialized]
        public ChallengeSector challengeSector;

        [JsonIgnore]
        [NonSerialized]
        public ObjectivesLibrary objectivesLibrary = new ObjectivesLibrary();
    }
}
