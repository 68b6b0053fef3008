using UnityEngine;

/// <summary>
/// The character's inverse kinematics on the character controller: whether IK is on, and the
/// target its feet are placed from, which can be put back under the character.
/// </summary>
public class CharacterIKUCC : MonoBehaviour
{
    public Transform IKTarget;

    public bool IKEnabled { get; private set; } = true;

    public void EnableIK(bool enable)
    {
        IKEnabled = enable;
    }

    /// <summary>
    /// Puts the feet target back at the character's own position and rotation.
    /// </summary>
    public void SyncCharacterFeetTarget()
    {
        if (IKTarget != null)
        {
            IKTarget.SetPositionAndRotation(transform.position, transform.rotation);
        }
    }
}
