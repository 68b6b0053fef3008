using System;
using SYSALIN.Game.Scenarios.Actions;

public partial class GameSessionManager
{
    /// <summary>
    /// Raised with the asteroid, the player who hit it (null for no player) and the damage.
    /// </summary>
    public event Action<Asteroid, SYSALIN.Client.Player.PlayerController, float> OnAsteroidHit;

    /// <summary>
    /// Deals the damage of a hit to the asteroid and tells the listeners who hit it.
    /// </summary>
    public void InformOfAsteroidHit(Asteroid asteroid, SYSALIN.Client.Player.PlayerController player, float damage)
    {
        if (asteroid == null)
        {
            return;
        }

        asteroid.TakeDamage(hit => hit.Amount = damage);
        OnAsteroidHit?.Invoke(asteroid, player, damage);
    }
}
