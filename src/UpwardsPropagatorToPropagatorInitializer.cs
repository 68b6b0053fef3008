using UnityEngine;
using SYSALIN.Ship.Modules;
using Gameplay.Power;

/// <summary>
/// Looks up the space ship module above this object's own module in the parent hierarchy for upwards power propagation.
/// </summary>
[RequireComponent(typeof(PowerPropagator))]
public class UpwardsPropagatorToPropagatorInitializer : MonoBehaviour
{
    [SerializeField] public PowerPropagator propagator;

    [Code.Utilities.Attributes.BoolToggleButtons("Seek nearest Parent", "Seek in Root")]
    [SerializeField] public bool seekNearestParent;

    public void Start()
    {
        var entry = gameObject.GetComponent<CellModule>();

        if (entry == null)
        {
            Debug.LogError("Could not find a \"SpaceShipModuleBase\" on: "+gameObject.name);
            return;
        }

        CellModule parentEntry = null;
        
        if (seekNearestParent)
        {
            // Seeks from the parent up, so self is skipped
            parentEntry = entry.transform.parent != null ? entry.transform.parent.GetComponentInParent<CellModule>() : null;
            if (parentEntry == entry) parentEntry = null;
        }
        else
        {
            // The outermost module up the hierarchy; self only when none is above it
            var entries = gameObject.GetComponentsInParent<CellModule>();
            parentEntry = entries[entries.Length - 1];
            if (parentEntry == entry) parentEntry = null;
        }

        if (parentEntry == null)
        {

            Debug.LogWarning("Upwards propagator could not find a \"SpaceShipModuleBase\" component on gameObject[" + name + "] parent hierarchy. " +
                             "If you expect to find one please debug. " +
                             "If you don't, use \"DownwardsPropagatorToPropagatorInitializer\" on \"parent\" instead");
            return;
        }
    }
}
