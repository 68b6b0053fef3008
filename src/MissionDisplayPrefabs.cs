using FMODUnity;
using UnityEngine;
using Cinemachine;

/// <summary>
/// A serializable set of Mission Display elements
/// </summary>
[System.Serializable]
public class MissionDisplayPrefabs
{
    //just bad naming convention. we output three types of icons, but the main objective and other optional objectives behave the same. so 3 types, two exceptions
    public UnityEngine.UIElements.VisualTreeAsset Mission;
    public UnityEngine.UIElements.VisualTreeAsset MainObjective;
    public UnityEngine.UIElements.VisualTreeAsset OptionalObjective;

    public UnityEngine.UIElements.VisualTreeAsset FriendlyHealthBar;
    public UnityEngine.UIElements.VisualTreeAsset EnemyHealthBar;
}
