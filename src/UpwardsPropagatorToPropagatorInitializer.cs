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
            // This seeks self
            parentEntry = entry.GetComponentInParent<CellModule>();
            if (parentEntry == entry) parentEntry = null;
        }
        else
        {
            // This seeks self as well
            parentEntry = gameObject.GetComponentInParent<CellModule>();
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
