using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The players' designs and the UI templates that show them; registered in Container as
/// "PlayerDesign".
/// </summary>
public class PlayerDesignRoot : MonoBehaviour
{
    public const string ContainerName = "PlayerDesign";

    [SerializeField] public VisualTreeAsset TallyScreenPlayerVisualTreeAsset;

    private readonly Dictionary<int, PlayerDesign> designs = new Dictionary<int, PlayerDesign>();

    public void Awake()
    {
        Container.RegisterSingleton(ContainerName, this);
    }

    public void OnDestroy()
    {
        Container.UnregisterSingleton(ContainerName, this);
    }

    /// <summary>
    /// The player's design, made on first use and kept by actor number.
    /// </summary>
    public PlayerDesign GetPlayerDesignFromPlayer(Player player)
    {
        if (!designs.TryGetValue(player.ActorNumber, out PlayerDesign design) || design.Player != player)
            designs[player.ActorNumber] = design = new PlayerDesign(player);
        return design;
    }
}
