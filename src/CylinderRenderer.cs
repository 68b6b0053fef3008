using UnityEngine;

/// <summary>
/// Draws a cylinder along a line of points, as a LineRenderer draws a line; it keeps the points.
/// </summary>
public class CylinderRenderer : MonoBehaviour
{
    public Vector3[] positions = new Vector3[0];

    public void SetPositions(Vector3[] newPositions)
    {
        positions = newPositions != null ? (Vector3[])newPositions.Clone() : new Vector3[0];
    }
}
