/*
 * Picks FMOD sound events for a ship's warp-in and death by faction and size. Each FactionAudio
 * asset maps sizes to events and keeps a default for each kind. FactionAudioTable finds the
 * faction's asset first and then asks it for the size.
 */
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Space;
using FMODUnity;
using UnityEngine;

namespace Gameplay.Damage
{
    [CreateAssetMenu(fileName = "FactionAudio", menuName = "ScriptableObjects/FactionAudio")]
    public class FactionAudio : ScriptableObject
    {
        public SpaceCraftFaction Faction;

        // space craft size to play. small => sound event to play
        public List<AudioEvent> WarpInAudioBySizes;
        public List<AudioEvent> DeathAudioBySizes;

        /// <summary>
        /// The string paths carry EventRef migration into the EventReference fields beside them;
        /// the lookups read only the EventReference fields.
        /// </summary>
        [EventRef(MigrateTo = "DefaultWarpInSoundEventReference")] public string DefaultWarpInSound;
        public EventReference DefaultWarpInSoundEventReference;
                       
        [EventRef(MigrateTo = "DefaultDeathSoundEventReference")] public string DefaultDeathSound;
        public EventReference DefaultDeathSoundEventReference;
        

        /// <summary>
        /// The first entry whose Size matches wins; with none, the faction's default warp-in event
        /// is returned.
        /// </summary>
        public EventReference GetWarpInAudioBySize(SpaceCraftSize spaceCraftSize)
        {
            foreach (var audioEvent in WarpInAudioBySizes)
            {
                if (audioEvent.Size == spaceCraftSize)
                {
                    return audioEvent.AudioEventReference;
                }
            }

            return DefaultWarpInSoundEventReference;
        }

        /// <summary>
        /// Same search as the warp-in lookup, over the death list with the death default.
        /// </summary>
        public EventReference GetDeathAudioBySize(SpaceCraftSize spaceCraftSize)
        {
            foreach (var audioEvent in DeathAudioBySizes)
            {
                if (audioEvent.Size == spaceCraftSize)
                {
                    return audioEvent.AudioEventReference;
                }
            }

            return DefaultDeathSoundEventReference;
        }
    }

    [CreateAssetMenu(fileName = "FactionAudioTable", menuName = "SYSALIN/Data Tables/FactionAudioTable")]
    public class FactionAudioTable : DataTable<FactionAudioTable>
    {
        public List<FactionAudio> FactionAudios;

        public EventReference GetSpawnAudioByFactionAndSize(
            SpaceCraftFaction spaceCraftFaction,
            SpaceCraftSize spaceCraftSize)
        {
            foreach (var factionAudio in FactionAudios)
            {
                if (factionAudio.Faction == spaceCraftFaction)
                {
                    return factionAudio.GetWarpInAudioBySize(spaceCraftSize);
                }
            }

            // An unknown faction falls back to the first listed asset; with an empty list this
            // index throws ArgumentOutOfRangeException.
            return FactionAudios[0].GetWarpInAudioBySize(spaceCraftSize);
        }

        public EventReference GetDeathAudioByFactionAndSize(
            SpaceCraftFaction spaceCraftFaction,
            SpaceCraftSize spaceCraftSize)
        {
            foreach (var factionAudio in FactionAudios)
            {
                if (factionAudio.Faction == spaceCraftFaction)
                {
                    return factionAudio.GetDeathAudioBySize(spaceCraftSize);
                }
            }

            // Same fallback to the first asset as the warp-in lookup.
            return FactionAudios[0].GetDeathAudioBySize(spaceCraftSize);
        }
    }
}
