using UnityEngine;

/// <summary>
/// Starts the character's abilities that an object in the world offers, asking the object first.
/// </summary>
public class CustomAbilityActivator : MonoBehaviour
{
    /// <summary>
    /// Asks the clone tube to take the character in; the tube answers through its own callback.
    /// </summary>
    public void TryToEnterClonetube(CloneTube cloneTube)
    {
        if (cloneTube != null)
            cloneTube.TryEnterClonetube();
    }
}
