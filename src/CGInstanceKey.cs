using Photon.Pun;
using UnityEngine;

/// <summary>
/// The network identity of a synced object: the view id of the PhotonView on it. Objects that are
/// not synced have no valid key.
/// </summary>
public struct CGInstanceKey
{
    public int ViewId;

    public static CGInstanceKey FromGameObject(GameObject gameObject)
    {
        PhotonView view = gameObject != null ? gameObject.GetComponent<PhotonView>() : null;
        return new CGInstanceKey { ViewId = view != null ? view.ViewID : 0 };
    }

    public bool IsValid() => ViewId > 0;

    /// <summary>
    /// The T on the object the key stands for; null when the object or the component is not
    /// there. The scene is where the object is looked for; its views are all known here.
    /// </summary>
    public T ResolveComponent<T>(object scene) where T : class
    {
        GameObject target = RetrieveAuthorativeObject();
        return target != null ? target.GetComponent(typeof(T)) as T : null;
    }

    /// <summary>
    /// The object the key stands for, where its view is known here; null otherwise.
    /// </summary>
    public GameObject RetrieveAuthorativeObject()
    {
        PhotonView view = IsValid() ? PhotonView.Find(ViewId) : null;
        return view != null ? view.gameObject : null;
    }
}
