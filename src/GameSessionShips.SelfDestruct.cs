using System.Linq;
using SYSALIN.Space;

public partial class GameSessionShips
{
    /// <summary>
    /// Blows the ship up at the target: the target takes the blast's damage from the ship, and
    /// the ship takes it too.
    /// </summary>
    public void RpcSelfDestruct(int shipId, int targetId, float intensity)
    {
        SpaceCraft ship = AllShips.FirstOrDefault(s => s.GetViewID() == shipId);
        if (ship == null)
            return;
        OrbitObject target = UnityEngine.Object.FindObjectsOfType<OrbitObject>().FirstOrDefault(o => o.GetViewID() == targetId);
        if (target != null)
            target.ApplyRawDamage(intensity, ship);
        ship.ApplyRawDamage(intensity, ship);
    }
}
