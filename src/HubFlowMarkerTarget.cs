/*
 * Waits one frame, reads the context info from this object's InteractionProvider, and registers
 * its transform and type with a HUBFlowDisplay if the scene has one.
 */
using System.Collections;
using Client.Player.Interactions;
using UnityEngine;

public class HubFlowMarkerTarget : MonoBehaviour
{
    public EHubFlowMarkerTarget TargetType;
    public ContextInfo Info;

    public IEnumerator Start()
    {
        yield return null;
        Info = GetComponent<InteractionProvider>().ContextInfo;
        var display = FindObjectOfType<HUBFlowDisplay>();
        if (display != null)
            display.OnHubFlowTargetRegistered(TargetType, transform, Info);
    }
}
