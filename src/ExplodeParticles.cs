/*
 * Scatters a list of rigidbodies outward from one origin point, either on demand or at Start when
 * explodeOnStart is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplodeParticles : MonoBehaviour
{
    [SerializeField] Transform originPosition;
    [SerializeField] Vector2 explosionStrengthMinMax;
    [SerializeField] List<Rigidbody> partsList;
    [SerializeField] bool explodeOnStart;

    public void Explode()
    {
        // Each part gets its own random strength between explosionStrengthMinMax.x and .y and a
        // random upwards modifier from 0 to 1. With a radius of 0, Unity applies the full force
        // however far the part is from the origin.
        foreach(var part in partsList)
        {
            // vector3 explosion position
            Vector3 explosionDir = originPosition.position;
            // apply explosion force to parts
            part.AddExplosionForce(UnityEngine.Random.Range(explosionStrengthMinMax.x, explosionStrengthMinMax.y), explosionDir, 0, UnityEngine.Random.Range(0, 1f));
        }
    }

    public void Start()
    {
        if(explodeOnStart)
        {
            Explode();
        }
    }
}
