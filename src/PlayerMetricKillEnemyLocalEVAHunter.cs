/*
 * Tracks the EVA hunter drone targeting the player. The field is set when a drone of that
 * archetype starts targeting, and it is cleared when targeting stops or any space object is
 * destroyed.
 */
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;

public class PlayerMetricKillEnemyLocalEVAHunter : PlayerMetric
{

    public OrbitObject EVAHunter;

    public override void OnLoad()
    {
    }

    public override void OnUnload()
    {
    }

    public void OnDroneTargetingPlayer(IDrone drone, SYSALIN.Game.Player.Player player)
    {
        if (drone.DesignationArchetype == GameAssets.EvaHunter)
        {
            // A drone that is not an OrbitObject leaves the field null.
            EVAHunter = drone as OrbitObject;
        }
    }

    public void OnDroneStoppedTargetingPlayer()
    {
        EVAHunter = null;
    }

    public void OnSpaceObjectDestroyed(OrbitObject source, IDamageable target)
    {
        EVAHunter = null;
    }
}
