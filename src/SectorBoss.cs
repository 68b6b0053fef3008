using UnityEngine;

/// <summary>
/// The boss of a sector: the behaviour that drives it in the world.
/// </summary>
public class SectorBoss
{
    public MonoBehaviour BossController;

    public SectorBoss(MonoBehaviour bossController)
    {
        BossController = bossController;
    }
}
