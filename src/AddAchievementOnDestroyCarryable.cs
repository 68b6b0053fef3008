using UnityEngine;

/// <summary>
/// Sits on a carryable (or a mutator): the achievement it names is granted when the carryable is
/// destroyed.
/// </summary>
public class AddAchievementOnDestroyCarryable : MonoBehaviour
{
    public Achievement Achievement;
}
