using UnityEngine;

/// <summary>
/// Marks the root object of a spacecraft (its object carries the faction spacecraft tag) and
/// holds the actor object that flies it.
/// </summary>
public class SpaceCraftRoot : MonoBehaviour
{
    public GameObject ActorObject;
}
