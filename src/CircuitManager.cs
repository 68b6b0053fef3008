using System;
using System.Collections.Generic;

/// <summary>
/// The circuit that this client's ship is linked into, and its shared resources. The biomass is
/// the last entry of the circuit's resource list.
/// </summary>
public static class CircuitManager
{
    /// <summary>
    /// The local ship's circuit; null until one is joined.
    /// </summary>
    public static Circuit _localCircuit;

    public static event Action<Circuit> OnLocalCircuitChanged;

    public static void SetLocalCircuit(Circuit circuit)
    {
        _localCircuit = circuit;
        OnLocalCircuitChanged?.Invoke(circuit);
    }

    /// <summary>
    /// The local circuit's biomass, which raises OnChanged when the amount changes; false while
    /// there is no local circuit or it holds no resources yet.
    /// </summary>
    public static bool TryGetBiomass(out EventVariable<int> biomass)
    {
        biomass = _localCircuit?.CircuitResources.Biomass;
        return biomass != null;
    }
}

/// <summary>
/// A circuit of linked ships and the resources they share.
/// </summary>
public class Circuit
{
    public readonly CircuitResources CircuitResources = new CircuitResources();
}

/// <summary>
/// The amounts a circuit holds, by resource index; the last one is the biomass.
/// </summary>
public class CircuitResources
{
    public readonly List<int> CurrentResources = new List<int>();

    /// <summary>
    /// Raised after the amounts change.
    /// </summary>
    public event Action<CircuitResources> Changed;

    /// <summary>
    /// The last resource (biomass) as a watched value; null while the list is empty.
    /// </summary>
    public EventVariable<int> Biomass { get; private set; }

    public void SetResources(IEnumerable<int> amounts)
    {
        CurrentResources.Clear();
        CurrentResources.AddRange(amounts);

        if (CurrentResources.Count > 0)
        {
            Biomass ??= new EventVariable<int>();
            Biomass.Value = CurrentResources[CurrentResources.Count - 1];
        }

        Changed?.Invoke(this);
    }
}
