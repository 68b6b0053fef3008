using UnityEngine;

/// <summary>
/// A module that can be fitted to a player's spaceship.
/// </summary>
public class SpaceshipModule : MonoBehaviour
{
}
