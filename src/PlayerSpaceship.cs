using UnityEngine;

/// <summary>
/// The signed-in player's own spaceship and the controller of the modules fitted to it.
/// </summary>
public class PlayerSpaceship : MonoBehaviour
{
    [SerializeField] public SpaceshipModuleController SpaceshipModuleController;

    public void Awake()
    {
        (GameSettings.LoggedInPlayer ??= new LoggedInPlayer()).PlayerSpaceship = this;
    }
}
