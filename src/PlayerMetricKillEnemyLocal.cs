/*
 * Adds one progress for a destruction in which LocalPlayerWins holds for either the source or the
 * target.
 */
using System;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;

[Serializable]
public class PlayerMetricKillEnemyLocal : PlayerMetric
{
    public override void OnLoad()
    {
    }

    public override void OnUnload()
    {
    }

    public void OnSpaceObjectDestroyed(OrbitObject source, IDamageable target)
    {
        // Progress is skipped only when both checks fail; a target that is not an OrbitObject is
        // passed as null.
        if (!Possession.HostID.LocalPlayerWins(source) &&
            !Possession.HostID.LocalPlayerWins(target as OrbitObject)) return;

        AddProgress(1);
    }

}
