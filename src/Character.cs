using System;
using UnityEngine;

/// <summary>
/// A player character's body in the scene: whether it is shown, takes gameplay input and
/// collides, and the player it belongs to.
/// </summary>
public class Character : MonoBehaviour
{
    public bool IsVisible = true;
    public bool GameplayInputEnabled = true;
    public bool CollidersEnabled = true;

    /// <summary>
    /// Finds the player this character belongs to.
    /// </summary>
    public Func<SYSALIN.Game.Player.Player> GetPlayer;

    public SYSALIN.Game.Player.Player Owner;

    /// <summary>
    /// Takes the owner from GetPlayer.
    /// </summary>
    public void Setup()
    {
        Owner = GetPlayer?.Invoke();
    }

    /// <summary>
    /// Shows or hides every renderer of the character.
    /// </summary>
    public void SetIsVisible(bool visible)
    {
        IsVisible = visible;
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
        {
            renderer.enabled = visible;
        }
    }

    public void EnableGameplayInput(bool enable)
    {
        GameplayInputEnabled = enable;
    }

    /// <summary>
    /// Turns every collider of the character on or off.
    /// </summary>
    public void EnableColliders(bool enable)
    {
        CollidersEnabled = enable;
        foreach (Collider collider in GetComponentsInChildren<Collider>())
        {
            collider.enabled = enable;
        }
    }
}
