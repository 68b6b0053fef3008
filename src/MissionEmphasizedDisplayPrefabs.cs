using FMODUnity;
using UnityEngine;
using Cinemachine;

/// <summary>
/// A serializable set of emphasized Mission Display elements
/// </summary>
[System.Serializable]
public partial class MissionEmphasizedDisplayPrefabs
{
    public UnityEngine.UIElements.VisualTreeAsset FriendlyHealthBar;
    public UnityEngine.UIElements.VisualTreeAsset EnemyHealthBar;
}
