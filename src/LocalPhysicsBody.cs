using Gameplay.SpacePlatforms;
using UnityEngine;

/// <summary>
/// The local player's body in the physics simulation: the thrust its pilot asks for, thrust it
/// gets without asking (such as a blast), and the platform it moves with.
/// </summary>
public class LocalPhysicsBody
{
    public Vector3 PilotThrust;
    public Vector3 UncontrolledThrust;
    public SpacePlatform Platform;
}
