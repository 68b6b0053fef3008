using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The components whose state is written to the network each update, in the order they were
/// registered.
/// </summary>
public static class NetworkSerialisation
{
    public static readonly List<Component> Registered = new List<Component>();

    public static void RegisterComponentToSerialisation(Component component)
    {
        if (component != null && !Registered.Contains(component))
        {
            Registered.Add(component);
        }
    }

    public static void UnregisterComponentFromSerialisation(Component component)
    {
        Registered.Remove(component);
    }
}
