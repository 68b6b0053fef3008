/*
 * Wraps one ObjectMarkerData built from the serialized context, type and affiliation. The marker
 * is shown through ObjectMarkersController with DisplayAt.Always while the component is enabled,
 * removed when it is disabled, and disposed on destroy, so toggling enabled controls whether the
 * marker appears.
 */
using System;
using Client.Player.Interactions;
using UI.ObjectMarker;
using static UI.ObjectMarker.ObjectMarkerData;
using UnityEngine;
using UnityEngine.Localization;
using BuildConfig = SYSALIN.BuildConfig;
using Object = UnityEngine.Object;

public class FlowMarker : MonoBehaviour
{
    [SerializeField] public ContextInfo context;
    [SerializeField] public EMarkerType markerType;
    [SerializeField] public EAffiliation affiliation;
    public ObjectMarkerData marker;

    public void Awake()
    {
        // Awake runs before the first OnEnable, so the marker exists by the time it is registered.
        this.marker = new ObjectMarkerData(context);
        this.marker.MarkerType = markerType;
        this.marker.Affiliation = affiliation;
    }

    public void Relocalize(Locale locale)
    {
        this.marker.Localize(locale);
    }

    public void OnEnable()
    {
        ObjectMarkersController.AddMarker(this.marker, ObjectMarkersController.DisplayAt.Always);
    }

    public void OnDisable()
    {
        ObjectMarkersController.RemoveMarker(this.marker);
    }

    public void OnDestroy()
    {
        this.marker.Dispose();
    }
}
