using UnityEngine;

/// <summary>
///     A gravity zone that derives its gravity direction relative to the position of its internal up transform.
/// </summary>
public class TransformCentricGravityZone : PlatformGravityZone
{
    /// <summary>
    ///     Determines the direction of gravity towards the internal calculated up vector as defined by up
    ///     transform to position vector.
    /// </summary>
    /// <param name="position">The position of the character, project's position unto a circle whose radius is the world's scale.</param>
    /// <returns>A vector3 variable that specifies the direction of gravity towards the calculated up vector based on the
    ///     up transform's position.</returns>
    public override Vector3 DetermineGravityDirection(Vector3 position)
    { 
        var normal = CommonFunctions.CalculateDirectionToMarkerFromSurface(position, m_internalUp.transform.position);
        
        // The distance is never negative, so the factor lies between 0 and 1. For example, a
        // distance of 3 with a transition of 6 gives a strength of 0.5.
        var distBetweenUpAndSelf = Mathf.Clamp((Vector3.Distance(m_internalUp.transform.position, transform.position)) 
            / m_TransitionalTransition, -1f, 1f);

        return normal.normalized * distBetweenUpAndSelf;
    }
}
