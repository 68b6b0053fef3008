/*
 * Turns a particle system's emission off when entering any orbit and back on when leaving, acting
 * only on the frame where the orbit state flips. _lastInSpaceState holds the previous frame's
 * value, so frames that stay in the same state change nothing.
 */
using SYSALIN.Space;
using TMPro;
using UnityEngine;

public class JetpackSpeedParticles : MonoBehaviour
{
    public ParticleSystem.EmissionModule _defaultEmissionModule;
    public bool _lastInSpaceState;

    // Start is called before the first frame update
    public void Start()
    {
        _defaultEmissionModule = GetComponent<ParticleSystem>().emission;
    }

    // Update is called once per frame
    public void Update()
    {
        
        if (OrbitalRailPhysics.InAnyOrbit() != _lastInSpaceState)
        {
            if (OrbitalRailPhysics.InAnyOrbit() == false)
            {
                _defaultEmissionModule.enabled = true;
            }
            else
            {
                var emission = GetComponent<ParticleSystem>().emission;
                emission.enabled = false;
            }
        }

        _lastInSpaceState = OrbitalRailPhysics.InAnyOrbit();
        
    }
}
