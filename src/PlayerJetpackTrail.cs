using UnityEngine;
using UnityEngine.VFX;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using SYSALIN;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using JetBrains.Annotations;

/// <summary>
/// Holds the visual effect used to draw the player's jetpack trail.
/// </summary>
public partial class PlayerJetpackTrail : MonoBehaviour
{
    [SerializeField]
    public VisualEffect trailVFX;

    /// <summary>
    /// The id of the trail as a resource asset.
    /// </summary>
    [SerializeField]
    public GUIDUnion guid;

    /// <summary>
    /// The trail object put on the player's jetpack.
    /// </summary>
    public GameObject trailPrefab;
}
