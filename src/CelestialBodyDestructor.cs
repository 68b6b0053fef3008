using UnityEngine;

/// <summary>
/// Takes a dead character out of the world once: the owner it belonged to and the health that
/// ran out.
/// </summary>
public class CelestialBodyDestructor
{
    public readonly Object Owner;
    public readonly CustomCharacterHealth Health;
    public bool Done;

    public CelestialBodyDestructor(Object owner, CustomCharacterHealth health)
    {
        Owner = owner;
        Health = health;
    }
}
