/*
 * Extension methods that return the given engine's acceleration and rotational speed as the
 * platform's maximum linear and angular velocity.
 */
using UnityEngine;
using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using Gameplay.SpacePlatforms;
using SYSALIN.Space;

public static class ShipPilotHelper
{
    public static Vector3 MaxVelocity(this MovingSpacePlatform platform, ShipEngine engine)
    {
        return engine.GetAcceleration();
    }

    public static Vector3 MaxAngularVelocity(this MovingSpacePlatform platform, ShipEngine engine)
    {
        return engine.GetRotationalSpeed();
    }
}
