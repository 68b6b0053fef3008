using UnityEngine;

/// <summary>
/// Sprites of the objective panels that do not come from a target, such as the raid alarm.
/// </summary>
public class ObjectiveUIMap : MonoBehaviour
{
    [SerializeField] public Sprite Alarm;
}
