using UnityEngine;

/// <summary>
/// Marks a character model whose skinned mesh the animator's IK leaves alone; it holds the pose
/// the model rests in while it sits at a turret.
/// </summary>
public class PlayerIgnoreSkinnedMeshAnimatorIK : MonoBehaviour
{
    /// <summary>
    /// The resting pose: a seated gunner keeps its pitch and roll.
    /// </summary>
    public Transform RestingAndeningTransform;
}
