using UnityEngine;
using UnityEngine.InputSystem;

public abstract partial class ClassAbility
{
    /// <summary>
    /// The character controller of the player that has this ability (found on the character or
    /// its parents).
    /// </summary>
    public UltimateCharacterController ultimateCharacterController => m_GameObject != null ? m_GameObject.GetComponentInParent<UltimateCharacterController>() : null;

    /// <summary>
    /// Called when the ability's activation key goes down: starts the ability; abilities driven by
    /// the key itself (rather than by starting and stopping) override it.
    /// </summary>
    public virtual void ActivationKeyPressed(InputAction.CallbackContext obj)
    {
        StartAbility();
    }

    /// <summary>
    /// Called when the ability's activation key is let go.
    /// </summary>
    public virtual void ActivationKeyLetGo(InputAction.CallbackContext obj)
    {
    }

    /// <summary>
    /// Makes a copy of <paramref name="original"/> at the given place (abilities are not
    /// components, so they have no Instantiate of their own).
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        return Object.Instantiate(original, position, rotation);
    }
}
