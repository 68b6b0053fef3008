using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A ship module that characters interact with; each interaction is handed to its listeners with
/// the interacting character.
/// </summary>
public class InteractableModule : MonoBehaviour
{
    public UnityEvent<GameObject> onInteracted = new UnityEvent<GameObject>();

    public GameObject LastInteractor { get; private set; }

    public void OnInteracted(GameObject interactor)
    {
        LastInteractor = interactor;
        onInteracted?.Invoke(interactor);
    }
}
