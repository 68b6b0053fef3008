/*
 * Builds the local-player HUD view and a co-op buddy view from this object's UIDocument root.
 * Start waits one frame before querying their root elements. StartCharging does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

public class UIWorkTest : MonoBehaviour
{
    public VisualElement container;
    public CoopBuddyData data;
    public LocalPlayerHUDData playerData;
    public LocalPlayerHUDView view;
    public CoopBuddyView buddy;
    
    public IEnumerator Start()
    {
        container = GetComponent<UIDocument>().rootVisualElement;
        yield return null;
        view = new LocalPlayerHUDView(container.Q<VisualElement>("PlayerHUDRoot"), playerData);
        buddy = new CoopBuddyView(container.Q<VisualElement>("CoopBuddyRoot"), data);
    }

    public void StartCharging()
    {
    }
}
