/*
 * Holds an ejection velocity range plus references to a carryable socket and a moving platform
 * found among its children. Reset, which Unity calls when the component is added or reset in the
 * editor, fills both references with the first matching child components.
 */
using System;
using ResourceAssets;
using SYSALIN.Space;
using SYSALIN.Game;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using Gameplay.Ship;
using Gameplay.SpacePlatforms;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarryableEjector : MonoBehaviour
{
    public Vector3 EjectionVelocityRange;
    public CarryablesSocket Socket;
    public MovingSpacePlatform MovingSpacePlatform;

    public void Awake()
    {
    }

    public void Eject()
    {
    }
    public void Reset()
    {
        MovingSpacePlatform = GetComponentInChildren<MovingSpacePlatform>();
        Socket = GetComponentInChildren<CarryablesSocket>();
    }
}
