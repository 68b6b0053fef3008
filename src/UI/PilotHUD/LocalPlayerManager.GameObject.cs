using UnityEngine;

public partial class LocalPlayerManager
{
    /// <summary>
    /// The local player's game object; null until the local player has spawned.
    /// </summary>
    public GameObject GameObject => FirstLocalActor != null ? FirstLocalActor.gameObject : null;
}
