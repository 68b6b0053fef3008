using UnityEngine;

/// <summary>
/// Scene object of the mission HUD: holds the sprite shown while at least one mission is listed.
/// </summary>
public class Mission_Singleton : MonoBehaviour
{
    [SerializeField] public SpriteRenderer missionActiveSprite;
}
