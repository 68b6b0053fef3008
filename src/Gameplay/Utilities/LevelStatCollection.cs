/*
 * Asset that lists primary and weapon level stats and can turn a primary level stat into a named
 * Stat built from its base value. GetLevelStat checks a cache first. On a miss it scans
 * PrimaryLevelStats for the first entry whose type gives the same name, reads that entry's Base
 * field by reflection, and caches the result, so later calls with that name return the same
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Utilities
{
    [CreateAssetMenu(fileName = "LevelStatCollection", menuName = "CG/Leveling/LevelStatCollection",
        order = 1)]
    public class LevelStatCollection : ScriptableObject
    {
        [FormerlySerializedAs("LevelStats"), SerializeReference]
        public List<LevelStat> PrimaryLevelStats;
        
        [FormerlySerializedAs("ExtendedCollectionLevelStats")]
        public List<ExtendedCollectionLevelStat> WeaponLevelStats;

        /// <summary>
        /// Not serialized, so after loading it is null until the first lookup creates it.
        /// </summary>
        [System.NonSerialized] private Dictionary<string, SYSALIN.Game.SpaceObjects.Controllers.Stat> _statsByName;

        /// <summary>
        /// The level stat of the stat type with this name, as a stat with the level's base value;
        /// the same stat is handed out for a name every time. Null when no level stat has the
        /// name.
        /// </summary>
        public SYSALIN.Game.SpaceObjects.Controllers.Stat GetLevelStat(string statName)
        {
            _statsByName ??= new Dictionary<string, SYSALIN.Game.SpaceObjects.Controllers.Stat>();
            // A null name returns here, before TryGetValue, which would throw on a null key.
            if (statName == null)
            {
                return null;
            }

            if (_statsByName.TryGetValue(statName, out var known))
            {
                return known;
            }

            foreach (LevelStat levelStat in PrimaryLevelStats ?? new List<LevelStat>())
            {
                // Matching goes by the name StatName gives, so a type id that StatType does not
                // define, such as 7, matches the name "7".
                if (levelStat == null || StatName(levelStat.Type) != statName)
                {
                    continue;
                }

                // GetField finds only a public field named Base; when there is none, baseValue is
                // null.
                object baseValue = levelStat.GetType().GetField("Base")?.GetValue(levelStat);
                // Any IConvertible base, such as the int 5, becomes 5f; anything else, null
                // included, gives 0.
                float value = baseValue is System.IConvertible convertible ? convertible.ToSingle(null) : 0f;
                var stat = new SYSALIN.Game.SpaceObjects.Controllers.Stat(statName, value);
                // Only matches are cached, so a name with no match is scanned again on every call.
                _statsByName[statName] = stat;
                return stat;
            }

            return null;
        }

        private static string StatName(int typeId)
        {
            // Defined ids give the enum member's name, and others give the number as text, so 42
            // gives "42".
            return System.Enum.IsDefined(typeof(StatType), typeId) ? ((StatType)typeId).ToString() : typeId.ToString();
        }
    }
}
