/*
 * Base component for platform gravity: each subclass returns the gravity direction at a given
 * position. It holds its SpacePlatform and an int priority. Its Carryables list is NonSerialized,
 * so it starts null and is filled only at runtime.
 */
using System;
using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Events;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Objects;
using UnityEngine;
using SYSALIN.Objects;

public abstract partial class PlatformGravityZone : MonoBehaviour
{
    public SpacePlatform Platform;
    public int PlatformPriority;
    [NonSerialized] public List<CarryableObject> Carryables;

    public abstract Vector3 DetermineGravityDirection(Vector3 position);
}
