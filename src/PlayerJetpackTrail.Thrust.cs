using UnityEngine;

public partial class PlayerJetpackTrail
{
    /// <summary>
    /// Name of the trail graph's vector property that takes the jetpack's thrust.
    /// </summary>
    public const string THRUST_PROPERTY = "Thrust";

    /// <summary>
    /// The last thrust given to the trail: x sideways, y forward, z height.
    /// </summary>
    public Vector3 thrust;

    /// <summary>
    /// Keeps the thrust and hands it to the trail's visual effect.
    /// </summary>
    public void UpdateThrust(Vector3 thrust)
    {
        this.thrust = thrust;
        if (trailVFX != null)
        {
            trailVFX.SetVector3(THRUST_PROPERTY, thrust);
        }
    }
}
