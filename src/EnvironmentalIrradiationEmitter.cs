using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship;
using UnityEngine;

/// <summary>
/// On a local server, adds irradiation to the local player and leaves cells untouched.
/// </summary>
public class EnvironmentalIrradiationEmitter : MonoBehaviour
{
    [SerializeField] public float irradiationStrength;
    [SerializeField] public float maxDistanceInSpace;

    public IEnvironmentalObject _envObject;
    
    public void Start()
    {
        _envObject = transform.FindInParent<IEnvironmentalObject>();
    }
    
    public void Update()
    {
        // Runs only in LocalServer network mode.
        if (ApplicationController.NetworkMode != eNetworkMode.LocalServer)
            return;

        Player player = Player.Local;

        // Don't kill the player if they aren't in life support range, they have an EVA checker, or they are on a ship fighting for their lives.
        if (!(player.PlayerChecker.Isested || player.Mode == PlayerMode.EVA || player.Mode == PlayerMode.Boarding ||
              player.Mode == PlayerMode.Boarding_Board))
        {
            ApplyPlayerIrradiation(player);
        }

        if(player.Mode == PlayerMode.Interior)
        {
            // Irradiates the cells as well                 
            ApplyCellIrradiation();
        }
    }
    
    public void ApplyPlayerIrradiation(Player player)
    {
        var playerPosition = player.transform.position;

        var distance = Vector3.Distance(transform.position, playerPosition);
        if (distance > maxDistanceInSpace)
            return;

        // Clamps the distance but never uses it afterwards; irradiationStrength acts as the lower
        // bound of the clamp.
        distance = Mathf.Clamp(distance, irradiationStrength, maxDistanceInSpace);

        var playerState = player.PlayerChecker.GetState(PlayerAttributes.Resource.IRRADIATION);

        switch (player.Mode)
        {
            case PlayerMode.Sit:
                // Adds to the resource; irradiationStrength keeps its configured value.
                playerState.AddResourceValue(0.05f);
                break;

            case PlayerMode.Interior:
                playerState.AddResourceValue(0.07f);
                break;
            
            default:
                playerState.AddResourceValue(0.0f);
                break;
        }
    }
    
    public void ApplyCellIrradiation()
    {
        return;
    }
}
