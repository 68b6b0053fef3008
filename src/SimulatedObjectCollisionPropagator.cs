/*
 * Forwards collision and trigger enter messages from this GameObject to the assigned
 * ISimulatedBody, which must be set before any contact.
 */
using Gameplay.SpacePlatforms;
using UnityEngine;

public class SimulatedObjectCollisionPropagator : MonoBehaviour
{
    public ISimulatedBody SimulatedObject;
    
    public void OnCollisionEnter(Collision other)
    {
        SimulatedObject.OnCollisionEnter(other);
    }

    public void OnTriggerEnter(Collider collider)
    {
        SimulatedObject.OnTriggerEnter(collider);
    }
}
