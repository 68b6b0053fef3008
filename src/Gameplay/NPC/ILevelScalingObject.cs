/*
 * Gives level-scaled objects a default way to apply a level from a data dictionary. LoadLevelData
 * looks up this object's asset definition. When both the definition and its level data exist, it
 * stores the level and registers the primary level stats for it. It then calls the implementer's
 * LevelDataLoaded hook before raising OnLevelDataLoaded.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Utils;
using Gameplay.Tags;
using Gameplay.Utilities;
using ResourceAssets;

namespace Gameplay.NPC
{
    public interface ILevelScalingObject : IOrbitObject, ICloneStarObject, ISelfReferencingResourceAsset, IBaseObject, IStatCollectionHolder, ITaggable
    {
        int Level { get; set; }
        Action<int, LevelStatCollection> OnLevelDataLoaded { get; set; }

        public void LoadLevelData(Dictionary<byte, object> data)
        {
            const byte customObjectLevelKey = 14;

            // Without the key, Level and the stats are left as they are.
            if (data.ContainsKey(customObjectLevelKey))
            {
                var def = ResourceAssetContainer<LevelScalingObjectContainer, OrbitObject, LevelScalingObjectDef>
                    .Instance
                    .GetAssetDefBySelfRef(this);

                if (def != null)
                {
                    var levelStats = def.LevelData;
                    if (levelStats != null)
                    {
                        // Unboxing cast: the stored value must be a boxed int.
                        Level = (int)data[customObjectLevelKey];
                        Stats.RegisterLevelStats(Level, levelStats.PrimaryLevelStats);
                        LevelDataLoaded();
                        OnLevelDataLoaded?.Invoke(Level, levelStats);
                    }
                }
            }
        }

        void LevelDataLoaded();
    }
}
